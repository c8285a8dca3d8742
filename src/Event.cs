/*
 * Models a game event: a prompt key, a list of Option choices, an optional party of Character
 * objects summarized by the party stat properties, and the game day it falls due. Static factories
 * build concrete events, and GetEventoAleatorio draws one of them at random by rarity tier.
 * SetDelay schedules an event, and GameManager.AddEvent queues it. GetEventData and the EventData
 * constructor convert to and from a saved form that keeps party members as character ids. Execute
 * takes one of the call-key constants and applies its effect to the ResourcesManager, FarmArea and
 * GameManager singletons; the ad reward keys go through TrataReward and a Unity Ads result
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Events;

/// <summary>
/// Serializable so Unity can serialize the public fields, including the party list and options.
/// </summary>
[System.Serializable]
public class Event
{
    public string text;
    /// <summary>
    /// Absolute game day, in the same count as GameManager.instance.dia; set by SetDelay or copied
    /// from EventData.
    /// </summary>
    public uint dueDay;
    /// <summary>
    /// Set to 2 by the prompt-only constructor; the EventData constructor does not assign it, so a
    /// restored event has 0.
    /// </summary>
    public int needed;
    public bool neededMinimo = true;
    /// <summary>
    /// Every constructor creates this list, but the stat properties below still guard against null.
    /// </summary>
    public List<Character> party;
    public string specificMonkey;
    public string[] parametros;
    public Area.Name areaName;
    public List<Option> options;
    /// <summary>
    /// Builds an event with no party members, no options and needed fixed at 2; factories then add
    /// options one by one.
    /// </summary>
    public Event(string prompt)
    {
        this.text = prompt;
        this.needed = 2;
        this.party = new List<Character>();
        this.options = new List<Option>();
    }
    public Event(string prompt, int needed)
    {
        this.text = prompt;
        this.needed = needed;
        this.party = new List<Character>();
        this.options = new List<Option>();
    }
    /// <summary>
    /// Rebuilds a saved event by resolving each stored id through ResourcesManager.GetCharacter,
    /// the reverse of GetEventData. options and parametros are assigned by reference, so the event
    /// and ed share the same list and array. needed is not read from ed and stays 0.
    /// </summary>
    public Event(EventData ed)
    {
        this.text = ed.text;
        this.dueDay = ed.dueDay;
        this.options = ed.options;
        this.parametros = ed.parametros;
        this.areaName = ed.areaName;
        this.specificMonkey = ed.specificMonkey;
        this.party = new List<Character>();
        foreach(int id in ed.characterIds)
        {
            party.Add(ResourcesManager.instance.GetCharacter(id));
        }
    }

    // Event Delay Times
    public const int INSTANT_TIME = 0;
    /// <summary>
    /// Day offsets of the kind SetDelay takes; FINISHED_COPY schedules its follow-up with
    /// EXPLORE_TIME_COLONIZED.
    /// </summary>
    public const int SCOUT_TIME = 3;
    public const int EXPLORE_TIME_UNCOLONIZED = 10;
    public const int EXPLORE_TIME_COLONIZED = 7;
    public const int COLONIZE_TIME = 13;

    // Ad Reward Parameters
    public const int AD_RESOURCE_HELP = 25;
    /// <summary>
    /// Sums every member's strength. An absent or empty party yields a baseline of 10; for example,
    /// members with strength 4 and 7 give 11.
    /// </summary>
    public int partyStrength
    {
        get 
        {
            int ret = 0;
            if (party != null && party.Count > 0)
            {
                foreach (Character monkey in party)
                {
                    Debug.Log("ape ? " + monkey);
                    ret += monkey.strength;
                }
            }
            // Only a missing or empty party gets the default; a non-empty party whose strengths
            // add up to 0 still returns 0.
            if (ret == 0 && (party == null || party.Count == 0))
            {
                ret = 10;
            }
            return ret;
        }
    }
    public int partySpeed
    {
        get { return 0; }
    }
    /// <summary>
    /// Sums cunning over the party; a missing or empty party gives 0, with no baseline like
    /// partyStrength's.
    /// </summary>
    public int partyCunning
    {
        get
        {
            int ret = 0;
            if (party != null && party.Count > 0)
            {
                foreach (Character monkey in party)
                {
                    ret += monkey.cunning;
                }
            }
            return ret;
        }
    }
    /// <summary>
    /// Returns the lowest loyalty in the party, starting from 100, so the result is never above
    /// 100. An empty party gives 100; loyalties 80 and 45 give 45.
    /// </summary>
    public int partyLoyalty
    {
        get
        {
            int ret = 100;
            if (party != null && party.Count > 0)
            {
                foreach (Character monkey in party)
                {
                    if (monkey.loyalty < ret)
                    {
                        ret = monkey.loyalty;
                    }
                }
            }
            return ret;
        }
    }
    /// <summary>
    /// Integer mean of happiness, truncated toward zero. For example, 50 and 75 give 125 / 2 = 62.
    /// An empty or missing party returns 0 and avoids dividing by zero.
    /// </summary>
    public int partyHappiness
    {
        get
        {
            int ret = 0;
            if (party != null && party.Count > 0)
            {
                foreach (Character monkey in party)
                {
                    ret += monkey.happiness;
                }
            }
            return (party != null && party.Count > 0) ? ret / party.Count : 0;
        }
    }
    public void BadResult()
    {
        Debug.Log("Deve-se implementar método de bad result.");
    }

    
    /// <summary>
    /// Static bags of factory delegates, one per rarity tier. They persist across calls and shrink
    /// as events are drawn, so no event in a tier repeats until that tier's bag has been emptied
    /// and refilled.
    /// </summary>
    private static List<System.Func<Event>> _eventosComuns;
    private static List<System.Func<Event>> _eventosIncomuns;
    private static List<System.Func<Event>> _eventosRaros;

    /// <summary>
    /// Picks a tier from one Random.value draw, then draws one factory from that tier's bag without
    /// replacement and returns the event it builds.
    /// </summary>
    public static Event GetEventoAleatorio()
    {
        float random = Random.value;
        // Random.value is in [0, 1], so roughly 80% of draws are common, 15% uncommon (0.8 to
        // 0.95) and 5% rare.
        if (random < 0.8f)
        {
            // A bag is refilled only when its tier is chosen and the bag is found empty or not yet
            // built.
            if (_eventosComuns == null || _eventosComuns.Count == 0)
            {
                _eventosComuns = new List<System.Func<Event>>(){
                    GetEventoFertilizante,
                    GetEventoRadio,
                    GetEventoRust,
                    GetEventoAskForBanana,
                    GetEventoCelular,
                    GetEventoBrinquedo,
                    GetEventoGuerraComida,
                    GetEventoHamburguerComido,
                    GetEventoPicnic,
                    GetEventoGuitarra,
                    GetEventoMonkeyWrench,
                    GetEventoWorkingTV,
                    GetEventoCookingEggs,
                    GetEventoTaxes,
                    GetEventoDeerHunt,
                    GetEventoInsetosComida,
                    GetEventoCuriousKids,
                    GetEventoCoins
                };
            }
            // Random.Range with ints excludes the upper bound, so every index in the bag can be
            // drawn. Removing the chosen delegate makes each draw come from the remaining ones.
            System.Func<Event> procurada = _eventosComuns[Random.Range(0, _eventosComuns.Count)];
            _eventosComuns.Remove(procurada);
            return procurada();
        }
        else if (random < 0.95f)
        {
            if (_eventosIncomuns == null || _eventosIncomuns.Count == 0)
            {
                _eventosIncomuns = new List<System.Func<Event>>(){
                    GetEventoGeladeiraPosto,
                    GetEventoBirth,
                    GetEventoBirthday,
                    GetEventoPaintingSupplies,
                    GetEventoTediousDay,
                    GetEventoIncendio,
                    GetEventoAprodecimento,
                    GetEventoDuctTape,
                    GetEventoLivroMatematica
                };
            }
            // Same draw-and-remove scheme as the common tier, over the uncommon bag.
            System.Func<Event> procurada = _eventosIncomuns[Random.Range(0, _eventosIncomuns.Count)];
            _eventosIncomuns.Remove(procurada);
            return procurada();
        }
        else 
        {
            if (_eventosRaros == null || _eventosRaros.Count == 0)
            {
                _eventosRaros = new List<System.Func<Event>>(){
                    GetEventoNomades,
                    GetEventoCompraAnotacoes,
                    GetEventoBauMisterioso
                };
            }
            // Same draw-and-remove scheme, over the rare bag of three factories.
            System.Func<Event> procurada = _eventosRaros[Random.Range(0, _eventosRaros.Count)];
            _eventosRaros.Remove(procurada);
            return procurada();
        }
    }
    /// <summary>
    /// Sets the due day relative to today. For example, on day 12 with EXPLORE_TIME_COLONIZED (7),
    /// dueDay becomes 19.
    /// </summary>
    public void SetDelay(int delay)
    {
        dueDay = GameManager.instance.dia + (uint)delay;
    }
    /// <summary>
    /// Makes the saved form. The party becomes a list of ids, and options and parametros are passed
    /// as the same instances. needed and neededMinimo are not written.
    /// </summary>
    public EventData GetEventData()
    {
        EventData ed = new EventData();
        ed.text = this.text;
        ed.dueDay = this.dueDay;
        ed.options = this.options;
        ed.specificMonkey = this.specificMonkey;
        ed.areaName = this.areaName;
        ed.parametros = this.parametros;
        ed.characterIds = new List<int>();
        foreach (Character monkey in party)
        {
            // Null party entries are dropped, so the restored party can be shorter than the saved
            // one.
            if (monkey != null)
            {
                ed.characterIds.Add(monkey.id);
            }
        }
        return ed;
    }
    #region Calls
    /// <summary>
    /// Call keys that only this class's factories attach to options; Execute dispatches on them.
    /// </summary>
    private const string WELCOME = "vnt_wlcm";
    private const string WELCOME_PAY_FOOD = "vnt_pyfd";
    private const string FINISHED_COPY = "vnt_fnshdcpy";
    private const string NEW_KID = "vnt_nwkd";
    private const string GROWN_UP = "vnt_grwnp";
    private const string DEATH_DANGER = "vnt_trt";
    private const string MAKE_FERTILIZER = "vnt_mkfrtlzr";
    private const string USE_DUCT_TAPE = "vnt_sdcttp";
    private const string GIVE_ONE_BANANA = "vnt_gvnbnn";
    private const string GIVE_TWO_BANANAS = "vnt_gvtwbnn";
    private const string FERTILIZANTE = "vnt_frtlznt";
    private const string GIVE_ONE_BANANA_ONE_MONKEY = "vnt_gvnbnnnmk";
    private const string GET_DUCT_TAPE = "vnt_gtdcttp";

    /// <summary>
    /// Public call keys, so code outside this class can build options or invoke Execute with them.
    /// </summary>
    public const string RESTART = "rm_rstrt";
    public const string OPEN_MAP = "rm_pnmp";
    public const string OPEN_FAQ_PPL_HAPPINESS = "rm_pnfqpplhpns";
    public const string HIRE_RETIRED = "rm_hrrtrd";
    public const string TRADE_FOOD = "rm_trdfd";
    public const string FOOD_NOMADS = "rm_fdnmds";
    public const string ABANDONO = "rm_abndn";
    public const string FUGA = "rm_fg";
    public const string BUSCA_SCRAP_THIEF = "rm_bscscrpthf";
    public const string BUSCA_FOOD_THIEF = "rm_bscfdthf";
    public const string BUSCA_BANANA_THIEF = "rm_bscbnnthf";
    public const string CONSUMO = "rm_cnsm";
    public const string CONSUMO_MORTE = "rm_cnsmmrt";
    public const string AD_REWARD_FOOD = "rm_drrdf";
    public const string AD_REWARD_PEOPLE = "rm_drrdp";
    public const string AD_REWARD_HAPPINESS = "rm_drrdh";
    public const string AD_REWARD_FOOD_EXTRA = "rm_drrdfxtr";
    public const string AD_REWARD_SCRAP = "rm_drrdscrp";
    public const string AD_REWARD_SCIENCE = "rm_drrdscnc";
    public const string AD_REFUSE = "rm_drfs";
    public const string AD_REFUSE_BIG = "rm_drfsbg";

    /// <summary>
    /// Dispatches one call key to its effect. An unknown or null key falls to default and does
    /// nothing. Several cases queue follow-up events through GameManager.AddEvent, which is how
    /// event chains are formed.
    /// </summary>
    public static void Execute(string call)
    {
        int numberOfApes;
        Event e;
        switch (call)
        {
            case WELCOME:
                // The integer Random.Range excludes its maximum, so this adds 2 or 3 characters,
                // each made with an argument from 70 to 79.
                numberOfApes = Random.Range(2, 4);
                for (int i = 0; i < numberOfApes; i++)
                {
                    ResourcesManager.instance.AddCharacter(Character.GetRandomCharacter(Random.Range(70, 80)));
                }
                GameManager.instance.AvisoMacacosNovos(numberOfApes);
                break;
            case WELCOME_PAY_FOOD:
                // Same as WELCOME, but the characters are made with an argument from 55 to 64.
                numberOfApes = Random.Range(2, 4);
                for (int i = 0; i < numberOfApes; i++)
                {
                    ResourcesManager.instance.AddCharacter(Character.GetRandomCharacter(Random.Range(55, 65)));
                }
                GameManager.instance.AvisoMacacosNovos(numberOfApes);
                break;
            case FINISHED_COPY:
                // Follow-up to the notes-buying event's copy option: it queues a thank-you event
                // tied to the same specificMonkey, due 7 days later.
                Event finishedCopying = new Event("event.finished_copying_notes")
                {
                    specificMonkey = "StudyingOrangutan"
                };
                finishedCopying.options.Add(new Option("event.you_are_welcome", 0, 1, 0, 0, 0, 0));
                finishedCopying.SetDelay(Event.EXPLORE_TIME_COLONIZED);
                GameManager.instance.AddEvent(finishedCopying);
                break;
            case NEW_KID:
                // First step of the birth chain. A follow-up event is due 60 days later, and its
                // only option carries GROWN_UP, which is what finally adds the new character.
                Event newApe = new Event("event.kid_grew_up");
                newApe.options.Add(new Option("event.very_good", 0, 0, 0, 0, 0, 0, GROWN_UP));
                newApe.SetDelay(60);
                GameManager.instance.AddEvent(newApe);
                break;
            case GROWN_UP:
                // Adds one character of a species picked by ResourcesManager, made with an
                // argument from 80 to 99.
                Character.Species species = ResourcesManager.instance.GetRandomSpecies();
                ResourcesManager.instance.AddCharacter(Character.GetNewCharacter(species, Random.Range(80, 100)));
                break;
            case DEATH_DANGER:
                // A 35% chance that MorreMacacoAleatorio is called; otherwise the option has no
                // extra effect.
                if (Random.value <= 0.35f)
                {
                    ResourcesManager.instance.MorreMacacoAleatorio();
                }
                break;
            case MAKE_FERTILIZER:
                FarmArea.instance.fertilizer += 3;
                break;
            case USE_DUCT_TAPE:
                ResourcesManager.instance.ductTape--;
                break;
            case GIVE_ONE_BANANA:
                // Takes one banana per person. For example, 10 people cost 10 bananas; the factory
                // offers this option only when there are at least that many.
                ResourcesManager.instance.bananens -= ResourcesManager.instance.peopleCount;
                break;
            case GIVE_TWO_BANANAS:
                // Two bananas per person, offered only when bananens covers peopleCount * 2.
                ResourcesManager.instance.bananens -= ResourcesManager.instance.peopleCount * 2;
                break;
            case FERTILIZANTE:
                FarmArea.instance.fertilizer++;
                break;
            case GIVE_ONE_BANANA_ONE_MONKEY:
                ResourcesManager.instance.bananens--;
                break;
            case GET_DUCT_TAPE:
                ResourcesManager.instance.ductTape++;
                break;
            case RESTART:
                // Switches to the map state first, then lays the game-over prefab over it.
                GameManager.instance.SetState(GameManager.MAP_STATE);
                GameObject canvasGeral = GameObject.FindGameObjectWithTag("CanvasGeral");
                GameObject gameOverScreen = (GameObject)Object.Instantiate(Resources.Load("GameOverScreen"));
                // The scene must contain an object tagged CanvasGeral. Passing false to SetParent
                // keeps the prefab's local layout under that canvas instead of preserving its
                // world position.
                gameOverScreen.transform.SetParent(canvasGeral.transform, false);
                break;
            case OPEN_MAP:
                GameManager.instance.SetState(GameManager.MAP_STATE);
                break;
            case OPEN_FAQ_PPL_HAPPINESS:
                GameManager.instance.OpenHappyFaq = true;
                SceneManager.LoadScene("Settings");
                break;
            case HIRE_RETIRED:
                for (int monkeys = 0; monkeys < Random.Range(1, 3); monkeys++)
                {
                    ResourcesManager.instance.AddCharacter(Character.GetRandomCharacter(Random.Range(50, 65)));
                }
                break ;
            case TRADE_FOOD:
                ResourcesManager.instance.scrap -= 10;
                ResourcesManager.instance.food += 5;
                break;
            case FOOD_NOMADS:
                ResourcesManager.instance.food += 4;
                for (int monkeys = 0; monkeys < Random.Range(2, 4); monkeys++)
                {
                    ResourcesManager.instance.AddCharacter(Character.GetRandomMonkey(Random.Range(70, 80)));
                }
                break;
            case ABANDONO:
                ResourcesManager.instance.Abandono();
                break;
            case FUGA:
                ResourcesManager.instance.Fuga();
                break;
            case BUSCA_SCRAP_THIEF:
                // Each thief search first calls Fuga, then asks ResourcesManager for a search
                // event for the given resource type; a null result means nothing is queued.
                ResourcesManager.instance.Fuga();
                e = ResourcesManager.instance.SearchForTheThief(ResourcesManager.Tipo.Scrap);
                if (e != null)
                {
                    // The search event is tied to the same specificMonkey as the event being
                    // answered, read from GameManager.GetEvent.
                    e.specificMonkey = GameManager.instance.GetEvent().specificMonkey;
                    GameManager.instance.AddEvent(e);
                }
                break;
            case BUSCA_FOOD_THIEF:
                ResourcesManager.instance.Fuga();
                e = ResourcesManager.instance.SearchForTheThief(ResourcesManager.Tipo.Food);
                if (e != null)
                {
                    e.specificMonkey = GameManager.instance.GetEvent().specificMonkey;
                    GameManager.instance.AddEvent(e);
                }
                break;
            case BUSCA_BANANA_THIEF:
                ResourcesManager.instance.Fuga();
                e = ResourcesManager.instance.SearchForTheThief(ResourcesManager.Tipo.Bananas);
                if (e != null)
                {
                    e.specificMonkey = GameManager.instance.GetEvent().specificMonkey;
                    GameManager.instance.AddEvent(e);
                }
                break;
            case CONSUMO:
                // Takes consumption from food first and any remainder from bananas. For example,
                // with consumo 30 and food 20, food becomes 0 and bananas drop by 10; with food
                // 40, food becomes 10.
                int consumoFinal = ResourcesManager.instance.consumo;
                if (consumoFinal > ResourcesManager.instance.food)
                {
                    consumoFinal -= ResourcesManager.instance.food;
                    ResourcesManager.instance.food = 0;
                    ResourcesManager.instance.bananens -= consumoFinal;
                }
                else
                {
                    ResourcesManager.instance.food -= ResourcesManager.instance.consumo;
                }
                break;
            case CONSUMO_MORTE:
                // Deaths equal the shortfall of food plus bananas against consumption, divided by
                // the per-person consumption and rounded. For example, a shortfall of 12 with a
                // rate of 3 gives 4.
                int mortes = Mathf.RoundToInt((ResourcesManager.instance.consumo - (ResourcesManager.instance.food + ResourcesManager.instance.bananens)) / ResourcesManager.CONSUMO_PESSOA);

                ResourcesManager.instance.food = 0;
                ResourcesManager.instance.bananens = 0;
                // Post-decrement keeps the count right: a result of 0 or below removes nobody, and
                // 4 removes exactly 4 characters.
                while (mortes-- > 0)
                {
                    ResourcesManager.instance.MorreMacacoAleatorio(false, false);
                }
                break;
            // Rewards pelo anucio
            case AD_REWARD_FOOD:
                TrataReward(ResourcesManager.Tipo.Food);
                break;
            case AD_REWARD_PEOPLE:
                TrataReward(ResourcesManager.Tipo.People);
                break;
            case AD_REWARD_HAPPINESS:
                TrataReward(ResourcesManager.Tipo.Happiness);
                break;
            case AD_REWARD_FOOD_EXTRA:
                TrataReward(ResourcesManager.Tipo.Food, true);
                break;
            case AD_REWARD_SCRAP:
                TrataReward(ResourcesManager.Tipo.Scrap);
                break;
            case AD_REWARD_SCIENCE:
                TrataReward(ResourcesManager.Tipo.Science);
                break;
            case AD_REFUSE:
                // Refusing records a refusedAds value of 10 and backdates adViewed by PERIODO_AD
                // days from today. The larger refusal below records 50 instead.
                ResourcesManager.instance.refusedAds = 10;
                ResourcesManager.instance.adViewed = (int)GameManager.instance.dia - ResourcesManager.PERIODO_AD;
                break;
             case AD_REFUSE_BIG:
                ResourcesManager.instance.refusedAds = 50;
                ResourcesManager.instance.adViewed = (int)GameManager.instance.dia - ResourcesManager.PERIODO_AD;
                break;
            default:
                break;
        }
    }

    //Rewards pelo anuncio
    private static void TrataReward(ResourcesManager.Tipo tipo, bool extra = false)
    {
        // Waits for up to one second of real time, which also passes while the game is paused,
        // for the rewarded placement to become ready before deciding.
        for (float start = Time.realtimeSinceStartup; !Advertisement.IsReady("rewardedVideo") && Time.realtimeSinceStartup - start < 1.0f;) ;
        // Each ad reward type maps to its own result callback; Food picks the fixed-amount handler
        // when extra is set.
        ShowOptions options;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            switch (tipo)
            {
                case ResourcesManager.Tipo.Food:
                    if (extra)
                    {
                        options = new ShowOptions { resultCallback = HandleResultFoodExtra };
                    }
                    else
                    {
                        options = new ShowOptions { resultCallback = HandleResultFood };
                    }
                    break;
                case ResourcesManager.Tipo.People:
                    options = new ShowOptions { resultCallback = HandleResultPeople };
                    break;
                case ResourcesManager.Tipo.Happiness:
                    options = new ShowOptions { resultCallback = HandleResultHappiness };
                    break;
                case ResourcesManager.Tipo.Scrap:
                    options = new ShowOptions { resultCallback = HandleResultScrap };
                    break;
                default:
                    // Any type not listed, Science included, gets the science handler.
                    options = new ShowOptions { resultCallback = HandleResultScience };
                    break;
            }
            // adViewed is set to today before the video starts, whether or not the player later
            // finishes it.
            ResourcesManager.instance.adViewed = (int)GameManager.instance.dia;
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            // When no video is ready after the wait, it records refusedAds 20, backdates adViewed
            // like a refusal, and queues an apology event instead.
            ResourcesManager.instance.refusedAds = 20;
            ResourcesManager.instance.adViewed = (int)GameManager.instance.dia - ResourcesManager.PERIODO_AD;
            GameManager.instance.AddEvent(GetSomethingWentWrong());
        }
    }

    /// <summary>
    /// Apology event with a single option built from the text key alone.
    /// </summary>
    private static Event GetSomethingWentWrong()
    {
        Event wrong = new Event("event.im_sorry_something_went_wrong");
        wrong.options.Add(new Option("event.no_problem"));
        return wrong;
    }

    /// <summary>
    /// Every result handler follows the same pattern: only ShowResult.Finished grants the reward
    /// and refreshes resources; Skipped or Failed queues the apology event. CloseEvent(true) runs
    /// in both cases.
    /// </summary>
    private static void HandleResultFood(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // The food reward scales with the population. For example, 12 people give 48 food.
            ResourcesManager.instance.food += ResourcesManager.instance.peopleCount * 4;
            GameManager.AtualizaResources(true);
        }
        else
        {
            GameManager.instance.AddEvent(GetSomethingWentWrong());
        }
        GameManager.instance.CloseEvent(true);
    }

    private static void HandleResultFoodExtra(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // A fixed AD_RESOURCE_HELP (25) food, whatever the population.
            ResourcesManager.instance.food += AD_RESOURCE_HELP;
            GameManager.AtualizaResources(true);
        }
        else
        {
            GameManager.instance.AddEvent(GetSomethingWentWrong());
        }
        GameManager.instance.CloseEvent(true);
    }

    private static void HandleResultPeople(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // Adds five characters from GetRandomApe, each with the argument 90.
            for (int i = 0; i < 5; i++)
            {
                ResourcesManager.instance.AddCharacter(Character.GetRandomApe(90));
            }
            GameManager.AtualizaResources(true);
        }
        else
        {
            GameManager.instance.AddEvent(GetSomethingWentWrong());
        }
        GameManager.instance.CloseEvent(true);
    }

    private static void HandleResultHappiness(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // Passes a happiness change of 30 to ResourcesManager.ChangeHappiness.
            ResourcesManager.instance.ChangeHappiness(30);
            GameManager.AtualizaResources(true);
        }
        else
        {
            GameManager.instance.AddEvent(GetSomethingWentWrong());
        }
        GameManager.instance.CloseEvent(true);
    }

    private static void HandleResultScrap(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // A fixed AD_RESOURCE_HELP (25) scrap.
            ResourcesManager.instance.scrap += AD_RESOURCE_HELP;
            GameManager.AtualizaResources(true);
        }
        else
        {
            GameManager.instance.AddEvent(GetSomethingWentWrong());
        }
        GameManager.instance.CloseEvent(true);
    }

    private static void HandleResultScience(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // A fixed AD_RESOURCE_HELP (25) science.
            ResourcesManager.instance.science += AD_RESOURCE_HELP;
            GameManager.AtualizaResources(true);
        }
        else
        {
            GameManager.instance.AddEvent(GetSomethingWentWrong());
        }
        GameManager.instance.CloseEvent(true);
    }
    #endregion

    /// <summary>
    /// Spoiled-food event. Eating anyway carries DEATH_DANGER, a 35% death roll. The fertilizer
    /// option appears only once the farm is colonized.
    /// </summary>
    private static Event GetEventoAprodecimento()
    {
        Event comidaAprodeceu = new Event("event.some_food_rotted");
        comidaAprodeceu.options.Add(new Option("event.throw_away", 0, 0, 0, -2, 0, -2));
        comidaAprodeceu.options.Add(new Option("event.cant_afford_throw_away_must_eat", 0, 0, 0, 1, -1, -3, Event.DEATH_DANGER));
        if (FarmArea.instance.colonized)
        {
            comidaAprodeceu.options.Add(new Option("event.make_fertilizer", 0, 0, 0, -2, 0, 1, MAKE_FERTILIZER));
        }
        return comidaAprodeceu;
    }

    private static Event GetEventoRadio()
    {
        // Three options that differ only in their numeric arguments; none carries a call key.
        Event radioEvent = new Event("event.stumbled_upon_radio");
        radioEvent.options.Add(new Option("event.public_place_listen", 0, 0, 0, 0, 0, 2));
        radioEvent.options.Add(new Option("event.open_try_to_understand", 2, 0, 0, 0, 0, -2));
        radioEvent.options.Add(new Option("event.dismantle_parts_for_something_useful", 0, 0, 1, 0, 0, -2));
        return radioEvent;
    }

    private static Event GetEventoRust()
    {
        // Rust event. The duct-tape option is added only when at least one roll is in stock, and
        // choosing it spends one through USE_DUCT_TAPE.
        Event ferrugem = new Event("event.rain_scrap_rusted");
        ferrugem.options.Add(new Option("event.throw_rusted_away", 0, 0, -2, 0, -2, -2));
        ferrugem.options.Add(new Option("event.carefully_dispose", 0, 0, -2, 0, 1, -1));
        if (ResourcesManager.instance.ductTape > 0)
        {
            ferrugem.options.Add(new Option("event.duct_tape_everything", 0, 0, 0, 0, 0, 0, USE_DUCT_TAPE));
        }
        return ferrugem;
    }

    private static Event GetEventoAskForBanana()
    {
        Event banana = new Event("event.asking_for_bananas");
        // Each banana option is offered only when stock covers it. For example, with 10 people and
        // 15 bananas, only the one-each option and the refusal appear; with 20 bananas, both
        // giving options appear.
        if (ResourcesManager.instance.bananens >= ResourcesManager.instance.peopleCount)
        {
            banana.options.Add(new Option("event.give_them_one_each", 0, 0, 0, 0, 0, 2, GIVE_ONE_BANANA));
        }
        if (ResourcesManager.instance.bananens >= ResourcesManager.instance.peopleCount * 2)
        {
            banana.options.Add(new Option("event.give_them_two_each", 0, 0, 0, 0, 0, 3, GIVE_TWO_BANANAS));
        }
        banana.options.Add(new Option("event.tell_them_we_dont_have_bananas", 0, 0, 0, 0, 0, -2));
        return banana;
    }

    private static Event GetEventoCelular()
    {
        // Phone event with two options and no call keys.
        Event celular = new Event("event.what_do_phone_found");
        celular.options.Add(new Option("event.dismantle_learn", 1, 0, 0, 0, 0, 0));
        celular.options.Add(new Option("event.use_as_brick", 0, 0, 1, 0, 0, 0));
        return celular;
    }

    private static Event GetEventoLivroMatematica()
    {
        // Math-book event with two options and no call keys.
        Event livroMatematica = new Event("event.book_thick_numbers");
        livroMatematica.options.Add(new Option("event.color_all_pictures", 0, 0, 1, 0, 0, 1));
        livroMatematica.options.Add(new Option("event.try_learn_from_it", 1, 0, 0, 0, 0, 0));
        return livroMatematica;
    }

    private static Event GetEventoBrinquedo()
    {
        // Toy event with two options and no call keys.
        Event brinquedoCrianca = new Event("event.little_one_playing_plush");
        brinquedoCrianca.options.Add(new Option("event.take_it_turn_something_useful", 0, 0, 1, 0, 0, -3));
        brinquedoCrianca.options.Add(new Option("event.let_kid_have_it", 0, 0, 0, 0, 0, 1));
        return brinquedoCrianca;
    }

    private static Event GetEventoIncendio()
    {
        // Fire event; putting it out carries DEATH_DANGER.
        Event incendio = new Event("event.warehouse_on_fire");
        incendio.options.Add(new Option("event.put_out_before_burns_all", 0, 0, 0, 0, 0, -3, Event.DEATH_DANGER));
        incendio.options.Add(new Option("event.anyone_there_make_sure_safe", 0, 0, -1, 0, 0, 0));
        return incendio;
    }

    /// <summary>
    /// The wording depends on whether the farm is colonized, but both variants offer an option that
    /// adds one fertilizer through FERTILIZANTE.
    /// </summary>
    private static Event GetEventoFertilizante()
    {
        Event bagFertilizante;
        if (FarmArea.instance.colonized)
        {
            bagFertilizante = new Event("event.found_bag_fertilizer");
            bagFertilizante.options.Add(new Option("event.take_to_farm", 0, 0, 0, 0, 0, 0, Event.FERTILIZANTE));
            bagFertilizante.options.Add(new Option("event.throw_out_have_enough"));
        }
        else
        {
            bagFertilizante = new Event("event.found_dirt");
            bagFertilizante.options.Add(new Option("event.throw_out_dirt"));
            bagFertilizante.options.Add(new Option("event.keep_in_case", 0, 0, 0, 0, 0, 0, Event.FERTILIZANTE));
        }
        return bagFertilizante;
    }

    private static Event GetEventoGuerraComida()
    {
        // The banana option appears only when at least one banana is left, since
        // GIVE_ONE_BANANA_ONE_MONKEY takes exactly one.
        Event comidaGuerra = new Event("event.threw_food");
        comidaGuerra.options.Add(new Option("event.throw_food_back", 0, 0, 0, -1, 0, 1));
        comidaGuerra.options.Add(new Option("event.deal_with_it", 0, 0, 0, 0, 0, -2));
        if (ResourcesManager.instance.bananens > 0)
        {
            comidaGuerra.options.Add(new Option("event.take_banana_dont_mind", 0, 0, 0, 0, 0, 1, GIVE_ONE_BANANA_ONE_MONKEY));
        }
        return comidaGuerra;
    }

    /// <summary>
    /// Public, unlike the other factories. Two options add 2 or 3 characters through WELCOME or
    /// WELCOME_PAY_FOOD; the last option adds none.
    /// </summary>
    public static Event GetEventoNomades()
    {
        Event nomades = new Event("event.nomads_live_with_us");
        nomades.options.Add(new Option("event.welcome", 0, 0, 0, 0, 0, 1, Event.WELCOME));
        nomades.options.Add(new Option("event.ok_if_bring_food", 0, 0, 0, 1, 0, -2, Event.WELCOME_PAY_FOOD));
        nomades.options.Add(new Option("event.not_a_good_time", 0, 0, 0, 0, 0, -1));
        return nomades;
    }

    private static Event GetEventoHamburguerComido()
    {
        // Burger event with two options and no call keys.
        Event hamburguer = new Event("event.half_eaten_cheeseburger");
        hamburguer.options.Add(new Option("event.dont_eat", 0, 0, 0, 0, 1, 0));
        hamburguer.options.Add(new Option("event.eat_it", 0, 0, 0, 1, -1, -2));
        return hamburguer;
    }

    private static Event GetEventoPicnic()
    {
        // Picnic event with three options and no call keys.
        Event picnic = new Event("event.picnic_basket");
        picnic.options.Add(new Option("event.nice_snack", 0, 1, 0, 1, 0, 1));
        picnic.options.Add(new Option("event.put_back_someone_looking_for_it", 0, 0, 0, 0, 1, -2));
        picnic.options.Add(new Option("event.noone_looks_keep", 0, 1, 0, 1, 1, 1));
        return picnic;
    }

    private static Event GetEventoGeladeiraPosto()
    {
        // Fridge event with three options and no call keys.
        Event geladeira = new Event("event.fridge_gas_station");
        geladeira.options.Add(new Option("event.empty_it", 0, 0, 0, 2, 0, 0));
        geladeira.options.Add(new Option("event.dismantle_see_how_works", 1, 0, 0, 0, 0, 0));
        geladeira.options.Add(new Option("event.bring_it_here", 0, 0, 1, 1, 0, 0));
        return geladeira;
    }

    private static Event GetEventoGuitarra()
    {
        // Guitar event with two options and no call keys.
        Event guitarra = new Event("event.guitar_trash");
        guitarra.options.Add(new Option("event.take_it_play", 0, 0, 0, 0, 0, 1));
        guitarra.options.Add(new Option("event.take_pieces_storage", 0, 0, 1, 0, 0, -1));
        return guitarra;
    }

    /// <summary>
    /// Event tied to a specific monkey. The copy option carries FINISHED_COPY, which queues a
    /// follow-up for the same monkey 7 days later.
    /// </summary>
    private static Event GetEventoCompraAnotacoes()
    {
        Event compraAnotacoes = new Event("event.buy_notes")
        {
            specificMonkey = "StudyingOrangutan"
        };
        compraAnotacoes.options.Add(new Option("event.sell", -2, 2, 0, 0, 0, 0));
        compraAnotacoes.options.Add(new Option("event.dont_sell"));
        compraAnotacoes.options.Add(new Option("event.let_copy_price", 0, 0, 0, 0, 0, 0, Event.FINISHED_COPY));
        return compraAnotacoes;
    }

    /// <summary>
    /// Start of the birth chain: NEW_KID queues the grown-up event, whose option adds a new
    /// character through GROWN_UP.
    /// </summary>
    private static Event GetEventoBirth()
    {
        Event birth = new Event("event.baby_born");
        birth.options.Add(new Option("event.what_good_news", 0, 0, 0, 0, 0, 3, Event.NEW_KID));
        return birth;
    }

    private static Event GetEventoBirthday()
    {
        // Birthday event with three options and no call keys.
        Event birthday = new Event("event.birthday");
        birthday.options.Add(new Option("event.throw_party", 0, 0, 0, -2, 1, 3));
        birthday.options.Add(new Option("event.here_gift", 0, -1, -1, 0, 1, 2));
        birthday.options.Add(new Option("event.cant_give_anything", 0, 0, 0, 0, -2, -2));
        return birthday;
    }

    private static Event GetEventoPaintingSupplies()
    {
        // Painting event with three options and no call keys.
        Event painting = new Event("event.found_paiting_supplies");
        painting.options.Add(new Option("event.make_art", 0, 0, 0, 0, 0, 1));
        painting.options.Add(new Option("event.dont_open_keep", 0, 0, 1, 0, 0, -1));
        painting.options.Add(new Option("event.revitalize_camp", 0, 0, -2, 0, 0, 2));
        return painting;
    }

    private static Event GetEventoMonkeyWrench()
    {
        // Wrench event with three options and no call keys.
        Event monkeyWrench = new Event("event.look_monkey_wrench");
        monkeyWrench.options.Add(new Option("event.laugh_pun", 0, 0, 0, 0, 0, 1));
        monkeyWrench.options.Add(new Option("event.terrible_joke", 0, 0, 0, 0, 0, -3));
        monkeyWrench.options.Add(new Option("event.use_as_tool", 0, 0, 1, 0, 0, 0));
        return monkeyWrench;
    }

    private static Event GetEventoWorkingTV()
    {
        // TV event with three options and no call keys.
        Event tv = new Event("event.tv_still_tunes");
        tv.options.Add(new Option("event.watch_sci_fiction", 1, 0, 0, 0, 0, 1));
        tv.options.Add(new Option("event.watch_cartoons", 0, 0, 0, 0, 0, 2));
        tv.options.Add(new Option("event.dismantle_understand", 0, 0, 0, 0, 0, -2));
        return tv;
    }

    private static Event GetEventoBauMisterioso()
    {
        Event bau = new Event("event.cryptic_chest");
        // Range(0, 3) yields 0, 1 or 2, so the open option is equally likely to be any of three
        // versions with the same text. Only the numeric position holding the 2 changes.
        switch(Random.Range(0,3))
        {
            case 0:
                bau.options.Add(new Option("event.open_it", 0, 0, 2, 0, 0, 0));
                break;
            case 1:
                bau.options.Add(new Option("event.open_it", 2, 0, 0, 0, 0, 0));
                break;
            default:
                bau.options.Add(new Option("event.open_it", 0, 0, 0, 2, 0, 0));
                break;
        }
        bau.options.Add(new Option("event.sell_it", 0, 2, 0, 0, 0, -1));
        return bau;
    }

    private static Event GetEventoTediousDay()
    {
        Event tedious = new Event("event.tedious_day");
        tedious.options.Add(new Option("event.hunt_rocks", 0, 0, 1, 0, 0, 1));
        // The middle option depends on whether the library area is colonized; the other two
        // options are always present.
        if (LibraryArea.instance.colonized)
        {
            tedious.options.Add(new Option("event.learn_something", 1, 0, 0, 0, 0, 0));
        }
        else
        {
            tedious.options.Add(new Option("event.cant_do_anything_about_that", 0, 0, 0, 0, 0, -1));
        }
        tedious.options.Add(new Option("event.lets_play_hide_seek", 0, 0, 0, 0, 0, 1));
        return tedious;
    }

    private static Event GetEventoCookingEggs()
    {
        // Egg event. The farm option is added only once the farm is colonized.
        Event cooking = new Event("event.eggs_recipe");
        cooking.options.Add(new Option("event.search_bird_eggs", 0, 0, 0, 1, 0, 1));
        cooking.options.Add(new Option("event.trade_with_someone", 0, -1, 0, 1, 0, 0));
        if (FarmArea.instance.colonized)
        {
            cooking.options.Add(new Option("event.take_from_farm", 0, 0, 0, 1, 0, 0));
        }
        return cooking;
    }

    private static Event GetEventoTaxes()
    {
        // Tax event. The waiting option has only its text key.
        Event taxation = new Event("event.could_use_mote_bananas");
        taxation.options.Add(new Option("event.raise_banana_tax", 0, 2, 0, 0, 0, -3));
        taxation.options.Add(new Option("event.wait_trees_give_fruit"));
        return taxation;
    }

    private static Event GetEventoDeerHunt()
    {
        // Hunting event with two options and no call keys.
        Event hunt = new Event("event.deer_woods_hunt");
        hunt.options.Add(new Option("event.hunt_them", 0, 0, 0, 1, 1, 0));
        hunt.options.Add(new Option("event.dont_hunt_them", 0, 0, 0, 0, -2, -2));
        return hunt;
    }

    private static Event GetEventoInsetosComida()
    {
        // Insect event with two options and no call keys.
        Event insectos = new Event("event.food_stock_insects");
        insectos.options.Add(new Option("event.eat_insects", 0, 0, 0, 1, 0, 0));
        insectos.options.Add(new Option("event.get_rid_bugs", 0, 0, 0, -2, 0, 0));
        return insectos;
    }

    private static Event GetEventoCuriousKids()
    {
        // Event about the children's questions, with two options and no call keys.
        Event kids = new Event("event.curious_kids_human_fate");
        kids.options.Add(new Option("event.teach_about_humans_past", 1, 0, 0, 0, 0, -1));
        kids.options.Add(new Option("event.tales_about_humans", 0, 0, 0, 0, 0, 1));
        return kids;
    }

    private static Event GetEventoCoins()
    {
        // Coin event with two options and no call keys.
        Event coins = new Event("event.coins");
        coins.options.Add(new Option("event.use_as_scrap_guess", 0, 0, 1, 0, 0, 0));
        coins.options.Add(new Option("event.toss_fountain_wish", 0, 0, 0, 0, 0, 1));
        return coins;
    }

    private static Event GetEventoDuctTape()
    {
        // The only source of duct tape in this class: its single option adds one roll through
        // GET_DUCT_TAPE.
        Event ductTape = new Event("event.duct_tape");
        ductTape.options.Add(new Option("event.duct_tape_useful", 0, 0, 0, 0, 0, 1, Event.GET_DUCT_TAPE));
        return ductTape;
    }

}
