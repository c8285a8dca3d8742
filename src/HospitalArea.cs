/*
 * Runs the hospital area's actions as timed events. Scout, Explore, Colonize, Upgrade and the
 * cleaning action (Unique) each build an Event with options and hand it to
 * ResourcesManager.SelectPartyPanel. Options that carry one of the private call strings are
 * applied back through Execute, which switches on that string to change this area's state. The
 * limpeza counter links these actions: most exploration outcomes lower it through Sujar, the
 * cleaning outcome raises it by 3, and both the exploration delay and the cleaning delay read it.
 * Awake keeps one instance in the static property, which the library and mall use to change this
 * area's visibility.
 */
using System;
using UnityEngine;

public class HospitalArea : Area
{   
    /// <summary>
    /// Cleanliness counter. Sujar never takes it below 0, each LIMPEZA outcome adds 3, and Restart
    /// sets it back to 0. Every 5 points cut exploration by one turn, and from 5 upward the
    /// cleaning action takes 5 turns instead of 8.
    /// </summary>
    public int limpeza;

    /// <summary>
    /// Call strings attached to options and matched in Execute; each value must stay distinct
    /// within this class, or Execute will run the wrong case.
    /// </summary>
    private const string SCOUT = "hspt_sct";
    private const string SUJAR = "hspt_sjr";
    private const string COLONIZE = "hspt_clnz";
    private const string UPGRADE = "hspt_pgrd";
    private const string LIMPEZA = "hspt_lmpz";

    //LOCALIZACAO
    LocalizationManager lm = LocalizationManager.instance;
    //
    public static HospitalArea instance { get; private set; }

    public override void Highlight(){}
    public override void UnHighlight(){}

    void Awake()
    {
        // The first instance becomes the shared one, and any later copy has its GameObject
        // destroyed. DontDestroyOnLoad keeps the area alive across scene loads.
        if(instance == null){
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
        }
        areaName = Name.Hospital;

        DontDestroyOnLoad(gameObject);
    }

    //FUNCOES --------------------------------
    public override void Scout(int cost){
        scouting = true;

        Event evento = new Event("hospital.scouted_looks_safe", cost);
        evento.options.Add(new Option("good_job", 0,0,0,0,1,1,SCOUT, areaName));
        evento.SetDelay(Event.SCOUT_TIME);
        evento.areaName = areaName;
        // The callback clears scouting when the party selection is cancelled; on success
        // Execute(SCOUT) clears it instead.
        ResourcesManager.instance.SelectPartyPanel(evento, panel, new Action(()=>{
            scouting = false;
        }));
    }

    public override void Explore(int cost){
        Event evento = null;

        // With r in 0..99 the outcomes are: lab 30%, parking lot 20%, cafeteria 20%, machines 25%,
        // played around 5%. Only the lab outcome has no call string, so every other choice lowers
        // limpeza through Sujar.
        int r = UnityEngine.Random.Range(0,100);
        if(r < 30)
        {
            evento = new Event("hospital.learned_from_lab");

            evento.options.Add(new Option("good_job", 2,0,0,0,0,0, null, areaName));
        }else if(r < 50)
        {
            evento = new Event("hospital.hospital_parking_lot_scraps");

            evento.options.Add(new Option("hospital.add_storage", 0,0,2,0,0,0, SUJAR, areaName));
            evento.options.Add(new Option("hospital.learn_from_cars", 1,0,1,0,0,0, SUJAR, areaName));
        }else if(r < 70)
        {
            evento = new Event("hospital.cafeteria_snacks");

            evento.options.Add(new Option("hospital.take_them", 0,0,0,1,0,0, SUJAR, areaName));
            evento.options.Add(new Option("hospital.keep_that", 0,0,0,0,0,2, SUJAR, areaName));
        }else if(r < 95)
        {
            evento = new Event("hospital.several_machines_inside");

            evento.options.Add(new Option("hospital.dismantle_learn", 3,0,0,0,0,0, SUJAR, areaName));
            evento.options.Add(new Option("hospital.dismantle_pieces", 0,0,2,0,0,0, SUJAR, areaName));
        }else
        {
            evento = new Event("hospital.played_around");

            evento.options.Add(new Option("hospital.what_had_task", 0,0,0,0,0,-2, SUJAR, areaName));
            evento.options.Add(new Option("hospital.ok_fun_never_hurts", 0,0,0,0,1,2, SUJAR, areaName));
        }
        
        evento.areaName = areaName;
        evento.needed = cost;
        // limpeza/5 is integer division. Example: colonized with limpeza 12 gives 7-2 = 5 turns;
        // the delay never drops below 3, which limpeza 20 reaches when colonized and 35 when not.
        evento.SetDelay(Mathf.Max((colonized ? Event.EXPLORE_TIME_COLONIZED : Event.EXPLORE_TIME_UNCOLONIZED)-limpeza/5, 3));
        ResourcesManager.instance.SelectPartyPanel(evento, panel);
    }

    private void Sujar(){
        // Decrements only while positive, so limpeza stays at 0 or above.
        if(limpeza > 0)limpeza -= 1;
    }

    public override void Colonize(int cost){
        Event evento;

        // Definir os eventos da área colonizada
        int r = UnityEngine.Random.Range(0,10);
        if(r < 5)
        {
            evento = new Event("hospital.occupied_labs_inside_learn_alot");

            evento.options.Add(new Option("hospital.sounds_good", 3,0,0,0,0,1, COLONIZE, areaName));
            evento.options.Add(new Option("hospital.sounds_dangerous", 3,0,0,0,0,-1, COLONIZE, areaName));
        }else if(r < 8)
        {
            evento = new Event("hospital.occupied_cafeteria_food_pantry");

            evento.options.Add(new Option("hospital.sounds_good", 0,1,0,1,1,1, COLONIZE, areaName));
            evento.options.Add(new Option("hospital.cafeteria_of_all_places", 0,1,0,1,0,-1, COLONIZE, areaName));
        }else
        {
            evento = new Event("hospital.occupied_pacients_wing_confortable");

            evento.options.Add(new Option("hospital.sounds_good", 0,0,0,0,1,2, COLONIZE, areaName));
            evento.options.Add(new Option("hospital.where_beds_lazy", 0,0,0,0,0,-1, COLONIZE, areaName));
        }
        
        evento.areaName = areaName;
        evento.SetDelay(Event.COLONIZE_TIME);
        evento.needed = cost;
        evento.neededMinimo = true;
        // Two callbacks are passed: the first sets colonizing and the second clears it. A
        // completed COLONIZE also clears it, through AtualizaColonia.
        ResourcesManager.instance.SelectPartyPanel(evento, panel, ()=>{
            colonizing = true;
        },()=>{
            colonizing = false;
        });
    }
    public override void Upgrade(int cost){
        Event evento = new Event("hospital.did_upgrade", cost);
        // Passes the level being reached as a parameter; for example, level 2 sends "3". The level
        // field itself grows only when Execute receives UPGRADE.
        evento.parametros = new string[]{(level+1).ToString()};
        evento.neededMinimo = true;
        evento.SetDelay(delayUpgrade);
        evento.options.Add(new Option("ok", 0,0,0,0,0,0,UPGRADE, areaName));
        evento.areaName = areaName;
        // The first callback charges custoFood, custoScrap and custoScience at once; the second
        // only clears upgrading.
        ResourcesManager.instance.SelectPartyPanel(evento, panel, ()=>{
            upgrading = true;
            ResourcesManager.instance.food -= custoFood;
            ResourcesManager.instance.scrap -= custoScrap;
            ResourcesManager.instance.science -= custoScience;
        }, ()=>{
            upgrading = false;
        });
    }

    /// <summary>
    /// Marks the colony as done and reveals the library, mall, farm and residential areas through
    /// their singletons, so those instances must already exist.
    /// </summary>
    private void AtualizaColonia(){
        colonized = true;
        colonizing = false;
        LibraryArea.instance.UpdateVisibilidade(true);
        MallArea.instance.UpdateVisibilidade(true);
        FarmArea.instance.UpdateVisibilidade(true);
        ResidentialArea.instance.UpdateVisibilidade(true);
    }

    public override void Unique(int cost){
        Event evento;
        evento = new Event("hospital.cleaned_organized_faster_exploring", cost);
        evento.options.Add(new Option("very_good", 0,0,0,0,1,1,LIMPEZA, areaName));
        evento.options.Add(new Option("hospital.brought_anything", 0,0,1,0,0,0,LIMPEZA, areaName));

        // Example: limpeza 4 takes 8 turns, while limpeza 5 takes 5.
        evento.SetDelay(limpeza < 5? 8 : 5);
        evento.areaName = areaName;
        ResourcesManager.instance.SelectPartyPanel(evento, panel);
    }

    public override string GetUniqueName()
    {
        return "hospital.clean_organize";
    }
    public override bool IsUniqueAvailable()
    {
        // só pode chamar a funçao unica caso tenha sido colonizado
        return colonized;
    }

    /// <summary>
    /// Fixed cost of 2 for the cleaning action; the per-type overload below returns 0.
    /// </summary>
    public override int GetCustoUnique(){return 2;}
    //FUNCOES FIM



    public override void Cancel(){
        CancelArea();
    }

    public override void Execute(string call){
        switch(call){
            case SCOUT:
                scouted = true;
                scouting = false;
                break;
            case SUJAR:
                Sujar();
                break;
            case COLONIZE:
                AtualizaColonia();
                break;
            case UPGRADE:
                level += 1;
                upgrading = false;
                break;
            case LIMPEZA:
                // Each completed cleaning adds 3 with no upper bound here, though the exploration
                // delay stops falling once it reaches 3 turns.
                limpeza += 3;
                break;
        }
    }
    
    public override void Restart(){
        // Resets the shared area state first, then this area's own counter.
        RestartArea();
        limpeza = 0;
    }

    public override int GetCustoUnique(ResourcesManager.Tipo tipo)
    {
        return 0;
    }
}
