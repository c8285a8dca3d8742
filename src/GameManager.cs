/*
 * Keeps one persistent GameManager that runs the game's event loop on the MainScreen scene, and
 * saves and restores the whole game state. Each frame, when no event is current and the event
 * panels are not all open, Update picks the next event by a fixed priority, announces it through
 * OnUpdateEvento and saves. LateUpdate then opens or closes every EventUI panel to match the state
 * set by SetState. Solving an event through CloseEvent(true) frees its party, drops it from the
 * schedule, advances the day and saves again. GetGameData gathers this object's fields,
 * ResourcesManager and every area singleton into a GameManagerData, and SetGameData writes one
 * back into them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
    public static GameManager instance { get; private set; }
    public string androidAppId;

    public static System.Action<bool> AtualizaResources;//update resources ui and resources amounts text
    public static System.Action PassaDia;//increment current game day
    /// <summary>
    /// Invoked by SetState after every state change, even when the new state equals the old one.
    /// </summary>
    public static System.Action AtualizaState;
    /// <summary>
    /// State codes held in state. LateUpdate opens the event panels in EVENT_STATE and closes them
    /// in MAP_STATE; MAP_ACTION_STATE and PARTY_SELECTION_STATE are not acted on in this class.
    /// </summary>
    public const short MAP_STATE = 0;
    public short state { get; private set; }
    public const short EVENT_STATE = 1;
    public const short MAP_ACTION_STATE = 2;
    public const short PARTY_SELECTION_STATE = 3;

    public int score
    {
        get
        {
            // Example: a base of 150, plus round(happinessAvg 60 × 4 people) = 240, plus 10
            // bananens × 3 = 30, plus (20 food + 5 science) × 2 = 50, plus 8 scrap gives 478. On
            // day 20, round(20 × 1.5) = 30 is subtracted, giving 448. The result never drops below
            // 0.
            int total = 150;
            total += Mathf.RoundToInt(ResourcesManager.instance.happinessAvg * ResourcesManager.instance.peopleCount);
            total += ResourcesManager.instance.bananens * 3 + (ResourcesManager.instance.food + ResourcesManager.instance.science) * 2 + ResourcesManager.instance.scrap;
            total = System.Math.Max(0, total - Mathf.RoundToInt(dia * 1.5f));
            return total;
        }
        private set { }
    }

    /// <summary>
    /// Update recomputes this each MainScreen frame. It is true only when every panel tagged
    /// EventUI reports itself open, and it stays true when there are no such panels.
    /// </summary>
    public bool open = false;
    public bool selectingAreaOption = false;

    public delegate void UpdateEvento(Event evento);
    /// <summary>
    /// Raised with the chosen event when Update picks one, and again after each scene load so the
    /// panels of the new scene can show it.
    /// </summary>
    public static event UpdateEvento OnUpdateEvento;

    /// <summary>
    /// Current game day. CloseEvent(true) adds one, and taking an urgent event in Update takes one
    /// back.
    /// </summary>
    public uint dia;
    /// <summary>
    /// Records the day on which the last consumption event was scheduled, so each multiple of
    /// CONSUMO_PERIOD triggers one only once.
    /// </summary>
    public uint ultimoDiaConsumo;
    public const short CONSUMO_PERIOD = 15;

    /// <summary>
    /// Scheduled events, kept sorted by ascending dueDay by AddEvent.
    /// </summary>
    private List<Event> events;
    /// <summary>
    /// Taken before every kind of event except the end game. AddEventUrgente puts new ones at the
    /// front, so the newest runs first.
    /// </summary>
    private List<Event> urgentEvents;
    private Event currentEvent = null;
    /// <summary>
    /// Marks the current event as one taken from urgentEvents, so GetGameData can save it back into
    /// that list.
    /// </summary>
    private Event currentUrgent = null;
    /// <summary>
    /// Cached EventUI panels of MainScreen. The cache is cleared whenever another scene is active,
    /// so the panels are looked up again when MainScreen returns.
    /// </summary>
    private GameObject[] eventUiElements = null;
    /// <summary>
    /// GetGameData reuses this object on every save.
    /// </summary>
    private GameManagerData gameData;

    public bool watchedWelcome = false;
    public bool watchedResetTutorial = false;
    /// <summary>
    /// It is not stored in GameManagerData, so it starts false on every launch.
    /// </summary>
    public bool watchedThisIterationResetIntro = false;
    public bool OpenHappyFaq = false;

    public void SetState(short _state)
    {
        state = _state;
        if (AtualizaState != null)
            AtualizaState();
    }

    void Awake()
    {
        state = MAP_STATE;

        // Only the first instance becomes the singleton; any later copy destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        if (events == null)
            events = new List<Event>();

        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Subscribed once here, so that OnSceneLoaded re-broadcasts the current event after each
        // scene change.
        SceneManager.sceneLoaded += OnSceneLoaded;
        Advertisement.Initialize(androidAppId, true);

        // A saved game is restored before Update picks any event. The welcome tutorial appears for
        // a fresh game, or when the save records it as unseen.
        var saveData = SaveLoad.Load();
        if (saveData != null)
        {
            SetGameData(saveData);
            Debug.Log("Fazenda colonizada? " + saveData.farm.colonized);
        }

        if (saveData == null || !watchedWelcome)
        {
            GameObject congratsEvent = (GameObject)Instantiate(Resources.Load("Tutoriais/Tutorial_Welcome"));
            // The tutorial is parented to the object tagged CanvasGeral with worldPositionStays
            // false, so its local layout is kept.
            congratsEvent.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasGeral").transform, false);
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (currentEvent != null && OnUpdateEvento != null)
            OnUpdateEvento(currentEvent);
        // On scene 0, when ResourcesManager.reset is 1 and the reset tutorial is unseen, that
        // tutorial is shown. Otherwise, any positive reset shows the reset intro until
        // watchedThisIterationResetIntro is set.
        if (scene.buildIndex.Equals(0))
        {
            if (ResourcesManager.instance.reset == 1 && !watchedResetTutorial)
            {
                GameObject tut1Event = (GameObject)Instantiate(Resources.Load("Tutoriais/Tutorial_Reset01"));
                tut1Event.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasGeral").transform, false);
            }
            else if (ResourcesManager.instance.reset > 0 && !watchedThisIterationResetIntro)
            {
                GameObject introEvent = (GameObject)Instantiate(Resources.Load("Tutoriais/Reset_Intro"));
                introEvent.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasGeral").transform, false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Outside MainScreen no event is picked and the panel cache is dropped.
        if (!SceneManager.GetActiveScene().name.Equals("MainScreen"))
        {
            eventUiElements = null;
            return;
        }

        if (eventUiElements == null)
            eventUiElements = GameObject.FindGameObjectsWithTag("EventUI");

        open = true;
        foreach (GameObject eventUiElement in eventUiElements)
        {
            if (!eventUiElement.GetComponent<EventUI>().isOpen())
            {
                open = false;
                break;
            }
        }

        // A new event is picked in this priority: end game, newest urgent event, consumption
        // event, emergency event, first scheduled event whose dueDay has arrived, control event,
        // gameplay tip, then a random event. Generated events go through AddEvent so that
        // CloseEvent(true) can later remove them from the schedule.
        if (currentEvent == null && !open)
        {
            currentEvent = ResourcesManager.instance.GetEndGame();
            if (currentEvent == null && urgentEvents != null && urgentEvents.Count > 0)
            {
                currentEvent = urgentEvents[0];
                urgentEvents.Remove(currentEvent);
                // Stepping the day back here means the dia++ in CloseEvent(true) leaves the day
                // unchanged once the urgent event is solved.
                dia--;
                currentUrgent = currentEvent;
            }
            // Example: with CONSUMO_PERIOD 15, dia 30 and ultimoDiaConsumo 15, a consumption event
            // is taken and ultimoDiaConsumo becomes 30, so later frames on day 30 skip this
            // branch.
            if (currentEvent == null && dia > 0 && (dia % CONSUMO_PERIOD) == 0 && ultimoDiaConsumo < dia)
            {
                currentEvent = ResourcesManager.instance.GetEventoConsumo();
                ultimoDiaConsumo = dia;
                AddEvent(currentEvent);
            }
            if(currentEvent == null)
            {
                //evento emergencial?
                currentEvent = ResourcesManager.instance.GetEventoEmergencial();
                AddEvent(currentEvent);
            }
            int index = 0;
            // Because events is sorted by dueDay, the first match is the earliest due event.
            // Events due after dia are passed over.
            while (currentEvent == null && events != null && index < events.Count)
            {
                Event e = events[index++];
                if (e.dueDay <= dia)
                {
                    currentEvent = e;
                }
            }
            if (currentEvent == null)
            {
                //evento de controle / saude ocupações
                currentEvent = ResourcesManager.instance.GetEventoControle();
                AddEvent(currentEvent);
            }
            if (currentEvent == null)
            {
                //evento de dica gameplay
                currentEvent = ResourcesManager.instance.GetEventoDica();
                AddEvent(currentEvent);
            }
            if (currentEvent == null)
            {
                currentEvent = Event.GetEventoAleatorio();
                AddEvent(currentEvent);
            }
            if (currentEvent != null && OnUpdateEvento != null)
                OnUpdateEvento(currentEvent);

            // Every new pick is saved at once.
            Save();
        }
    }

    void LateUpdate()
    {
        if (!SceneManager.GetActiveScene().name.Equals("MainScreen")) return;

        // EVENT_STATE opens the panels while an event waits. MAP_STATE closes open panels without
        // solving, so the event stays current and scheduled.
        if (state == EVENT_STATE)
        {
            if (currentEvent != null && !open)
            {
                OpenEvent();
            }
        }
        else if (state == MAP_STATE && open)
        {
            CloseEvent(false);
        }
    }

    /// <summary>
    /// Null is ignored, and the list is created on first use.
    /// </summary>
    public void AddEventUrgente(Event evento)
    {
        if (evento == null)
            return;

        if (urgentEvents == null)
            urgentEvents = new List<Event>();
        urgentEvents.Insert(0, evento);
    }

    /// <summary>
    /// Inserts the event after every event with an equal or earlier dueDay, which keeps events
    /// sorted and same-day events in arrival order. Example: with dueDays 2, 5, 5, 9, a new event
    /// due on day 5 lands at index 3. It returns false for null; otherwise it invokes
    /// AtualizaResources(false) and returns true.
    /// </summary>
    public bool AddEvent(Event evento)
    {
        if (evento == null)
            return false;

        int index = 0;
        while (events.Count > 0 && index < events.Count && events[index].dueDay <= evento.dueDay)
        {
            index++;
        }
        events.Insert(index, evento);

        AtualizaResources(false);

        return true;
    }

    /// <summary>
    /// Returns true only if the event was present and has been removed.
    /// </summary>
    public bool removeEvent(Event evento)
    {
        if (events != null && events.Count > 0 && events.Contains(evento))
        {
            events.Remove(evento);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Schedules an immediate notice with a single ok option that has no resource effects. The
    /// monkey count fills its parametros.
    /// </summary>
    public void AvisoMacacosNovos(int macacos)
    {
        Event monkeys = new Event("more_monkeys_live_with_us");
        monkeys.parametros = new string[] { macacos + "" };
        monkeys.options.Add(new Option("ok", 0, 0, 0, 0, 0, 0, null));
        
        monkeys.SetDelay(Event.INSTANT_TIME);
        AddEvent(monkeys);
    }

    public void OpenEvent()
    {
        if (eventUiElements != null)
        {
            foreach (GameObject eventUiElement in eventUiElements)
            {
                eventUiElement.GetComponent<EventUI>().Open();
            }
        }
    }

    /// <summary>
    /// Closes every panel that still exists and skips destroyed ones. Only with solved true does it
    /// release the party, unschedule and clear the event so Update picks another, notify listeners,
    /// advance dia and save.
    /// </summary>
    public void CloseEvent(bool solved)
    {
        if (eventUiElements != null)
        {
            foreach (GameObject eventUiElement in eventUiElements)
            {
                if(eventUiElement != null)
                {
                    eventUiElement.GetComponent<EventUI>().Close();
                    open = false;
                }
            }
        }

        if (currentEvent != null && solved)
        {
            foreach (Character c in currentEvent.party)
            {
                c.busy = false;
            }

            if (events.Contains(currentEvent))
            {
                events.Remove(currentEvent);
            }
            currentEvent = null;

            // The listeners run before dia is incremented.
            if (AtualizaResources != null)
                AtualizaResources(true);
            if (PassaDia != null)
                PassaDia();
            dia++;
            Save();
        }
    }

    public Event GetEvent()
    {
        return currentEvent;
    }

    /// <summary>
    /// Clears the schedule and the current event. urgentEvents is left as it is.
    /// </summary>
    public void EmptyEvents()
    {
        events = new List<Event>();
        currentEvent = null;
    }

    public void Save()
    {
        SaveLoad.Save();
    }

    /// <summary>
    /// Rebuilds every list on each call, so the snapshot matches the current state, and returns the
    /// same GameManagerData instance each time.
    /// </summary>
    public GameManagerData GetGameData()
    {
        if (gameData == null)
            gameData = new GameManagerData();
        gameData.dia = dia;
        gameData.ultimoDiaConsumo = ultimoDiaConsumo;
        gameData.watchedWelcome = watchedWelcome;
        gameData.watchedResetTutorial = watchedResetTutorial;

        gameData.events = new List<EventData>();
        foreach(Event e in events)
        {
            gameData.events.Add(e.GetEventData());
        }

        gameData.urgentEvents = new List<EventData>();
        if (urgentEvents != null && urgentEvents.Count > 0)
        {
            foreach (Event e in urgentEvents)
            {
                gameData.urgentEvents.Add(e.GetEventData());
            }
        }
        // An urgent event on screen is saved as still waiting, with the day it took back, so a
        // reload shows it again.
        if (currentEvent != null && currentEvent == currentUrgent)
        {
            gameData.urgentEvents.Insert(0, currentEvent.GetEventData());
            gameData.dia++;
        }

        gameData.science = ResourcesManager.instance.science;
        gameData.bananens = ResourcesManager.instance.bananens;
        gameData.scrap = ResourcesManager.instance.scrap;
        gameData.ductTape = ResourcesManager.instance.ductTape;
        gameData.food = ResourcesManager.instance.food;
        gameData.people = new List<CharacterData>();
        foreach(Character c in ResourcesManager.instance.people)
        {
            gameData.people.Add(c.GetCharacterData());
        }
        gameData.carryParty = new List<CharacterData>();
        foreach(Character c in ResourcesManager.instance.carryParty)
        {
            gameData.carryParty.Add(c.GetCharacterData());
        }

        // adViewed is always saved as false, with the counter stored in lastViewedAd. As a result,
        // SetGameData restores ResourcesManager.adViewed from lastViewedAd.
        gameData.adViewed = false;
        gameData.lastViewedAd = ResourcesManager.instance.adViewed;
        gameData.refusedAds = ResourcesManager.instance.refusedAds;
        gameData.reset = ResourcesManager.instance.reset;

        gameData.maxId = Character.maxId;

        gameData.bananeira = ForestArea.instance.currentBanana;
        gameData.playProb = ForestArea.instance.playProb;
        gameData.colhendo = ForestArea.instance.colhendo;
        gameData.forest = ForestArea.instance.GetAreaData();
        gameData.fertilizante = FarmArea.instance.fertilizer;
        gameData.sementes = FarmArea.instance.seeds;
        gameData.farm = FarmArea.instance.GetAreaData();
        gameData.residential = ResidentialArea.instance.GetAreaData();
        gameData.mall = MallArea.instance.GetAreaData();
        gameData.limpeza = HospitalArea.instance.limpeza;
        gameData.hospital = HospitalArea.instance.GetAreaData();
        gameData.probDormir = LibraryArea.instance.probDormir;
        gameData.library = LibraryArea.instance.GetAreaData();
        gameData.rocketState = RocketBayArea.instance.state;
        gameData.rocket = RocketBayArea.instance.GetAreaData();

        return gameData;
    }

    /// <summary>
    /// Writes a saved game back into this object, ResourcesManager, Character.maxId and each area
    /// singleton. All of these singletons must already exist when it is called.
    /// </summary>
    public void SetGameData(GameManagerData data)
    {
        this.dia = data.dia;
        ultimoDiaConsumo = data.ultimoDiaConsumo;
        this.watchedWelcome = data.watchedWelcome;
        this.watchedResetTutorial = data.watchedResetTutorial;
        ResourcesManager.instance.science = data.science;
        ResourcesManager.instance.bananens = data.bananens;
        ResourcesManager.instance.scrap = data.scrap;
        ResourcesManager.instance.ductTape = data.ductTape;
        ResourcesManager.instance.food = data.food;
        ResourcesManager.instance.adViewed = data.adViewed ? 0 : data.lastViewedAd;
        ResourcesManager.instance.refusedAds = data.refusedAds;
        ResourcesManager.instance.reset = data.reset;

        Character.maxId = data.maxId;

        ForestArea.instance.currentBanana = data.bananeira;
        ForestArea.instance.playProb = data.playProb;
        ForestArea.instance.colhendo = data.colhendo;
        ForestArea.instance.SetAreaData(data.forest);
        FarmArea.instance.fertilizer = data.fertilizante;
        FarmArea.instance.seeds = data.sementes;
        FarmArea.instance.SetAreaData(data.farm);
        ResidentialArea.instance.SetAreaData(data.residential);
        MallArea.instance.SetAreaData(data.mall);
        HospitalArea.instance.limpeza = data.limpeza;
        HospitalArea.instance.SetAreaData(data.hospital);
        LibraryArea.instance.probDormir = data.probDormir;
        LibraryArea.instance.SetAreaData(data.library);
        RocketBayArea.instance.state = data.rocketState;
        RocketBayArea.instance.SetAreaData(data.rocket);
        // Rocket visuals and accessibility are refreshed only after its state and area data are
        // set.
        RocketBayArea.instance.UpdateRocket();
        RocketBayArea.instance.AtualizaAccessible(false);

        // The people list is replaced and refilled through AddCharacter. A null carryParty leaves
        // an empty list.
        ResourcesManager.instance.people = new List<Character>();
        foreach (CharacterData c in data.people)
        {
            Character character = new Character(c);
            ResourcesManager.instance.AddCharacter(character);
        }
        ResourcesManager.instance.carryParty = new List<Character>();
        if (data.carryParty != null)
        {
            foreach (CharacterData c in data.carryParty)
            {
                Character character = new Character(c);
                ResourcesManager.instance.carryParty.Add(character);
            }
        }
        // The events go through AddEvent, so they come back sorted by dueDay whatever order the
        // save held them in.
        events = new List<Event>();
        foreach (EventData e in data.events)
        {
            AddEvent(new Event(e));
        }
        // Urgent events keep their saved order. When none were saved, the existing urgentEvents
        // list is kept.
        if (data.urgentEvents != null && data.urgentEvents.Count > 0)
        {
            urgentEvents = new List<Event>();
            foreach (EventData e in data.urgentEvents)
            {
                urgentEvents.Add(new Event(e));
            }
        }
    }
}

/// <summary>
/// Serializable snapshot that GetGameData fills and SetGameData reads back.
/// </summary>
[System.Serializable]
public class GameManagerData {
    public uint dia, ultimoDiaConsumo;
    public List<EventData> events, urgentEvents;

    public int science, bananens, scrap, ductTape;
    public int food;
    public List<CharacterData> people, carryParty;
    public bool adViewed;
    public int lastViewedAd, refusedAds;
    public int reset;

    public bool watchedWelcome;
    public bool watchedResetTutorial;

    public int maxId;

    public int bananeira;
    public int playProb;
    public bool colhendo;
    public AreaData forest;
    public int fertilizante;
    public int sementes;
    public AreaData farm;
    public AreaData residential;
    public AreaData mall;
    public int limpeza;
    public AreaData hospital;
    public int probDormir;
    public AreaData library;
    public RocketBayArea.State rocketState;
    public AreaData rocket;
}

[System.Serializable]
public class EventData
{
    public string text;
    public uint dueDay;
    public List<int> characterIds;
    public List<Option> options;
    public string specificMonkey;
    public string[] parametros;
    public Area.Name areaName;
}

[System.Serializable]
public class AreaData
{
    public bool accessible;
    public int level;
    public bool scouting;
    public bool scouted;
    public bool colonizing;
    public bool colonized;
    public bool upgrading;
}

[System.Serializable]
public class CharacterData
{
    public Character.Species species;
    public int id;
    public int strength;
    public int speed;
    public int cunning;
    public int loyalty;
    public int happiness;
    public bool busy;
}
