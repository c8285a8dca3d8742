/*
 * Runs the forest area as a single persistent Unity object that grows a banana stock over time and
 * lets the player harvest it. Each GameManager.PassaDia notification adds one banana, up to a cap
 * of 50, and queues a notice when the cap is reached. Scout, explore, upgrade and harvest build
 * Events whose Options carry short call keys. Execute switches on those keys to change playProb,
 * add monkey characters, raise the level or pay bananas into ResourcesManager. Colonize skips the
 * event flow and marks the forest colonized at once, and Restart leaves it scouted and colonized.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Random;

public class ForestArea : Area{
    /// <summary>
    /// Grows by one per PassaDia up to maximoBanana, and either harvest key resets it to 0.
    /// </summary>
    public int currentBanana;
    /// <summary>
    /// True while a harvest party is out, and it keeps IsUniqueAvailable false.
    /// </summary>
    public bool colhendo;
    /// <summary>
    /// Percent chance that exploring gives the play event. Execute keeps it between minPlayProb and
    /// maxPlayProb.
    /// </summary>
    public int playProb = 15;
    private int minPlayProb = 5, maxPlayProb = 25;
    private int maximoBanana = 50;

    private LocalizationManager lm = LocalizationManager.instance;

    // Call keys (short)
    private const string SCOUT = "fr_sct";
    private const string SHOULDNT_PLAY = "fr_xp_ntpl";
    private const string OK_PLAY = "fr_xp_kpl";
    private const string OK_WELCOME = "fr_xp_wlc";
    private const string OK_WELCOME_ONE = "fr_xp_wlcn";
    private const string OK_IF_BANANAS = "fr_xp_fbnn";
    private const string UPGRADE = "fr_pgd";
    private const string COLLECT_BANANA_HARVEST = "fr_bnnhvst_cllt";
    private const string DISTRIBUTE_BANANA_HARVEST = "fr_bnnhvst_dstr";

    public static ForestArea instance {get; private set;}
    public override void Highlight(){}
    public override void UnHighlight(){}
    
    private void Awake(){
        if (instance == null){
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
        }
        areaName = Area.Name.Forest;

        // The static PassaDia event is subscribed here and unsubscribed in OnDestroy. Without the
        // removal, the event would keep calling MaisBanana on a destroyed object.
        GameManager.PassaDia += MaisBanana;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy(){
        GameManager.PassaDia -= MaisBanana;
    }

    public override void Scout(int cost){
        scouting = true;
        Event e = new Event("forest.scouted_forest", cost);
        e.options.Add(new Option("forest.we_will_need_the_food", 0, 0, 0, 1, 0, 1, SCOUT, areaName));
        // Both choices resolve with the same SCOUT key, so either one marks the forest scouted.
        e.options.Add(new Option("forest.keep_it_for_yourselves", 0, 0, 0, 0, 1, 2, SCOUT, areaName));
        e.areaName = areaName;
        ResourcesManager.instance.SelectPartyPanel(e, panel, () => scouting = false);
    }

    public override void Explore(int cost){
        // prob runs from 0 to 1 and the branch bounds are cumulative. With playProb at 15, below
        // 0.15 gives play, 0.15–0.30 fruits, 0.30–0.60 leaves, 0.60–0.75 trade, 0.75–0.85 new
        // monkeys, 0.85–0.97 logs, and the top 3% lost fellows.
        float prob = Random.value;
        Event e = null;        
        
        // Changing playProb only resizes the fruit branch, because the next bound is fixed at
        // 0.30. At the cap of 25, fruit has a 5% chance; at the floor of 5, it has 25%.
        if(prob < playProb / 100f){
            e = new Event("forest.forgot_what_to_do");
            e.options.Add(new Option("forest.shouldnt_play", 0, 0, 0, 0, -1, -1, SHOULDNT_PLAY, areaName));
            e.options.Add(new Option("forest.okay_next_time_bring_food", 0, 0, 0, 0, 1, 1, OK_PLAY, areaName));
        }else if(prob < 0.30f){
            e = new Event("forest.found_some_fruits");
            e.options.Add(new Option("forest.any_banana_trees", 0, 2, 0, 1, 0, 1, null, areaName));
            e.options.Add(new Option("forest.stock_up_food_all_must_have_access", 0, 0, 0, 2, 1, 0, null, areaName));
        }else if(prob < 0.60f){
            e = new Event("forest.brought_leaves_and_fruits");
            e.options.Add(new Option("forest.take_everything_the_storage", 0, 1, 0, 2, 0, 0, null, areaName));
            e.options.Add(new Option("forest.keep_leaves_distribute_fruits", 0, 0, 0, 1, 0, 1, null, areaName));
            e.options.Add(new Option("forest.dont_like_leaves", 0, 0, 0, 0, -1, -1, null, areaName));
        }else if(prob < 0.75f){
            e = new Event("forest.monkeys_offered_scrap_exchange_food");
            e.options.Add(new Option("forest.accept_trade", 0, 0, 1, -1, 0, 0, null, areaName));
            e.options.Add(new Option("forest.need_the_food", 0, 0, 0, 1, 0, 0, null, areaName));
        }else if(prob < 0.85f){
            e = new Event("forest.found_simian_looking_place_live");
            e.options.Add(new Option("forest.welcome", 0, 0, 0, 0, 1, 0, OK_WELCOME, areaName));
            e.options.Add(new Option("forest.not_now", 0, 0, 0, 0, 0, -1, null, areaName));
        }else if(prob < 0.97f){
            e = new Event("forest.no_food_logs");
            e.options.Add(new Option("forest.logs_can_be_useful", 0, 0, 2, 0, 0, 1, null, areaName));
            e.options.Add(new Option("forest.can_eat_bark_good", 0, 0, 1, 1, 0, 1, null, areaName));
            e.options.Add(new Option("forest.what_to_do_with_logs", 0, 0, 0, 0, -1, -1, null, areaName));
        }else{
            e = new Event("forest.lost_fellows_stay_with_us");
            e.options.Add(new Option("forest.of_course_welcome", 1, 0, 0, 0, 0, 1, OK_WELCOME, areaName));
            e.options.Add(new Option("forest.too_much_mouths_to_feed", 0, 0, 0, 0, 0, -1, null, areaName));
            e.options.Add(new Option("forest.only_if_bananas", 0, 1, 0, 0, 0, -1, OK_IF_BANANAS, areaName));
        }

        e.areaName = areaName;
        e.needed = cost;
        e.SetDelay(Event.EXPLORE_TIME_COLONIZED);

        ResourcesManager.instance.SelectPartyPanel(e, panel, null);
    }

    public override void Colonize(int cost){
        // Colonizing needs no party or event: the flags are set directly, and Cancel then runs
        // CancelArea.
        colonizing = true;      
        Debug.Log("Colonized the forest");
        colonized = true;
        Cancel();
    }

    public override void Upgrade(int cost) {
        // parametros passes the next level as text, for example "2" at level 1. level only rises
        // when Execute handles UPGRADE.
        Event e = new Event("forest.did_upgrade", cost); e.parametros = new string[] {(level + 1).ToString()};
        e.neededMinimo = true;
        e.SetDelay(delayUpgrade);
        e.options.Add(new Option("ok", 0, 0, 0, 0, 0, 0, UPGRADE, areaName));
        e.areaName = areaName;

        // The costs leave ResourcesManager's stock inside this callback, together with setting
        // upgrading.
        ResourcesManager.instance.SelectPartyPanel(e, panel, () => {
            upgrading = true;
            ResourcesManager.instance.food -= custoFood;
            ResourcesManager.instance.scrap -= custoScrap;
            ResourcesManager.instance.science -= custoScience;
        }, () => upgrading = false);
    }

    public override void Unique(int cost) {
        Event e = new Event("forest.harvested_banana_trees",cost);
        e.SetDelay(3);

        e.neededMinimo = true;

        e.options.Add(new Option("forest.good_job_bring_all", 0, 0, 0, 0, 1, 0, COLLECT_BANANA_HARVEST, areaName));
        // Distributing is offered only when half the bananas give everyone one. With 30 bananas
        // and 15 people, 15 >= 15, so it is offered and pays out 0 below max level.
        if(currentBanana/2 >= ResourcesManager.instance.peopleCount){
            e.options.Add(new Option("forest.distribute_some_to_people_bring_rest", 0, 0, 0, 0, 1, 2, DISTRIBUTE_BANANA_HARVEST, areaName));
        }

        e.areaName = areaName;
        // colhendo blocks a second harvest until Execute clears it; it is set only once a party is
        // sent, so a cancelled selection has nothing to undo.
        ResourcesManager.instance.SelectPartyPanel(e, panel, () => colhendo = true, null);
    }

    public override string GetUniqueName() {
        return "forest.harvest_banana_trees";
    }

    public override bool IsUniqueAvailable() {
        // 25 is half of maximoBanana, so a harvest can start well before the cap notice fires.
        return colonized && currentBanana >= 25 && !colhendo;
    }

    public override int GetCustoUnique(){
        return 3;
    }

    public override void Cancel() {
        CancelArea();
    }

    private void MaisBanana(){
        // Once the cap is reached, further days change nothing, so the ready notice is queued once
        // per climb to 50. A harvest resets the count and the cycle repeats.
        if(currentBanana < maximoBanana){
            currentBanana++;
            if(currentBanana == maximoBanana){
                var evento = new Event("forest.banana_harvest_ready");
                evento.areaName = areaName;
                evento.options.Add(new Option("thank_you", 0, 0, 0, 0, 0, 0, null, areaName));
                evento.SetDelay(Event.INSTANT_TIME);
                GameManager.instance.AddEvent(evento);
            }
        }
    }

    public override void Execute(string call) {
        switch (call){
            case SCOUT:
                scouted = true;
                scouting = false;
            break;
            case SHOULDNT_PLAY:
                // Each "shouldn't play" reply lowers the chance by 2, but not below 5. For
                // example, 6 becomes 5.
                playProb = Mathf.Max(playProb - 2, minPlayProb);
            break;
            case OK_PLAY:
                // Range(-1, 1) on ints returns -1 or 0, so this never raises playProb; it stays
                // within its bounds.
                playProb = Mathf.Clamp(playProb + Random.Range(-1, 1), minPlayProb, maxPlayProb);
            break;
            case OK_WELCOME:
                // Integer Range excludes the top, so 2 or 3 monkeys arrive, each built from a
                // value of 70 to 79. The notice reports the same count.
                var quantity = Random.Range(2, 4);   
                for (int i = 0; i < quantity; i++){   
                    ResourcesManager.instance.AddCharacter(Character.GetRandomCharacter(Random.Range(70, 80)));
                }
                GameManager.instance.AvisoMacacosNovos(quantity);
            break;
            case OK_WELCOME_ONE:
                ResourcesManager.instance.AddCharacter(Character.GetRandomCharacter(Random.Range(70, 80)));
                GameManager.instance.AvisoMacacosNovos(1);
            break;
            case OK_IF_BANANAS:
                // Reuses quantity declared in the OK_WELCOME case; switch cases share one scope.
                quantity = Random.Range(2, 4);    
                for (int i = 0; i < quantity; i++){               
                    // This key passes 55 to 69 to GetRandomCharacter, a lower range than
                    // OK_WELCOME's 70 to 79.
                    ResourcesManager.instance.AddCharacter(Character.GetRandomCharacter(Random.Range(55, 70)));
                }
                GameManager.instance.AvisoMacacosNovos(quantity);
            break;
            case UPGRADE:
                level++;
                upgrading = false;
            break;
            case COLLECT_BANANA_HARVEST:
                colhendo = false;
                // level / maxLevel is integer division, so the bonus half is added only at max
                // level. For example, 50 bananas gives 25, or 50 at max level.
                ResourcesManager.instance.bananens += currentBanana/2 + (currentBanana/2* (level / maxLevel));
                currentBanana = 0;
            break;
            case DISTRIBUTE_BANANA_HARVEST:
                colhendo = false;
                // Pays the same as collecting, minus one banana per person. The option is only
                // offered when half the stock is at least peopleCount, so below max level the
                // result is never negative.
                ResourcesManager.instance.bananens += currentBanana/2 + (currentBanana/2* (level / maxLevel)) - ResourcesManager.instance.peopleCount;
                currentBanana = 0;
            break;
        }
    }

    /// <summary>
    /// Restart leaves the forest accessible, scouted and colonized, so afterwards the harvest
    /// depends only on the banana count and colhendo.
    /// </summary>
    public override void Restart(){
        RestartArea();
        
        accessible = true;
        scouted = true;
        colonized = true;

        playProb = 15;
        currentBanana = 0;
        colhendo = false;
    }

    public override int GetCustoUnique(ResourcesManager.Tipo tipo) {
        return 0;
    }
}
