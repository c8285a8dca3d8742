/*
 * Runs the rocket bay, the endgame area: it is marked accessible once the six other areas have
 * enough combined levels, and its special action walks a State machine from designing the rocket
 * through building and stocking to lift-off. Each step builds an Event, charges resources when the
 * party panel's first callback fires and moves state to an in-progress value; the matching call
 * key in Execute then moves it to the finished value. Lift-off may save the departing party, then
 * loads the victory scene, and GetGanhou later rebuilds that launch event with its party. The
 * rocket model is shown only while the state is Built, Stocked or LiftingOff.
 */
using System.Collections.Generic;
using UnityEngine;

public class RocketBayArea : Area
{
    public static RocketBayArea instance { get; private set; }

    private LocalizationManager lm = LocalizationManager.instance;
    /// <summary>
    /// Current step of the launch sequence; its enum order is relied on by &gt;= comparisons.
    /// </summary>
    public RocketBayArea.State state;

    public GameObject rocket;

    # region CHAMADAS

    private const string SCOUT = "rckt_sct";
    private const string COLONIZE = "rckt_clnz";
    private const string UPGRADE = "rckt_pdg";
    private const string DESIGN = "rckt_dsgn";
    private const string BUILD = "rckt_bld";
    private const string STOCK = "rckt_stck";
    private const string LIFT_OFF = "rckt_lftff";
    #endregion



    /// <summary>
    /// Optional listener told the summed unlock progress and the show flag.
    /// </summary>
    public System.Action<float, bool> AtualizaFillable;

    #region MÉTODOS OVERRIDE
    public override void Highlight()
    {
    }

    public override void UnHighlight()
    {
    }

    public void AtualizaAccessible(bool show = true)
    {
        // Each level counts 1/48, so the bay unlocks when the six levels sum to 48 or more; for
        // example, all six at level 8 give 48/48 = 1.
        float max = 48;
        float value = 0;
        value += ForestArea.instance.level / max;
        value += FarmArea.instance.level / max;
        value += ResidentialArea.instance.level / max;
        value += HospitalArea.instance.level / max;
        value += MallArea.instance.level / max;
        value += LibraryArea.instance.level / max;

        accessible = value >= 1;
        UpdateVisibilidade(accessible);
        // Progress is reported even when above 1 or when the bay stays locked.
        if (AtualizaFillable != null) AtualizaFillable(value, show);
    }

    private void Awake()
    {
        // Keeps the first instance; a later copy destroys its own game object, and the object
        // persists across scene loads.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        areaName = Area.Name.Rocket;

        DontDestroyOnLoad(gameObject);
    }
    public override void Scout(int cost)
    {
        // Scout uses a fixed delay of 6 and clears scouting through the panel callback or Execute.
        scouting = true;

        Event ev = new Event("rocket.facility_immense_laboratories_computers", cost);
        ev.options.Add(new Option("rocket.this_should_be_interesting", 2, 0, 0, 0, 0, 1, SCOUT, areaName));
        ev.areaName = areaName;
        ev.SetDelay(6);
        ResourcesManager.instance.SelectPartyPanel(ev, panel, () => { scouting = false; });
    }

    public override void Explore(int cost)
    {
        Event ev = null;


        // Random.value in [0, 1]: parts 30%, schematics 30%, computers 20%, algorithms 15%,
        // working prototype 5%.
        float rand = UnityEngine.Random.value;
        if (rand < 0.3f)
        {
            ev = new Event("rocket.large_building_rocket_parts");
            ev.options.Add(new Option("very_good", 0, 0, 3, 0, 0, 0, null));
        }
        else if (rand < 0.6f)
        {
            ev = new Event("rocket.labs_schematics");
            ev.options.Add(new Option("rocket.learn_as_much_as_you_can", 3, 0, 0, 0, 1, 0, null, Area.Name.Rocket));
            // The extra option appears only with 60 or more science when the event is built.
            if (ResourcesManager.instance.science >= 60) ev.options.Add(new Option("rocket.calculations_test_small_scale", 4, 0, -1, 0, 1, 1, null, Area.Name.Rocket));
        }
        else if (rand < 0.8f)
        {
            ev = new Event("rocket.computers_work_inside_facility");
            ev.options.Add(new Option("rocket.games_installed", 0, 0, 0, 0, 1, 2, null, Area.Name.Rocket));
            ev.options.Add(new Option("rocket.search_research_notes", 3, 0, 0, 0, 1, 0, null, Area.Name.Rocket));
        }
        else if (rand < 0.95)
        {
            ev = new Event("rocket.several_printed_algorithms");
            ev.options.Add(new Option("rocket.must_be_old_use_paper", 0, 0, 1, 0, 0, 0, null, Area.Name.Rocket));
            ev.options.Add(new Option("rocket.understand_what_does", 2, 0, 0, 0, 0, 0, null, Area.Name.Rocket));
        }
        else
        {
            ev = new Event("rocket.found_working_prototype");
            // Likewise gated, here on 50 science.
            if (ResourcesManager.instance.science >= 50) ev.options.Add(new Option("rocket.awesome_lets_use", 4, 0, 4, 0, 1, 1, null, Area.Name.Rocket));
            ev.options.Add(new Option("rocket.very_good_plenty_working_pieces", 0, 0, 3, 0, 1, 1, null, Area.Name.Rocket));
            ev.options.Add(new Option("rocket.awesome_open_learn_how", 3, 0, 0, 0, 1, 1, null, Area.Name.Rocket));
        }

        ev.areaName = areaName;
        // The party need is set to 2 with neededMinimo, rather than taken from cost.
        ev.needed = 2;
        ev.neededMinimo = true;
        ev.SetDelay(colonized ? Event.EXPLORE_TIME_COLONIZED : Event.EXPLORE_TIME_UNCOLONIZED);
        ResourcesManager.instance.SelectPartyPanel(ev, panel);
    }

    public override void Colonize(int cost)
    {
        Event ev;
        // Three texts with 30%, 30% and 40% odds; every option carries COLONIZE.
        float rand = UnityEngine.Random.value;
        if (rand < 0.3)
        {
            ev = new Event("rocket.computer_room_cozy");
            ev.options.Add(new Option("rocket.stay_there_good_learn", 1, 0, 0, 0, 0, 0, COLONIZE, areaName));
            ev.options.Add(new Option("rocket.find_somewhere_open", 0, 0, 1, 0, 0, 0, COLONIZE, areaName));
        }
        else if (rand < 0.6)
        {
            ev = new Event("rocket.enormous_building_house_all");
            ev.options.Add(new Option("rocket.find_somewhere_else_need_this_for_other_things", 0, 0, 0, 0, 1, -1, COLONIZE, areaName));
            ev.options.Add(new Option("rocket.the_bigger_the_better", 0, 0, 0, 0, 1, 1, COLONIZE, areaName));
        }
        else
        {
            ev = new Event("rocket.inside_rocket_center_rooms_labs");
            ev.options.Add(new Option("rocket.occupy_these", 1, 0, 0, 0, 1, 1, COLONIZE, areaName));
            ev.options.Add(new Option("rocket.arent_they_small", 1, 0, 0, 0, 1, 0, COLONIZE, areaName));
        }
        ev.areaName = areaName;
        ev.needed = cost;
        ev.neededMinimo = true;
        // The callbacks set and clear colonizing; colonized is set only when COLONIZE reaches
        // Execute.
        ResourcesManager.instance.SelectPartyPanel(ev, panel, () => { colonizing = true; }, () => { colonizing = false; });
    }
    public override void Upgrade(int cost)
    {
        Event ev = new Event("rocket.did_upgrade", cost) { parametros = new string[1] { (level + 1).ToString() }, neededMinimo = true };

        ev.SetDelay(delayUpgrade);
        ev.options.Add(new Option("ok", 0, 0, 0, 0, 0, 0, UPGRADE, areaName));
        ev.areaName = areaName;
        // The first callback flags the upgrade and deducts the area's food, scrap and science
        // costs; the second clears the flag.
        ResourcesManager.instance.SelectPartyPanel(ev, panel,
            () => { upgrading = true; ResourcesManager.instance.food -= custoFood; ResourcesManager.instance.scrap -= custoScrap; ResourcesManager.instance.science -= custoScience; },
            () => { upgrading = false; });
    }
    public override void Unique(int cost)
    {
        Event ev = null;
        // State to enter if the party is sent, captured now and applied in the callback.
        var after = state;
        Debug.Log(" UNIIQUEEEEEEE STATUS = " + after);
        // primeira vez, desenha o projeto
        if (state == State.Nothing)
        {
            // From Nothing a design event with delay 10 is built, and the state moves to Designing
            // in the panel's first callback.
            ev = new Event("rocket.finished_plans_rocket", cost) { neededMinimo = true };
            ev.options.Add(new Option("rocket.looks_good", 0, 0, 0, 0, 0, 1, DESIGN, Area.Name.Rocket));
            ev.SetDelay(10);
            after = State.Designing;
        }
        // após o design, constrói
        else if (state == State.Designed)
        {
            ev = new Event("rocket.finished_building_rocket", cost) { neededMinimo = true };
            ev.options.Add(new Option("rocket.next_step_stockup", 0, 0, 0, 0, 0, 1, BUILD, Area.Name.Rocket));
            ev.SetDelay(20);
            after = State.Building;
        }
        // após a construção, abastece
        else if (state == State.Built)
        {
            ev = new Event("rocket.spaceship_full_ready_depart", cost) { neededMinimo = true };
            ev.options.Add(new Option("rocket.this_is_going_to_be_great", 0, 0, 0, 0, 0, 1, STOCK, Area.Name.Rocket));
            ev.SetDelay(10);
            after = State.Stocking;
        }
        // após o abastecimento, decola
        else if (state == State.Stocked)
        {
            ev = new Event("rocket.everyone_on_board_ready_launching", cost) { neededMinimo = true };
            ev.options.Add(new Option("rocket.lets_do_this", 0, 0, 0, 0, 0, 1, LIFT_OFF, Area.Name.Rocket));
            ev.SetDelay(2);
            after = State.LiftingOff;
        }
        // durante uma etapa em andamento, espera
        else
        {
            // An in-progress state (Designing, Building, Stocking, LiftingOff) or Won builds no
            // event.
            return;
        }
        ev.areaName = areaName;
        ev.needed = cost;
        // CobreCustos runs before state changes, so costs are read for the step being started; for
        // example, from Nothing with reset 0 it charges 40 science and nothing else.
        ResourcesManager.instance.SelectPartyPanel(ev, panel,
            () => { CobreCustos(); state = after; }, // primeiro modifica o estado
            null);
    }
    /// <summary>
    /// Subtracts the per-resource costs for the current state; IsUniqueAvailable is where
    /// availability of those amounts is tested.
    /// </summary>
    private void CobreCustos()
    {
        ResourcesManager.instance.food -= GetCustoUnique(ResourcesManager.Tipo.Food);
        ResourcesManager.instance.scrap -= GetCustoUnique(ResourcesManager.Tipo.Scrap);
        ResourcesManager.instance.science -= GetCustoUnique(ResourcesManager.Tipo.Science);
    }
    /// <summary>
    /// Names the next step: while a step runs or waits, the label already shows the step after it,
    /// and from LiftingOff on it shows the countdown.
    /// </summary>
    public override string GetUniqueName()
    {
        if (state == State.Nothing)
            return "rocket.design_rocket";

        if (state == State.Designing || state == State.Designed)
            return "rocket.build_rocket";

        if (state == State.Building || state == State.Built)
            return "rocket.stock_rocket";

        if (state == State.Stocking || state == State.Stocked)
            return "rocket.lift_off";

        if (state >= State.LiftingOff)
            return "rocket.count_down";

        return string.Empty;
    }
    private void AtualizaColonia()
    {
        colonizing = false;
        colonized = true;
    }
    public override bool IsUniqueAvailable()
    {
        // Nothing can start while a step is running.
        if (state == State.Designing || state == State.Building || state == State.Stocking || state == State.LiftingOff)
            return false;
        bool hasResource = ResourcesManager.instance.food >= GetCustoUnique(ResourcesManager.Tipo.Food) &&
            ResourcesManager.instance.scrap >= GetCustoUnique(ResourcesManager.Tipo.Scrap) &&
            ResourcesManager.instance.science >= GetCustoUnique(ResourcesManager.Tipo.Science);

        // At Stocked a single idle character suffices; other states need at least GetCustoUnique()
        // idle characters.
        if (state == State.Stocked)
        {
            return hasResource && ResourcesManager.instance.GetTotalIdle() > 0;
        }
        else
            return ResourcesManager.instance.GetTotalIdle() >= GetCustoUnique() && hasResource;
    }
    /// <summary>
    /// Party size needed per step, growing with the reset count r: design 10 + 2r, build and stock
    /// 30 + 3r, and launch all idle characters clamped between 20 and 50 + 10r; with r = 1 and 15
    /// idle the launch needs 20, and with 70 idle it needs 60.
    /// </summary>
    public override int GetCustoUnique()
    {
        if (state == State.Nothing) // projetar
            return 10 + 2 * ResourcesManager.instance.reset;
        if (state == State.Designing || state == State.Designed) // construir
            return 30 + 3 * ResourcesManager.instance.reset;
        if (state == State.Building || state == State.Built) // abastecer
            return 30 + 3 * ResourcesManager.instance.reset;
        if (state >= State.Stocking) // decolar
            return Mathf.Clamp(ResourcesManager.instance.GetTotalIdle(), 20, 50 + 10 * ResourcesManager.instance.reset);
        return 0;
    }
    /// <summary>
    /// Amounts loaded when stocking, also charged as the stocking cost: with reset 2 that is 140
    /// food, 0 science and 120 scrap.
    /// </summary>
    public static int GetArmazenamentoFoguete(ResourcesManager.Tipo tipo, int reset)
    {
        if (tipo == ResourcesManager.Tipo.Food)
            return 100 + reset * 20;
        if (tipo == ResourcesManager.Tipo.Science)
            return 0;
        if (tipo == ResourcesManager.Tipo.Scrap)
            return 100 + reset * 10;
        return 0;
    }
    /// <summary>
    /// Per-resource cost of the step tied to the current state; for example, with reset 1 the build
    /// step costs 0 food, 70 science and 210 scrap.
    /// </summary>
    public override int GetCustoUnique(ResourcesManager.Tipo tipo)
    {
        if (tipo == ResourcesManager.Tipo.Food)
        {
            if (state == State.Nothing) return 0; // projetar
            if (state == State.Designing || state == State.Designed) return 0; // construir
            if (state == State.Building || state == State.Built) return GetArmazenamentoFoguete(tipo, ResourcesManager.instance.reset); // abastecer
            if (state == State.Stocking || state == State.Stocked) return 10; // decolar
        }
        if (tipo == ResourcesManager.Tipo.Science)
        {
            if (state == State.Nothing) return 40 + ResourcesManager.instance.reset * 10; // projetar
            if (state == State.Designing || state == State.Designed) return 60 + ResourcesManager.instance.reset * 10; // construir
            if (state == State.Building || state == State.Built) return GetArmazenamentoFoguete(tipo, ResourcesManager.instance.reset); // abastecer
            if (state == State.Stocking || state == State.Stocked) return 20 + ResourcesManager.instance.reset * 2; // decolar
        }
        if (tipo == ResourcesManager.Tipo.Scrap)
        {
            if (state == State.Nothing) return 0; // projetar
            if (state == State.Designing || state == State.Designed) return 200 + ResourcesManager.instance.reset * 10; // construir
            if (state == State.Building || state == State.Built) return GetArmazenamentoFoguete(tipo, ResourcesManager.instance.reset); // abastecer
            if (state == State.Stocking || state == State.Stocked) return 10 + ResourcesManager.instance.reset * 2; // decolar
        }
        return 0;
    }

    /// <summary>
    /// In-progress and finished values alternate per step; the order is compared with &gt;=
    /// elsewhere, so new values must keep it.
    /// </summary>
    public enum State
    {
        Nothing,
        Designing,
        Designed,
        Building,
        Built,
        Stocking,
        Stocked,
        LiftingOff,
        Won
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
            case COLONIZE:
                AtualizaColonia();
                break;
            case UPGRADE:
                level++;
                upgrading = false;
                break;
            // Each step key moves the in-progress state to its finished one.
            case DESIGN:
                state = State.Designed;
                break;
            case BUILD:
                state = State.Built;
                break;
            case STOCK:
                state = State.Stocked;
                break;
            case LIFT_OFF:
                state = State.Won;
                // If GameManager returns an event, its party is kept as the departing party and
                // the game is saved before the victory scene loads.
                Event res = GameManager.instance.GetEvent();
                if (res != null)
                {
                    ResourcesManager.instance.carryParty = res.party;
                    SaveLoad.Save();
                }
                GameManager.instance.SetState(GameManager.MAP_STATE);
                UnityEngine.SceneManagement.SceneManager.LoadScene("Victory");
                break;
        }
        // Runs after every call so the model matches the new state.
        UpdateRocket();
    }

    public void UpdateRocket()
    {
        // Visible only for Built, Stocked and LiftingOff, and hidden for Won and all earlier
        // states.
        rocket.SetActive(state == State.Built || state == State.Stocked || state == State.LiftingOff);
    }
    public override void Restart()
    {
        RestartArea();
        // Sends the launch sequence back to its start and hides the model.
        state = State.Nothing;
        UpdateRocket();
    }

    /// <summary>
    /// Rebuilds the launch event after victory, or returns null before it.
    /// </summary>
    public Event GetGanhou()
    {
        if (state != State.Won) return null;

        // With state Won, GetCustoUnique() gives the launch party size clamped from the idle
        // count.
        Event ev = new Event("rocket.everyone_on_board_ready_launching", GetCustoUnique()) { neededMinimo = true };
        ev.options.Add(new Option("rocket.lets_do_this", 0, 0, 0, 0, 0, 1, LIFT_OFF, Area.Name.Rocket));
        List<Character> party = new List<Character>();
        // Prefers the saved departing party; otherwise it takes non-busy characters in list order
        // until the launch party size is reached.
        if (ResourcesManager.instance.carryParty != null && ResourcesManager.instance.carryParty.Count > 0)
        {
            party.AddRange(ResourcesManager.instance.carryParty);
        }
        else
        {
            for (int i = 0; i < ResourcesManager.instance.people.Count && party.Count < GetCustoUnique(); i++)
            {
                Character p = ResourcesManager.instance.people[i];
                if (!p.busy) party.Add(p);
            }
        }
        ev.party = party;
        return ev;
    }
    #endregion

}
