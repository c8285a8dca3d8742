/*
 * Drives the residential zone on the map: each action (scout, explore, colonize, upgrade, play)
 * builds an Event with localized text keys and Options, sets its delay and party need, and hands
 * it to ResourcesManager's party panel. Options carrying one of the call keys are the ones whose
 * keys Execute switches on to change state, such as marking the area scouted, adding monkeys or
 * spending bananas. Colonizing also makes four other areas visible, and the play action is
 * available only once colonized.
 */
using UnityEngine;

public class ResidentialArea : Area
{
    /// <summary>
    /// Single instance set in Awake; other areas, such as the rocket bay, read it to reach this
    /// one.
    /// </summary>
    public static ResidentialArea instance { get; private set; }

    private LocalizationManager lm = LocalizationManager.instance;
    /// <summary>
    /// Delay passed to SetDelay for the play events built in Unique.
    /// </summary>
    private const int PLAY_TIME = 5;

    #region CHAMADAS

    /// <summary>
    /// Call keys carried by Options and matched in Execute; each must stay distinct within this
    /// class.
    /// </summary>
    private const string SCOUT = "rs_sct";
    private const string OK_WELCOME = "rsk_wlcm";
    private const string COLONIZE = "rs_clnz";
    private const string UPGRADE = "rs_pgrd";
    private const string PAY_BANANA = "rs_pbnn";
    #endregion

    #region MÉTODOS OVERRIDE
    public override void Highlight()
    {
    }
    public override void UnHighlight()
    {
    }

    private void Awake()
    {
        // Keeps the first instance; a later copy destroys its own game object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // Identity that every event and option below is tagged with.
        areaName = Area.Name.Residential;

        // Persists across scene loads so the singleton and its state survive.
        DontDestroyOnLoad(gameObject);
    }
    public override void Scout(int cost)
    {
        // Cleared either by the callback handed to the panel or by Execute when the SCOUT key
        // arrives.
        scouting = true;

        Event ev = new Event("residential.residential_area_places_stay_play", cost);
        ev.options.Add(new Option("ok", 0, 0, 0, 0, 0, 0, SCOUT, areaName));
        ev.areaName = areaName;
        ev.SetDelay(Event.SCOUT_TIME);
        ResourcesManager.instance.SelectPartyPanel(ev, panel, () => { scouting = false; });
    }

    public override void Explore(int cost)
    {
        Event ev = null;

        // Yields 0 to 8: 0-1 playground, 2 snacks, 3-4 monkeys, 5-6 toys, 7-8 amusement park, so
        // snacks come up with 1 in 9 odds and the others 2 in 9.
        int random = Random.Range(0, 9);
        // playground
        if (random < 2)
        {
            ev = new Event("residential.found_playground_spent_time_playing");
            ev.options.Add(new Option("residential.bet_fun", 0, 0, 0, 0, 1, 2, null, areaName));
        }
        // lanchinhos 
        else if (random < 3)
        {
            ev = new Event("residential.food_inside_house");
            ev.options.Add(new Option("residential.did_bring_any", 0, 0, 0, 1, 0, 1, null, areaName));
            ev.options.Add(new Option("residential.enjoy", 0, 0, 0, 0, 1, 2, null, areaName));
        }
        // macacos
        else if (random < 5)
        {
            ev = new Event("residential.found_monkeys_playing_can_live_with_us");
            // Only this option carries OK_WELCOME, which adds new monkeys in Execute.
            ev.options.Add(new Option("residential.of_course_welcome", 0, 0, 0, 0, 1, 2, OK_WELCOME, areaName));
            ev.options.Add(new Option("residential.cant_live_here_play_together", 0, 0, 0, 0, 1, 2, null, areaName));
        }
        // brinquedos
        else if (random < 7)
        {
            ev = new Event("residential.house_some_toys");
            ev.options.Add(new Option("residential.bring_them_scrap", 0, 0, 1, 0, 0, -1, null, areaName));
            ev.options.Add(new Option("residential.have_fun", 0, 0, 0, 0, 0, 2, null, areaName));
        }
        // parque de diversões
        else
        {
            ev = new Event("residential.amusement_park_back_district_working");
            ev.options.Add(new Option("residential.have_fun", 0, 0, 0, 0, 1, 3, null, areaName));
            ev.options.Add(new Option("residential.learn_how_all_work", 2, 0, 0, 0, 0, 1, null, areaName));
            ev.options.Add(new Option("residential.have_fun_bring_stuff", 0, 0, 1, 0, 1, 2, null, areaName));
        }

        ev.areaName = areaName;
        ev.needed = cost;
        // Explore timing depends on whether the area is already colonized.
        ev.SetDelay(colonized ? Event.EXPLORE_TIME_COLONIZED : Event.EXPLORE_TIME_UNCOLONIZED);
        ResourcesManager.instance.SelectPartyPanel(ev, panel);
    }

    public override void Colonize(int cost)
    {
        Event ev;
        // Yields 0 to 9, so the neighborhood text comes up 6 times in 10 and the mansion 4 in 10.
        int sort = Random.Range(0, 10);

        // VIZINHANÇA
        if (sort < 6)
        {
            ev = new Event("residential.occupied_nice_neighborhood_space_for_everyone");
            // Every option here carries COLONIZE, so any choice completes colonization through
            // Execute.
            ev.options.Add(new Option("residential.any_scraps_around", 0, 0, 1, 0, 1, 2, COLONIZE, areaName));
            ev.options.Add(new Option("residential.any_sports_court_close", 0, 0, 0, 0, 1, 3, COLONIZE, areaName));
        }
        // CASARUM
        else
        {
            ev = new Event("residential.big_mansion_place_everyone");
            ev.options.Add(new Option("residential.anything_pantry", 0, 0, 0, 1, 1, 2, COLONIZE, areaName));
            ev.options.Add(new Option("residential.does_it_have_pool", 0, 0, 0, 1, 1, 3, COLONIZE, areaName));
        }

        ev.areaName = areaName;
        ev.SetDelay(Event.COLONIZE_TIME);
        ev.needed = cost;
        ev.neededMinimo = true;
        // The first callback marks colonizing and the second clears it; colonized itself is set
        // only when COLONIZE reaches Execute.
        ResourcesManager.instance.SelectPartyPanel(ev, panel, () => { colonizing = true; }, () => { colonizing = false; });
    }

    /// <summary>
    /// Finishes colonization and reveals the Mall, Hospital, Farm and Forest areas.
    /// </summary>
    private void AtualizaColonia()
    {
        colonized = true;
        colonizing = false;
        MallArea.instance.UpdateVisibilidade(true);
        HospitalArea.instance.UpdateVisibilidade(true);
        FarmArea.instance.UpdateVisibilidade(true);
        ForestArea.instance.UpdateVisibilidade(true);
    }

    public override void Upgrade(int cost)
    {
        // The text parameter shows the level being reached, level + 1; the level itself rises only
        // when UPGRADE reaches Execute.
        Event ev = new Event("residential.did_upgrade", cost) { parametros = new string[1] { (level + 1).ToString() }, neededMinimo = true };

        ev.SetDelay(delayUpgrade);
        ev.options.Add(new Option("ok", 0, 0, 0, 0, 0, 0, UPGRADE, areaName));
        ev.areaName = areaName;
        // The first callback flags the upgrade and deducts the food, scrap and science costs from
        // the shared stock; the second only clears the flag.
        ResourcesManager.instance.SelectPartyPanel(ev, panel,
            () => { upgrading = true; ResourcesManager.instance.food -= custoFood; ResourcesManager.instance.scrap -= custoScrap; ResourcesManager.instance.science -= custoScience; },
            () => { upgrading = false; });
    }
    public override void Unique(int cost)
    {
        Event ev;
        // Yields 0 to 5, one value per branch, so each play event has 1 in 6 odds.
        int random = UnityEngine.Random.Range(0, 6);

        // esportes
        if (random < 1)
        {
            ev = new Event("residential.played_sports_nearby");
            ev.neededMinimo = true;
            // Banana options appear only with at least 2 bananas, matching the 2 that PAY_BANANA
            // removes in Execute.
            if (ResourcesManager.instance.bananens >= 2)
            {
                ev.options.Add(new Option("residential.two_bananas_winner", 0, 0, 0, 0, 1, 3, PAY_BANANA, areaName));
                ev.options.Add(new Option("residential.one_banana_each", 0, 0, 0, 0, 1, 4, PAY_BANANA, areaName));
            }
            else
            {
                ev.options.Add(new Option("residential.back_to_work", 0, 0, 0, 0, -1, 1, null, areaName));
            }
            ev.options.Add(new Option("residential.nice_match", 0, 0, 0, 0, 0, 2, null, areaName));
        }
        // conversinha
        else if (random < 2)
        {
            ev = new Event("residential.stayed_in_chatted");
            ev.options.Add(new Option("residential.chatting_home_good", 0, 0, 0, 0, 1, 2, null, areaName));
            ev.options.Add(new Option("residential.have_some_tea", 0, 0, 0, -1, 1, 3, null, areaName));
        }
        // groomzinho
        else if (random < 3)
        {
            ev = new Event("residential.grooming_is_good");
            ev.options.Add(new Option("residential.good_for_health_too", 0, 0, 0, 0, 1, 2, null, areaName));
        }
        // galhos
        else if (random < 4)
        {
            ev = new Event("residential.play_outside_with_branches");
            ev.options.Add(new Option("residential.branches_are_nice", 0, 0, 0, 0, 1, 2, null, areaName));
            ev.options.Add(new Option("residential.bikes_to_play_outside", 0, 0, 0, 0, 1, 2, null, areaName));
        }
        // bikerzão
        else if (random < 5)
        {
            ev = new Event("residential.rode_bikes_all_day");
            ev.options.Add(new Option("residential.riding_bike_often_is", 0, 0, 0, 0, 1, 3, null, areaName));
            if (ResourcesManager.instance.bananens >= 2)
            {
                ev.options.Add(new Option("residential.must_be_hungry_have_banana", 0, 0, 0, 0, 1, 4, PAY_BANANA, areaName));
            }
            else
            {
                ev.options.Add(new Option("residential.back_to_work", 0, 0, 0, 0, -1, 1, null, areaName));
            }
            ev.options.Add(new Option("residential.tired_rest_before_going_back", 0, 0, 0, 0, 1, 3, null, areaName));
        }
        // mágica
        else
        {
            ev = new Event("residential.magic_tricks");
            ev.options.Add(new Option("residential.love_magic", 0, 0, 0, 0, 1, 3, null, areaName));
            ev.options.Add(new Option("residential.dont_tell_how_it_works", 0, 0, 0, 0, 2, 3, null, areaName));
        }

        ev.areaName = areaName;
        ev.needed = cost;
        // Fixed PLAY_TIME delay, not the explore or colonize timings.
        ev.SetDelay(PLAY_TIME);
        ResourcesManager.instance.SelectPartyPanel(ev, panel);
    }
    public override string GetUniqueName()
    {
        return "residential.play_and_rest";
    }
    public override bool IsUniqueAvailable()
    {
        // Play is offered only after colonizing.
        return colonized;
    }
    public override int GetCustoUnique()
    {
        // Fixed cost of 2 for the play action.
        return 2;
    }
    public override void Cancel()
    {
        CancelArea();
    }
    public override void Execute(string call)
    {
        switch (call)
        {
            // scout
            case SCOUT:
                scouted = true;
                scouting = false;
                break;
            case OK_WELCOME:
                // Yields 2 or 3 monkeys; each is a BlackHowler or LionTamarin with loyalty 70 to
                // 79, and the player is told the count.
                int quantity = Random.Range(2, 4);
                for (int i = 0; i < quantity; i++)
                {
                    ResourcesManager.instance.AddCharacter(Character.GetRandomMonkey(Random.Range(70, 80)));
                }
                GameManager.instance.AvisoMacacosNovos(quantity);
                break;
            case COLONIZE:
                AtualizaColonia();
                break;
            case UPGRADE:
                level++;
                upgrading = false;
                break;
            case PAY_BANANA:
                // Only offered when at least 2 bananas were available when the event was built.
                ResourcesManager.instance.bananens -= 2;
                break;
        }
    }
    public override void Restart()
    {
        RestartArea();
        // Re-marked accessible after the base reset.
        accessible = true;
    }
    public override int GetCustoUnique(ResourcesManager.Tipo tipo)
    {
        // This area charges no food, scrap or science for its play action.
        return 0;
    }
    #endregion


}
