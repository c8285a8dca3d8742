/*
 * Runs the library's actions as timed events. Each action builds an Event with options and hands
 * it to ResourcesManager.SelectPartyPanel, and options that carry one of the private call strings
 * are applied back through Execute. Scout, Colonize and Upgrade outcomes reach Execute, but most
 * exploration outcomes and every study outcome carry no call string. The only state specific to
 * this area is probDormir, which sets how often exploration ends in the sleeping outcome; each
 * DORMIR outcome raises it a step. Completing colonization reveals the hospital and the mall.
 */
using System;
using UnityEngine;

public class LibraryArea : Area
{
    /// <summary>
    /// Delay in turns for the study action in Unique.
    /// </summary>
    private const int TEMPO_LEITURA = 7;
    /// <summary>
    /// Bounds for probDormir in Execute: from the starting value of 85, each sleeping outcome
    /// moves it up towards 95.
    /// </summary>
    private const int minDormir = 85;
    private const int maxDormir = 95;
    private const string SCOUT = "lbr_sct";
    private const string DORMIR = "lbr_xpslp";
    private const string COLONIZE = "lbr_clnz";
    private const string UPGRADE = "lbr_pgrd";

    //LOCALIZACAO
    LocalizationManager lm = LocalizationManager.instance;
    //

    public int probDormir = 85;

    public static LibraryArea instance { get; private set; }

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
        areaName = Name.Library;

        DontDestroyOnLoad(gameObject);
    }

    //FUNCOES --------------------------------
    public override void Scout(int cost){
        scouting = true;

        // Both scout options carry SCOUT, so either choice marks the area as scouted.
        Event evento = new Event("library.several_books_inside_fiction_technical", cost);
        evento.options.Add(new Option("library.so_much_fun_in_here", 0,0,0,0,0,2,SCOUT, areaName));
        evento.options.Add(new Option("library.learn_so_much_here", 2,0,0,0,0,0,SCOUT, areaName));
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

        // With probDormir at 85 and r in 0..99, the outcomes are: math and physics 30%, fiction
        // 20%, chemistry and biology 20%, entertaining 15%, sleeping 15%. At the cap of 95, the
        // last two become 25% and 5%. Only the sleeping options carry a call string.
        int r = UnityEngine.Random.Range(0,100);
        if(r < 30)
        {
            evento = new Event("library.studied_books_math_physics");

            evento.options.Add(new Option("library.both_important", 3,0,0,0,0,1, null, areaName));
        }else if(r < 50)
        {
            evento = new Event("library.childish_fiction");

            evento.options.Add(new Option("library.expecting_cult_literature", 0,0,0,0,0,-1, null, areaName));
            evento.options.Add(new Option("library.read_to_kids", 0,0,0,0,0,2, null, areaName));
            evento.options.Add(new Option("library.use_as_chairs", 0,0,1,0,0,1, null, areaName));
        }else if(r < 70)
        {
            evento = new Event("library.studied_books_chemistry_biology");
            
            evento.options.Add(new Option("library.both_interesting", 3,0,0,0,0,1, null, areaName));
        }else if(r < probDormir)
        {
            evento = new Event("library.books_entertaining");

            evento.options.Add(new Option("library.fiction_ones", 0,0,0,0,0,2, null, areaName));
            evento.options.Add(new Option("library.science_ones", 2,0,0,0,0,0, null, areaName));
        }else
        {
            evento = new Event("library.ended_up_sleeping_problem");

            evento.options.Add(new Option("library.it_happens_no_problem", 0,0,0,0,1,2, DORMIR, areaName));
            evento.options.Add(new Option("library.shouldnt_happen_actually", 0,0,0,0,1,2, DORMIR, areaName));
        }
        
        evento.areaName = areaName;
        evento.needed = cost;
        // The delay depends only on whether the area is colonized; the library has no counter like
        // the hospital's limpeza.
        evento.SetDelay(colonized ? Event.EXPLORE_TIME_COLONIZED : Event.EXPLORE_TIME_UNCOLONIZED);
        ResourcesManager.instance.SelectPartyPanel(evento, panel);
    }

    public override void Colonize(int cost){
        Event evento;

        // Definir os eventos da área colonizada
        int r = UnityEngine.Random.Range(0,10);
        if(r < 4)
        {
            evento = new Event("library.main_hall_cozy");

            evento.options.Add(new Option("library.dont_start_fires", 1,0,0,0,1,0,COLONIZE, areaName));
            evento.options.Add(new Option("library.cozy_is_good", 1,0,0,0,0,1, COLONIZE, areaName));
        }else if(r < 7)
        {
            evento = new Event("library.camp_fiction");

            evento.options.Add(new Option("library.good_for_sleep_reading", 0,0,0,0,1,2,COLONIZE, areaName));
            evento.options.Add(new Option("library.maybe_technical", 1,0,0,0,1,1, COLONIZE, areaName));
        }else
        {
            evento = new Event("library.camp_technical");

            evento.options.Add(new Option("library.good_serious_learning", 2,0,0,0,1,1,COLONIZE, areaName));
            evento.options.Add(new Option("library.maybe_fiction", 0,0,0,0,1,2, COLONIZE, areaName));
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
        Event evento = new Event("library.did_upgrade", cost);
        // Passes the level being reached as a parameter; the level field itself grows only when
        // Execute receives UPGRADE.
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
    /// Marks colonization as done and reveals the hospital and the mall through their singletons,
    /// so both instances must already exist.
    /// </summary>
    private void AtualizaColonia(){
        colonized = true;
        colonizing = false;
        HospitalArea.instance.UpdateVisibilidade(true);
        MallArea.instance.UpdateVisibilidade(true);
    }

    public override void Unique(int cost){
        Event evento;
        // r in 0..3 picks one of four topics with equal chance. All four share the same option
        // values and none has a call string, so Execute plays no part.
        int r = UnityEngine.Random.Range(0,4);
        if(r < 1){
            evento = new Event("library.learned_physics");
            evento.options.Add(new Option("very_good", 3,0,0,0,0,2, null, areaName));
        }else if(r < 2){
            evento = new Event("library.learned_mathematics");
            evento.options.Add(new Option("very_good", 3,0,0,0,0,2, null, areaName));
        }else if(r < 3){
            evento = new Event("library.learned_chemistry");
            evento.options.Add(new Option("very_good", 3,0,0,0,0,2, null, areaName));
        }else{
            evento = new Event("library.learned_biology");
            evento.options.Add(new Option("very_good", 3,0,0,0,0,2, null, areaName));
        }

        evento.areaName = areaName;
        evento.needed = cost;
        // Fixed 7-turn delay that does not depend on colonization or level.
        evento.SetDelay(TEMPO_LEITURA);
        ResourcesManager.instance.SelectPartyPanel(evento, panel);
    }

    public override string GetUniqueName()
    {
        return "library.study";
    }
    public override bool IsUniqueAvailable()
    {
        // só pode chamar a funçao unica caso tenha sido colonizado
        return colonized;
    }

    /// <summary>
    /// Fixed cost of 1 for studying; the per-type overload below returns 0.
    /// </summary>
    public override int GetCustoUnique(){return 1;}



    public override void Cancel(){
        CancelArea();
    }

    /// <summary>
    /// Call strings that match no case pass through the switch with no effect.
    /// </summary>
    public override void Execute(string call){
        switch(call){
            case SCOUT:
                scouted = true;
                scouting = false;
                break;
            case DORMIR:
                // Each sleeping outcome raises probDormir by one, clamped to the range 85 to 95,
                // so the next exploration is less likely to end asleep.
                probDormir = Mathf.Clamp(probDormir+1, minDormir, maxDormir);
                break;
            case COLONIZE:
                AtualizaColonia();
                break;
            case UPGRADE:
                level += 1;
                upgrading = false;
                break;
        }
    }
    
    public override void Restart(){
        // Delegates wholly to the shared area reset.
        RestartArea();
    }

    public override int GetCustoUnique(ResourcesManager.Tipo tipo)
    {
        return 0;
    }
}
