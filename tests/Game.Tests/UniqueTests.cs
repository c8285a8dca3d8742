/*
 * Exercises each district's one-off action end to end. Send picks a district and action, PlayUntil
 * advances to the result event, and Choose answers it. Resources and area state are then checked.
 * Colonized makes a district usable without playing through scouting, and Market unlocks
 * everything before the rocket sequence, which ends on the Victory scene and a new game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class UniqueTests : GameTest
{
    public UniqueTests()
    {
        Tutorial();
    }

    static void Colonized(Area area)
    {
        // All three flags are set together so the district's action button appears.
        area.accessible = area.scouted = area.colonized = true;
    }

    [Fact]
    public void ForestHarvestBringsHalfTheBananas()
    {
        ForestArea.instance.currentBanana = 50;
        Send("Forest", "Harvest the banana trees (Monkeys needed: 3)");
        Assert.True(ForestArea.instance.colhendo);
        PlayUntil("forest.harvested_banana_trees");
        // Bananens is read just before choosing so only the reward counts: 50 on the trees yields
        // 25.
        int bananas = Rm.bananens;
        Choose("forest.good_job_bring_all");
        Assert.Equal(bananas + 25, Rm.bananens);
        // Emptied, then the day that passes grows one.
        Assert.Equal(1, ForestArea.instance.currentBanana);
        Assert.False(ForestArea.instance.colhendo);
    }

    [Fact]
    public void AHarvestCutShortByANewGameCanBeMadeAgain()
    {
        // The harvest is started and then cut short by wiping the data; restocking the trees
        // afterwards makes the action available again.
        ForestArea.instance.currentBanana = 50;
        Send("Forest", "Harvest the banana trees");
        Click("Settings");
        Click("Wipe saved data");
        Click("Yes, wipe it");
        Click("Back");
        ForestArea.instance.currentBanana = 50;
        Assert.True(ForestArea.instance.IsUniqueAvailable());
    }

    [Fact]
    public void FarmPlantsAndHarvests()
    {
        Colonized(FarmArea.instance);
        // One fertilizer and one seed are given so planting is possible. Planting uses up the
        // seed.
        FarmArea.instance.fertilizer = 1;
        FarmArea.instance.seeds = 1;
        Send("Farm", "Plant (Monkeys needed: 3)");
        Assert.Equal(FarmArea.State.Planting, FarmArea.instance.cropState);
        Assert.Equal(0, FarmArea.instance.seeds);
        PlayUntil("farm.crops_ready");
        Choose("thank_you");
        Assert.Equal(FarmArea.State.Planted, FarmArea.instance.cropState);

        Click("Events / Map");
        Send("Farm", "Harvest (Monkeys needed: 3)");
        Assert.Equal(FarmArea.State.Harvesting, FarmArea.instance.cropState);
        PlayUntil("farm.finished_harvest");
        int food = Rm.food;
        Choose("thank_you");
        Assert.Equal(FarmArea.State.Empty, FarmArea.instance.cropState);
        // The harvest adds 4 * 4 + 2 = 18 food.
        Assert.Equal(food + 4 * 4 + 2, Rm.food);
    }

    [Fact]
    public void PlayingInTheResidentialDistrictCheersUp()
    {
        Colonized(ResidentialArea.instance);
        Send("Residential district", "Play and rest (Monkeys needed: 2)");
        Event play = PlayUntil(e => e.areaName == Area.Name.Residential);
        // Happiness is set after the event arrives so the rise comes only from choosing the option
        // that has no result.
        foreach (Character c in Rm.people) c.happiness = 50;
        Choose(play.options.First(o => o.result == null).text);
        Assert.True(Rm.happinessAvg > 50);
    }

    [Fact]
    public void CleaningTheHospitalRaisesCleanliness()
    {
        Colonized(HospitalArea.instance);
        Send("Hospital", "Clean and organize (Monkeys needed: 2)");
        PlayUntil("hospital.cleaned_organized_faster_exploring");
        Choose("very_good");
        Assert.Equal(3, HospitalArea.instance.limpeza);
    }

    [Fact]
    public void ShoppingTradesBananas()
    {
        Colonized(MallArea.instance);
        Send("Mall", "Go shopping (Monkeys needed: 1)");
        Event offers = PlayUntil("mall.available_offers");
        // Exactly one of the three options carries parametros. Its first value appears in a button
        // label, and its second is what bananens drops by.
        Assert.Equal(3, offers.options.Count);
        Option offer = offers.options.First(o => o.parametros != null);
        Assert.Contains(offer.parametros[0] + " ", string.Join("\n", Player.Buttons().Select(Player.Label)));
        // 200 bananens are granted so the offer can be paid.
        Rm.bananens = 200;
        Choose(offer.text);
        Assert.Equal(200 - int.Parse(offer.parametros[1]), Rm.bananens);
    }

    [Fact]
    public void StudyingInTheLibraryBringsScience()
    {
        Colonized(LibraryArea.instance);
        Send("Library", "Study (Monkeys needed: 1)");
        Event study = PlayUntil(e => e.text.StartsWith("library.learned_"));
        int science = Rm.science;
        Choose("very_good");
        // The gain is 3 * 4 + 2 = 14 science, capped by the party's cunning.
        Assert.Equal(science + System.Math.Min(3 * 4 + 2, study.partyCunning), Rm.science);
    }

    [Fact]
    public void MarketUnlocksEverything()
    {
        Click("Market");
        // Market sets food to 1000, the population to 35, the rocket base to accessible and
        // colonized, and the library to level 10.
        Assert.Contains("Food: 1000", Screen());
        Assert.Equal(35, Rm.peopleCount);
        Assert.True(RocketBayArea.instance.accessible && RocketBayArea.instance.colonized);
        Assert.Equal(10, LibraryArea.instance.level);
    }

    [Fact]
    public void TheRocketIsDesignedBuiltStockedAndLiftsOffToVictory()
    {
        Click("Market");
        Send("Rocket base", "Design the rocket");
        // Starting the design already leaves 960 science.
        Assert.Equal(960, Rm.science);
        Choose(PlayUntil("rocket.finished_plans_rocket").options[0].text);
        Click("Events / Map");
        Send("Rocket base", "Build the rocket");
        Choose(PlayUntil("rocket.finished_building_rocket").options[0].text);
        Assert.True(RocketBayArea.instance.rocket.activeSelf);
        Click("Events / Map");
        Send("Rocket base", "Stock the rocket");
        Choose(PlayUntil("rocket.spaceship_full_ready_depart").options[0].text);
        Click("Events / Map");
        Send("Rocket base", "Lift off");
        Event launch = PlayUntil("rocket.everyone_on_board_ready_launching");
        Choose("rocket.lets_do_this");
        // Two seconds let the launch finish and the Victory scene load.
        Engine.RunSeconds(2f);

        Assert.Equal("Victory", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Contains("Score: Your score: " + Gm.score, Screen());
        Click("Start again", 2f);
        Assert.Equal("MainScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // After starting again, reset is 1, the launch party is carried over, food is 100 and the
        // rocket state is cleared. Dismissing the new tutorial marks it as watched.
        Assert.Equal(1, Rm.reset);
        Assert.Equal(launch.party.Count, Rm.peopleCount);
        Assert.Equal(100, Rm.food);
        Assert.Equal(RocketBayArea.State.Nothing, RocketBayArea.instance.state);
        Assert.Contains("Tutorial: A new city", Screen());
        Click("OK");
        Assert.True(Gm.watchedResetTutorial);
    }
}
