/*
 * Runs the mall's actions as timed events and adds a small shop. Each action builds an Event with
 * options and hands it to ResourcesManager.SelectPartyPanel, and options that carry a call string
 * are applied through Execute. The shop offer (Unique) prices each trade in GetRates as a
 * "gain:cost" pair and appends it in parentheses to the option's call string, for example
 * "mll_shpfd(10:20)". Execute splits that string back into the call and its pair, then either
 * spends the cost in bananens and adds the gain, or queues a not-enough-bananas event when funds
 * fall short. Colonizing reveals the residential, hospital and library areas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MallArea : Area
{
    /// <summary>
    /// Call strings matched in Execute. Shop calls may carry a "(gain:cost)" suffix, which Execute
    /// strips before the switch.
    /// </summary>
    private const string SCOUT = "mll_sct";
    private const string COLONIZE = "mll_clnz";
    private const string UPGRADE = "mll_pgrd";
    private const string SHOPFOOD = "mll_shpfd";
    private const string SHOPSCRAP = "mll_shpscrp";
    private const string SHOPSCIENCE = "mll_shpscnc";
    private const string SHOPTOYS = "mll_shpty";

    static Dictionary<string, int> az;

    //LOCALIZACAO
    LocalizationManager lm = LocalizationManager.instance;
    //

    public static MallArea instance { get; private set; }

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
        areaName = Name.Mall;

        DontDestroyOnLoad(gameObject);
    }

    //FUNCOES --------------------------------
    public override void Scout(int cost){
        scouting = true;

        // Both scout options carry SCOUT. The callback clears scouting, and Execute(SCOUT) also
        // clears it and sets scouted.
        Event evento = new Event("mall.full_scrap_monkey_shop", cost);
        evento.options.Add(new Option("mall.shops_new", 0,0,0,0,0,0,SCOUT, areaName));
        evento.options.Add(new Option("mall.bring_scrap_available", 0,0,1,0,0,0,SCOUT, areaName));
        evento.areaName = areaName;
        evento.SetDelay(Event.SCOUT_TIME);
        ResourcesManager.instance.SelectPartyPanel(evento, panel, new Action(()=>{
            scouting = false;
        }));
    }

    public override void Explore(int cost){
        Event evento = null;

        // With r from Random.value the outcomes are: creepy statue 15%, useful store 30%, food
        // court 15%, maintenance locker 25%, leather coats 15%. No exploration option has a call
        // string, so these outcomes never reach Execute.
        float r = UnityEngine.Random.value;
        if(r < 0.15)
        {
            evento = new Event("mall.store_creepy_statue");

            evento.options.Add(new Option("mall.mannequins_nothing_scared", 0,0,0,0,1,1, null, areaName));
            evento.options.Add(new Option("mall.can_use_parts_bring_some", 0,0,2,0,0,-1, null, areaName));
            evento.options.Add(new Option("mall.lock_that_store", 0,0,0,0,1,0, null, areaName));
        }else if(r < 0.45)
        {
            evento = new Event("mall.found_lot_useful_stuff_store");

            evento.options.Add(new Option("mall.bring_it", 0,0,3,0,1,0, null, areaName));
            evento.options.Add(new Option("mall.keep_toys_bring_rest", 0,0,2,0,1,2, null, areaName));
        }else if(r < 0.60)
        {
            evento = new Event("mall.food_court_edible_food");
            
            evento.options.Add(new Option("mall.forget_food_bring_scrap", 0,0,2,0,-1,-1, null, areaName));
            evento.options.Add(new Option("mall.eat_food_look_scraps", 0,0,1,1,0,1, null, areaName));
            evento.options.Add(new Option("mall.bring_the_food", 0,0,0,1,1,0, null, areaName));
        }else if(r < 0.85)
        {
            evento = new Event("mall.maintenance_locker_tools");

            evento.options.Add(new Option("mall.need_them", 0,0,2,0,1,1, null, areaName));
        }else
        {
            evento = new Event("mall.found_leather_coats_store");

            evento.options.Add(new Option("mall.weat_them", 0,0,0,0,1,2, null, areaName));
            evento.options.Add(new Option("mall.could_use_leather", 0,0,2,0,1,-1, null, areaName));
        }
        
        evento.areaName = areaName;
        evento.needed = cost;
        evento.SetDelay(colonized ? Event.EXPLORE_TIME_COLONIZED : Event.EXPLORE_TIME_UNCOLONIZED);
        ResourcesManager.instance.SelectPartyPanel(evento, panel);
    }

    public override void Colonize(int cost){
        Event evento;

        // Definir os eventos da área colonizada
        int r = UnityEngine.Random.Range(0,10);
        if(r < 4)
        {
            evento = new Event("mall.established_ourselves_food_court");

            evento.options.Add(new Option("mall.grab_something_eat", 0,0,0,1,0,1, COLONIZE, areaName));
            evento.options.Add(new Option("mall.any_banana_around", 0,1,0,0,0,1, COLONIZE, areaName));
        }else if(r < 7)
        {
            evento = new Event("mall.found_vacant_store");

            evento.options.Add(new Option("mall.set_up_camp_there", 0,0,1,0,0,1,COLONIZE, areaName));
        }else
        {
            evento = new Event("mall.nice_spot_buying_selling");

            evento.options.Add(new Option("nice_job", 0,1,-1,0,1,1, COLONIZE, areaName));
            evento.options.Add(new Option("mall.made_bananas_yet", 0,1,-1,0,1,0, COLONIZE, areaName));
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
        Event evento = new Event("mall.did_upgrade", cost);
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
    /// Marks colonization as done and reveals the residential, hospital and library areas through
    /// their singletons, so those instances must already exist.
    /// </summary>
    private void AtualizaColonia(){
        colonized = true;
        colonizing = false;
        ResidentialArea.instance.UpdateVisibilidade(true);
        HospitalArea.instance.UpdateVisibilidade(true);
        LibraryArea.instance.UpdateVisibilidade(true);
    }

    public override void Unique(int cost){
        Event evento;

        evento = new Event("mall.available_offers", cost);
        evento.neededMinimo = true;

        List<Option> ops = new List<Option>();
        // Each trade gets a fresh rate. The unsplit pair travels in the call string for Execute,
        // while Split(':') supplies the gain and the cost separately as the option's parametros.
        // For example, "20:30" becomes the call "mll_shpfd(20:30)" and the parametros "20" and
        // "30".
        string parametros = GetRates(ResourcesManager.Tipo.Food);
        string[] pars = parametros.Split(':');
        Option opcao = new Option("mall.food_for_bananas", 0,0,0,0,0,0, SHOPFOOD + "(" + parametros + ")",areaName);
        opcao.parametros = pars;
        ops.Add(opcao);

        parametros = GetRates(ResourcesManager.Tipo.Scrap);
        pars = parametros.Split(':');
        opcao = new Option("mall.scraps_for_bananas", 0,0,0,0,0,0, SHOPSCRAP + "(" + parametros + ")", areaName);
        opcao.parametros = pars;
        ops.Add(opcao);

        parametros = GetRates(ResourcesManager.Tipo.Science);
        pars = parametros.Split(':');
        opcao = new Option("mall.text_books_for_bananas", 0,0,0,0,0,0, SHOPSCIENCE + "(" + parametros + ")", areaName);
        opcao.parametros = pars;
        ops.Add(opcao);

        parametros = GetRates(ResourcesManager.Tipo.Happiness);
        pars = parametros.Split(':');
        opcao = new Option("mall.toys_for_bananas", 0,0,0,0,0,0, SHOPTOYS + "(" + parametros + ")", areaName);
        opcao.parametros = pars;
        ops.Add(opcao);

        // Draws two of the four trades without repeats: each pick removes the chosen option, so
        // the second draw uses Range(0,3). The fixed decline option added below always comes
        // third.
        for (int i = 0; i < 2; i++)
        {
            int r = UnityEngine.Random.Range(0,ops.Count);
            evento.options.Add(ops[r]);
            ops.RemoveAt(r);
        }
        // Has no call string and no areaName argument, so declining changes nothing through
        // Execute.
        evento.options.Add(new Option("mall.nothing_thanks", 0,0,0,0,0,0, null));

        // Shopping always takes 2 turns, whatever the level or colonization state.
        evento.SetDelay(2);
        evento.areaName = areaName;
        ResourcesManager.instance.SelectPartyPanel(evento, panel);
    }

    /// <summary>
    /// Returns "gain:cost" for one trade type from a single Random.value roll. Happiness and
    /// Science share tier weights of 50%, 30%, 15% and 5%. Food and Scrap fall to the last branch,
    /// with weights of 60%, 25%, 11% and 4%, where a higher tier gives more per banana: 10 for 20
    /// at the lowest tier against 45 for 50 at the highest.
    /// </summary>
    private string GetRates(ResourcesManager.Tipo tipo)
    {
        string r = string.Empty;
        float valor = UnityEngine.Random.value;
        if(tipo.Equals(ResourcesManager.Tipo.Happiness))
        {
            if(valor < 0.5f)
            {
                r = "1:20";
            }else if(valor < 0.8f)
            {
                r = "2:30";
            }else if(valor < 0.95f)
            {
                r = "3:40";
            }else
            {
                r = "5:50";
            }
        }else if(tipo.Equals(ResourcesManager.Tipo.Science))
        {
            if(valor < 0.5f)
            {
                r = "1:10";
            }else if(valor < 0.8f)
            {
                r = "2:15";
            }else if(valor < 0.95f)
            {
                r = "4:25";
            }else
            {
                r = "5:35";
            }
        }else
        {
            if(valor < 0.6f)
            {
                r = "10:20";
            }else if(valor < 0.85f)
            {
                r = "20:30";
            }else if(valor < 0.96f)
            {
                r = "30:40";
            }else
            {
                r = "45:50";
            }
        }

        return r;
    }

    public override string GetUniqueName()
    {
        return "mall.go_shopping";
    }
    public override bool IsUniqueAvailable()
    {
        // só pode chamar a funçao unica caso tenha sido colonizado
        return colonized;
    }

    /// <summary>
    /// Fixed cost of 1 for shopping; the per-type overload below returns 0.
    /// </summary>
    public override int GetCustoUnique(){return 1;}



    public override void Cancel(){
        CancelArea();
    }

    public override void Execute(string call){
        // Splitting "mll_shpscnc(2:15)" on both parentheses yields "mll_shpscnc", "2:15" and an
        // empty trailing entry. A call without parentheses leaves a single entry and keeps the
        // default pair "1:50".
        string[] f = call.Split(new char[]{'(',')'});
        call = f[0];
        string valores = "1:50";
        if(f.Length > 1){
            valores = f[1];
        }

        switch(call){
            case SCOUT:
                scouted = true;
                scouting = false;
                break;
            case COLONIZE:
                AtualizaColonia();
                break;
            case UPGRADE:
                level += 1;
                upgrading = false;
                break;
            case SHOPFOOD:
                // The first number is the amount gained and the second is the price in bananens.
                // The purchase goes through only when the full price is available; otherwise an
                // urgent event reports the shortfall and nothing is spent.
                int valor = int.Parse(valores.Split(':')[0]);
                int custo = int.Parse(valores.Split(':')[1]);
                if(ResourcesManager.instance.bananens >= custo){
                    ResourcesManager.instance.bananens -= custo;
                    ResourcesManager.instance.food += valor;
                }else{
                    GameManager.instance.AddEventUrgente(GetEventoBananasInsuficientes());
                }
                break;
            case SHOPSCRAP:
                valor = int.Parse(valores.Split(':')[0]);
                custo = int.Parse(valores.Split(':')[1]);
                if(ResourcesManager.instance.bananens >= custo){
                    ResourcesManager.instance.bananens -= custo;
                    ResourcesManager.instance.scrap += valor;
                }else{
                    GameManager.instance.AddEventUrgente(GetEventoBananasInsuficientes());
                }
                break;
            case SHOPSCIENCE:
                valor = int.Parse(valores.Split(':')[0]);
                custo = int.Parse(valores.Split(':')[1]);
                if(ResourcesManager.instance.bananens >= custo){
                    ResourcesManager.instance.bananens -= custo;
                    // Science trades multiply the gain by 5, so "2:15" spends 15 bananens for 10
                    // science.
                    ResourcesManager.instance.science += valor*5;
                }else{
                    GameManager.instance.AddEventUrgente(GetEventoBananasInsuficientes());
                }
                break;
            case SHOPTOYS:
                valor = int.Parse(valores.Split(':')[0]);
                custo = int.Parse(valores.Split(':')[1]);
                if(ResourcesManager.instance.bananens >= custo){
                    ResourcesManager.instance.bananens -= custo;
                    // Toy trades also scale the gain by 5, through ChangeHappiness: "3:40" spends
                    // 40 bananens for 15 happiness.
                    ResourcesManager.instance.ChangeHappiness(Mathf.RoundToInt(valor*5f));
                }else{
                    GameManager.instance.AddEventUrgente(GetEventoBananasInsuficientes());
                }
                break;
        }
    }

    /// <summary>
    /// Builds the shortfall notice with an instant delay and a single option that has no call
    /// string, so acknowledging it triggers nothing in Execute.
    /// </summary>
    private Event GetEventoBananasInsuficientes(){
        Event e = new Event("mall.not_enough_bananas");
        e.areaName = areaName;
        e.options.Add(new Option("mall.oops", 0,0,0,0,0,0,null));
        e.SetDelay(Event.INSTANT_TIME);

        return e;
    }
    
    public override void Restart(){
        RestartArea();
    }

    /// <summary>
    /// The per-type shop cost overload returns 0 for every type.
    /// </summary>
    public override int GetCustoUnique(ResourcesManager.Tipo tipo)
    {
        return 0;
    }
}
