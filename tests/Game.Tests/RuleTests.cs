/*
 * Checks game rules through the shared GameTest helpers. Each test sets resource, area or people
 * values directly, drives one event, command or selector, and then asserts the resulting numbers,
 * order or text. Gain wraps a single option in a throwaway event and measures its effect as a
 * before/after difference on one resource. Selectors that may return null on a given call
 * (GetEventoEmergencial, GetEventoControle, GetEventoDica) are polled in bounded loops until they
 * yield an event.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Every test starts from the state Tutorial leaves behind, so the values each test sets are
    /// changes from that state.
    /// </summary>
    public RuleTests()
    {
        Tutorial();
    }

    // What an option of the day's event adds to a resource.
    static int Gain(System.Func<int> resource, Option option, params Character[] party)
    {
        // Every call reuses the same event text; only the party and the single option change
        // between measurements.
        Event e = new Event("event.picnic_basket");
        e.party.AddRange(party);
        e.options.Add(option);
        MakeCurrent(e);
        // The resource is read through a delegate so one helper can measure food, scrap or
        // science. It is read after MakeCurrent, so only choosing the option counts toward the
        // difference.
        int before = resource();
        Choose(option.text);
        return resource() - before;
    }

    /// <summary>
    /// The two cases differ only in the party, so the drop from 8 to 1 food comes from the sent
    /// character's strength.
    /// </summary>
    [Fact]
    public void PartyStrengthCapsWhatIsCarried()
    {
        // 8 food and 8 scrap against a strength of 1 (doubled): each scaled to 1.
        Assert.Equal(1, Gain(() => Rm.food, new Option("event.nice_snack", 0, 0, 2, 2, 0, 0), new LionTamarin(80)));
        // Nobody sent counts as strength 10.
        Assert.Equal(8, Gain(() => Rm.food, new Option("event.nice_snack", 0, 0, 0, 2)));
    }

    [Fact]
    public void PartyCunningCapsScience()
    {
        Character tamarin = new LionTamarin(80);
        // The option asks for 3 science, but the gain equals the tamarin's cunning, which caps it.
        Assert.Equal(tamarin.cunning, Gain(() => Rm.science, new Option("event.nice_snack", 3), tamarin));
    }

    [Fact]
    public void TheAreaLevelRaisesGainsButNeverTurnsACostIntoAGain()
    {
        // With the forest at level 3, the option that gave 8 food with nobody sent now gives 14.
        ForestArea.instance.level = 3;
        Assert.Equal(14, Gain(() => Rm.food, new Option("event.nice_snack", 0, 0, 0, 2, 0, 0, null, Area.Name.Forest)));
        // Scrap is stocked first so the cost of 1 can be paid. The result stays -1, so the area
        // level does not scale costs.
        Rm.scrap = 10;
        Assert.Equal(-1, Gain(() => Rm.scrap, new Option("event.nice_snack", 0, 0, -1, 0, 0, 0, null, Area.Name.Forest)));
    }

    [Fact]
    public void UpgradesNeedAColonyTheirCostsAndALevelBelowTheTop()
    {
        ForestArea forest = ForestArea.instance;
        // Stocking exactly the three costs makes the check pass. Each later step breaks one
        // condition and restores the previous one, so only one condition fails per assertion.
        Rm.food = forest.custoFood;
        Rm.scrap = forest.custoScrap;
        Rm.science = forest.custoScience;
        Assert.True(forest.IsUpgradeable());
        Rm.science--;
        Assert.False(forest.IsUpgradeable());
        Rm.science++;
        forest.upgrading = true;
        Assert.False(forest.IsUpgradeable());
        forest.upgrading = false;
        forest.level = forest.maxLevel;
        Assert.False(forest.IsUpgradeable());
        // At maxLevel the scrap cost is still reported, and it is above 10, even though no upgrade
        // is possible.
        Assert.True(forest.GetCusto(ResourcesManager.Tipo.Scrap) > 10);
        // The farm fails the check in this same state, which the test name ties to the colony
        // requirement.
        Assert.False(FarmArea.instance.IsUpgradeable());
    }

    [Fact]
    public void FoodShortfallsComeOutOfBananasThenLives()
    {
        Rm.consumo = 10;
        Rm.food = 6;
        Rm.bananens = 5;
        // Trace: 10 is consumed, 6 comes from food, and the remaining 4 come from bananens, which
        // drops from 5 to 1.
        Event.Execute(Event.CONSUMO);
        Assert.Equal(0, Rm.food);
        Assert.Equal(1, Rm.bananens);

        while (Rm.peopleCount < 10) Rm.AddCharacter(new Gorilla(80));
        Rm.consumo = 20;
        Rm.food = 5;
        // 20 consumed, minus 5 food and 3 bananens, leaves the 12 short that the deaths below
        // account for.
        Rm.bananens = 3;
        Event.Execute(Event.CONSUMO_MORTE);
        // 12 short, 1.5 each: 8 die.
        Assert.Equal(2, Rm.peopleCount);
        Assert.Equal(0, Rm.food + Rm.bananens);
    }

    [Fact]
    public void EndGameChecksPutTheRocketFirst()
    {
        // The post-tutorial state meets no end condition.
        Assert.Null(Rm.GetEndGame());
        foreach (Character c in Rm.people) c.loyalty = 50;
        // Raising loyalty to 80 clears the first ending; happiness at 35 then triggers the next
        // one.
        Assert.Equal("rm.tired_of_ruling", Rm.GetEndGame().text);
        foreach (Character c in Rm.people) { c.loyalty = 80; c.happiness = 35; }
        Assert.Equal("rm.not_happy_here", Rm.GetEndGame().text);
        // An empty community takes precedence over the happiness ending, and a won rocket takes
        // precedence over everything.
        Rm.people.Clear();
        Assert.Equal("rm.empty_community", Rm.GetEndGame().text);
        RocketBayArea.instance.state = RocketBayArea.State.Won;
        Assert.Equal("rocket.everyone_on_board_ready_launching", Rm.GetEndGame().text);
    }

    [Fact]
    public void UrgentEventsComeFirstNewestFirstAndTakeNoDay()
    {
        Event due = new Event("event.coins");
        due.options.Add(new Option("event.use_as_scrap_guess"));
        // With a delay of 0, this event comes due on the very next day, after the two urgent ones.
        due.SetDelay(0);
        Gm.AddEvent(due);
        Event older = new Event("event.birthday"), newer = new Event("event.duct_tape");
        older.options.Add(new Option("event.here_gift"));
        newer.options.Add(new Option("event.duct_tape_useful"));
        Gm.AddEventUrgente(older);
        Gm.AddEventUrgente(newer);
        // The day is recorded before PlayDays so the final check counts only days spent on the
        // events chosen here.
        uint day = Gm.dia;
        PlayDays(1);
        List<string> seen = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            seen.Add(Gm.GetEvent().text);
            Choose(null);
        }
        Assert.Equal(new[] { "event.duct_tape", "event.birthday", "event.coins" }, seen);
        // The day's event and the due one each take a day; the urgent ones none.
        Assert.Equal(day + 2, Gm.dia);
    }

    [Fact]
    public void AnUrgentEventOnScreenIsStillThereAfterAReload()
    {
        Event urgent = new Event("event.birthday");
        urgent.options.Add(new Option("event.here_gift"));
        MakeCurrent(urgent);
        uint day = Gm.dia;
        // Start reloads the game. The urgent event is still waiting and the day has not moved, and
        // only choosing it advances the day.
        Start();
        PlayUntil(e => e.text == "event.birthday", 1);
        Assert.Equal(day, Gm.dia);
        Choose(null);
        Assert.Equal(day + 1, Gm.dia);
    }

    [Fact]
    public void ShoppingWithTooFewBananasBuysNothing()
    {
        Rm.bananens = 5;
        int food = Rm.food;
        // With only 5 bananens the command changes neither bananens nor food, and it queues the
        // not-enough message checked below.
        MallArea.instance.Execute("mll_shpfd(10:20)");
        Assert.Equal(5, Rm.bananens);
        Assert.Equal(food, Rm.food);
        PlayUntil("mall.not_enough_bananas");
    }

    [Fact]
    public void SleepingInTheLibraryMakesSleepLessLikely()
    {
        // The first run sets probDormir to 86; when the value is already 95, it is left as it is.
        LibraryArea.instance.Execute("lbr_xpslp");
        Assert.Equal(86, LibraryArea.instance.probDormir);
        LibraryArea.instance.probDormir = 95;
        LibraryArea.instance.Execute("lbr_xpslp");
        Assert.Equal(95, LibraryArea.instance.probDormir);
    }

    [Fact]
    public void TheResetTutorialStaysWatchedAfterAReload()
    {
        Gm.watchedResetTutorial = true;
        // The flag is saved before Start reloads, so the assertion reads the persisted value.
        Gm.Save();
        Start();
        Assert.True(Gm.watchedResetTutorial);
    }

    [Fact]
    public void TheResetIntroCountsTriesThenCheers()
    {
        // Each Reset_Intro copy is parented under the CanvasGeral canvas and given 0.1 seconds so
        // its text is on screen before it is read.
        Transform canvas = GameObject.FindGameObjectWithTag("CanvasGeral").transform;
        Rm.reset = 2;
        ((GameObject)Object.Instantiate(Resources.Load("Tutoriais/Reset_Intro"))).transform.SetParent(canvas, false);
        Engine.RunSeconds(0.1f);
        Assert.Contains("Tutorial: This is our try number 2.", Screen());
        Click("Let's go!");
        // With reset at 2 the intro counts the try; at 4 it shows the cheering line instead.
        Rm.reset = 4;
        ((GameObject)Object.Instantiate(Resources.Load("Tutoriais/Reset_Intro"))).transform.SetParent(canvas, false);
        Engine.RunSeconds(0.1f);
        Assert.Contains("Tutorial: We are getting good at this!", Screen());
    }

    [Fact]
    public void EmergenciesWaitTheirPeriod()
    {
        Rm.food = 3;
        Event e = null;
        // Up to 100 draws are allowed because a call may return null. Once one emergency fires,
        // the next 19 calls all return null.
        for (int i = 0; i < 100 && e == null; i++) e = Rm.GetEventoEmergencial();
        Assert.Contains(e.text, new[] { "rm.food_reserves_low", "rm.running_out_food", "rm.monkeys_offer_food_live_here", "rm.found_mushrooms_growing" });
        for (int i = 0; i < 19; i++) Assert.Null(Rm.GetEventoEmergencial());
    }

    [Fact]
    public void ControlEventsTellWhenEverybodyIsIdle()
    {
        // With every character idle, the first control event drawn is the idle notice.
        foreach (Character c in Rm.people) c.busy = false;
        Event e = null;
        for (int i = 0; i < 100 && e == null; i++) e = Rm.GetEventoControle();
        Assert.Equal("rm.everybody_idle", e.text);
    }

    [Fact]
    public void TheFarmTipComesWhenTheFieldIsEmpty()
    {
        // Five districts plus the forest are colonized and raised to level 3, and scrap and
        // science are stocked. The two halves then differ only in cropState.
        foreach (Area area in new Area[] { FarmArea.instance, ResidentialArea.instance, MallArea.instance, HospitalArea.instance, LibraryArea.instance })
        {
            area.scouted = area.colonized = true;
            area.level = 3;
        }
        ForestArea.instance.level = 3;
        Rm.food = 0;
        Rm.scrap = Rm.science = 50;
        Event tip = null;
        for (int i = 0; i < 200 && tip == null; i++) tip = Rm.GetEventoDica();
        Assert.Equal("rm.farm_plant_harvest_tip", tip.text);

        // Once the field is planted, 200 draws produce no tip at all.
        FarmArea.instance.cropState = FarmArea.State.Planted;
        tip = null;
        for (int i = 0; i < 200 && tip == null; i++) tip = Rm.GetEventoDica();
        Assert.Null(tip);
    }
}
