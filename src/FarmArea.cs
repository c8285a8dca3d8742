/*
 * Runs the farm area as a single persistent Unity object. Each action (scout, explore, colonize,
 * upgrade and the plant/harvest unique action) builds an Event with random Options and hands it to
 * ResourcesManager.SelectPartyPanel, along with callbacks that set or undo flags. Each Option
 * carries a short call key, and Execute switches on that key to apply the outcome, so the key
 * constants and the Execute cases must stay in step. The crop moves from Empty to Planting in
 * Unique, to Planted in Execute, to Harvesting in Unique, and back to Empty in Execute. Colonizing
 * also makes the forest, hospital and residential areas visible.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Random;

public class FarmArea : Area{
    /// <summary>
    /// Farm stock that each planting spends one of. The FERTILIZANTE and colonize keys raise it,
    /// and an undone planting gives it back.
    /// </summary>
    public int fertilizer;
    /// <summary>
    /// Starts at 3, and Restart sets it back to 3. Each planting spends one, and the HARVEST_SEEDS
    /// key returns one.
    /// </summary>
    public int seeds = 3;
    public enum State {Empty, Planting, Planted, Harvesting};
    /// <summary>
    /// Unique only starts from Empty or Planted. Planting and Harvesting last until Execute's PLANT
    /// or HARVEST key finishes that step.
    /// </summary>
    public State cropState;

    private LocalizationManager lm = LocalizationManager.instance;

    // Call keys (short)
    private const string SCOUT = "fm_sct";
    private const string SEEDS = "fm_sds";
    private const string MORE_SEEDS = "fm_mrsds";
    private const string FERTILIZANTE = "fm_frtlzr";
    private const string COLONIZA_SIMPLES = "fm_clnz";
    private const string COLONIZA_FERTILIZANTE = "fm_clnzf";
    private const string COLONIZA_MAIS_FERTILIZANTE = "fm_clnzmf";
    private const string UPGRADE = "fm_pgd";
    private const string PLANT = "fm_plnt";
    private const string HARVEST = "fm_hrvst";
    private const string HARVEST_SEEDS = "fm_hrvstsds";

    /// <summary>
    /// Holds the first FarmArea to wake, and other classes reach the farm through it.
    /// </summary>
    public static FarmArea instance {get; private set;}
    public override void Highlight(){}
    public override void UnHighlight(){}

    /// <summary>
    /// Keeps the first instance as the singleton and destroys later copies. DontDestroyOnLoad keeps
    /// the farm and its state across scene loads.
    /// </summary>
    private void Awake(){
        if (instance == null){
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
        }
        areaName = Area.Name.Farm;
        DontDestroyOnLoad(gameObject);
    }

    public override void Scout(int cost){
        // scouting is set before the panel opens. The callback clears it, and the SCOUT key in
        // Execute marks the area scouted.
        scouting = true;
        Event e = new Event("farm.scouted_found_food_tools",cost);
        e.SetDelay(Event.SCOUT_TIME);
        e.options.Add(new Option("very_good", 0, 0, 1, 1, 0, 0, SCOUT, areaName));
        e.areaName = areaName;
        ResourcesManager.instance.SelectPartyPanel(e, panel, () => scouting = false);
    }

    public override void Explore(int cost){
        Event e = null;
        // Range on ints excludes the upper bound, so prob is 0 to 4 and each of the five branches
        // has a one-in-five chance.
        var prob = Random.Range(0, 5);

        if (prob < 1){
            e = new Event("farm.we_got_seeds_and_crops");
            e.options.Add(new Option("farm.very_good_get_to_storage", 0, 0, 0, 3, 0, 1, SEEDS, areaName));
            e.options.Add(new Option("farm.store_right_away", 0, 0, 0, 3, 0, 0, SEEDS, areaName));
        }else if(prob < 2){
            e = new Event("farm.brought_food_from_barn");
            e.options.Add(new Option("farm.good_store_rest_food", 0, 0, 0, 4, 0, 1, null, areaName));
            e.options.Add(new Option("farm.only_one_crop_bring_more", 0, 0, 0, 3, 0, -1, null, areaName));
        }else if(prob < 3){
            e = new Event("farm.found_tools_food");
            e.options.Add(new Option("farm.farm_forget_tools_bring_food", 0, 0, 0, 2, 0, -1, null, areaName));
            e.options.Add(new Option("farm.could_use_tools_too", 0, 0, 1, 2, 0, 0, FERTILIZANTE, areaName));
        }else if(prob < 4){
            e = new Event("farm.found_fertilizer_useful");
            e.options.Add(new Option("farm.indeed_useful", 0, 0, 0, 1, 0, 1, FERTILIZANTE, areaName));
            e.options.Add(new Option("farm.cant_eat_fertilizer_dangerous", 0, 0, 0, 0, 0, -1, null, areaName));
        }else{
            e = new Event("farm.only_seeds");
            e.options.Add(new Option("farm.can_eat_them_storage", 0, 0, 0, 2, 0, 1, null, areaName));
            
            // The extra-seeds choice, worth two seeds through MORE_SEEDS, is offered only once the
            // farm is colonized.
            if (colonized){
                e.options.Add(new Option("farm.need_in_order_to_plant", 0, 0, 0, 0, 1, 1, MORE_SEEDS, areaName));
            }
        }
        e.areaName = areaName;
        e.needed = cost;
        // Colonized farms return from exploring faster.
        e.SetDelay(colonized ? Event.EXPLORE_TIME_COLONIZED : Event.EXPLORE_TIME_UNCOLONIZED);

        ResourcesManager.instance.SelectPartyPanel(e, panel, null);
    }

    public override void Colonize(int cost){
        Event e;
        // prob is 0 to 99. Below 50 (50%) gives the food/tools event, 50 to 79 (30%) the
        // fertilizer event, and 80 to 99 (20%) the planning event.
        int prob = Random.Range(0, 100);

        if (prob < 50){
            e = new Event("farm.established_inside_farm_food");
            e.options.Add(new Option("farm.nice_work_food", 0, 0, 0, 1, 0, 1, COLONIZA_SIMPLES, areaName));
            e.options.Add(new Option("farm.good_job_tools", 0, 0, 1, 0, 0, 1, COLONIZA_SIMPLES, areaName));
        }else if(prob < 80){
            e = new Event("farm.established_inside_farm_fertilizer");
            // Every option in these branches uses a colonize key, so any choice ends in
            // AtualizaColonia. The fertilizer keys first add 3 or 1 fertilizer.
            e.options.Add(new Option("farm.nice_work_fertilizer", 0, 0, 0, 0, 0, 1, COLONIZA_MAIS_FERTILIZANTE, areaName));
            e.options.Add(new Option("farm.goob_job_find_food", 0, 0, 0, 1, 0, 1, COLONIZA_FERTILIZANTE, areaName));
        }else{
            e = new Event("farm.established_inside_farm_planning_improving");
            e.options.Add(new Option("farm.insteresting_learn", 2, 0, 0, 0, 0, 1, COLONIZA_SIMPLES, areaName));
            e.options.Add(new Option("farm.good_job_find_tools", 0, 0, 1, 0, 0, 1, COLONIZA_SIMPLES, areaName));
        }

        e.areaName = areaName;
        e.SetDelay(Event.COLONIZE_TIME);
        e.needed = cost;
        e.neededMinimo = true;

        // Of the two callbacks, one sets colonizing and the other clears it. AtualizaColonia also
        // clears it once a colonize key runs.
        ResourcesManager.instance.SelectPartyPanel(e, panel, () => colonizing = true, () => colonizing = false);        
    }

    public override void Upgrade(int cost) {
        // parametros carries the next level as text, for example "3" when level is 2. level itself
        // only rises when Execute handles UPGRADE.
        Event e = new Event("farm.did_upgrade", cost); e.parametros = new string[] {(level + 1).ToString()}; e.neededMinimo = true;
        e.SetDelay(delayUpgrade);
        e.options.Add(new Option("ok", 0, 0, 0, 0, 0, 0, UPGRADE, areaName));
        e.areaName = areaName;

        // The upgrade costs leave the shared ResourcesManager stock inside this callback, together
        // with setting upgrading, and not when the event is built.
        ResourcesManager.instance.SelectPartyPanel(e, panel, () => {
            upgrading = true;
            ResourcesManager.instance.food -= custoFood;
            ResourcesManager.instance.scrap -= custoScrap;
            ResourcesManager.instance.science -= custoScience;
        }, () => upgrading = false);
    }

    /// <summary>
    /// Shared end of the three colonize keys. It calls the forest, hospital and residential areas
    /// through their instance properties, so those objects must already exist.
    /// </summary>
    private void AtualizaColonia(){
        colonized = true;
        colonizing = false;
        ForestArea.instance.UpdateVisibilidade(true);
        HospitalArea.instance.UpdateVisibilidade(true);
        ResidentialArea.instance.UpdateVisibilidade(true);
    }

    public override void Unique(int cost) {
        Event e = null;
        // oldState is captured before the branches change cropState, so the callback below can
        // restore it.
        var oldState = cropState;

        // Planting spends its stock up front. With fertilizer 1 and seeds 3, this leaves 0 and 2,
        // and the PLANT key later moves the crop to Planted.
        if(cropState == State.Empty && fertilizer > 0 && seeds > 0){
            cropState = State.Planting;
            fertilizer--;
            seeds--;

            e = new Event("farm.crops_ready");
            e.options.Add(new Option("thank_you", 0, 0, 0, 0, 0, 0, PLANT, areaName));
        }else if(cropState == State.Planted){
            cropState = State.Harvesting;

            // Both outcomes show the same text. About half the time the HARVEST_SEEDS key is used,
            // which also returns one seed, so on average one seed comes back every two harvests.
            if (Random.value > 0.5f){
                e = new Event("farm.finished_harvest");
                e.options.Add(new Option("thank_you", 0, 0, 0, 4, 0, 0, HARVEST_SEEDS, areaName));
            }else{
                e = new Event("farm.finished_harvest");
                e.options.Add(new Option("thank_you", 0, 0, 0, 4, 0, 0, HARVEST, areaName));
            }
        }

        // e stays null in any other case (Planting, Harvesting, or Empty without fertilizer or
        // seeds), and then nothing is sent.
        if (e != null){            
            e.needed = cost;
            e.neededMinimo = true;
            e.SetDelay(10);
            e.areaName = areaName;
            // This callback puts the crop back in its earlier state. If that state was Empty, it
            // also refunds the fertilizer and seed spent above, while a Planted crop has nothing
            // to refund.
            ResourcesManager.instance.SelectPartyPanel(e, panel, () => {
                cropState = oldState;
                if(oldState == State.Empty){
                    fertilizer++;
                    seeds++;
                }
            });
        }
    }

    public override string GetUniqueName() {
        // Harvesting shows the plant label, but IsUniqueAvailable stays false in that state until
        // Execute returns the crop to Empty.
        if(cropState == State.Empty || cropState == State.Harvesting){
            return "farm.plant";
        }else{
            return "farm.harvest";
        }
    }

    public override bool IsUniqueAvailable() {
        // Matches the two conditions Unique acts on, so the action is offered exactly when Unique
        // would build an event.
        return (cropState == State.Empty && fertilizer > 0 && seeds > 0) || cropState == State.Planted;
    }

    public override int GetCustoUnique(){
        return 3;
    }

    public override void Cancel() {
        CancelArea();
    }

    /// <summary>
    /// Applies the outcome for an Option's call key. Null keys, used by plain resource options, and
    /// unknown keys match no case and change nothing.
    /// </summary>
    public override void Execute(string call) {
        switch (call){
            case SCOUT:
                scouted = true;
                scouting = false;
            break;
            case SEEDS:
                seeds++;
            break;
            case MORE_SEEDS:
                seeds += 2;
            break;
            case FERTILIZANTE:
                fertilizer++;
            break;
            case COLONIZA_SIMPLES:
                AtualizaColonia();
            break;
            case COLONIZA_FERTILIZANTE:
                fertilizer++;
                AtualizaColonia();
            break;
            case COLONIZA_MAIS_FERTILIZANTE:
                fertilizer += 3;               
                AtualizaColonia();
            break;
            case UPGRADE:
                level++;
                upgrading = false;
            break;
            // PLANT and HARVEST close the steps Unique started, and they set cropState without
            // checking its current value.
            case PLANT:
                cropState = State.Planted;
            break;
            case HARVEST:
                cropState = State.Empty;
            break;
            case HARVEST_SEEDS:
                cropState = State.Empty;
                seeds++;
            break;
        }
    }

    /// <summary>
    /// RestartArea resets the shared area state first. Then the farm is made accessible, and the
    /// crop, fertilizer and seeds go back to their starting values.
    /// </summary>
    public override void Restart(){
        RestartArea();

        accessible = true;
        
        cropState = State.Empty;
        fertilizer = 0;
        seeds = 3;
    }

    public override int GetCustoUnique(ResourcesManager.Tipo tipo) {
        return 0;
    }
}
