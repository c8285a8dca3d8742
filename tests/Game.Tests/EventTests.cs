/*
 * Checks the daily event loop through the same Player-driven GameTest helpers. The tests cover the
 * Events / Map toggle, an option applying its values and starting the next day, and timed events
 * such as the fifteen-day meal and the three-day thief search. They also cover the ad offer with
 * the stub Advertisement result, a lost colony restarting the game, and the poking balloon.
 * Several tests set Gm.dia and Rm fields directly so that PlayUntil reaches a chosen event.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class EventTests : GameTest
{
    public EventTests()
    {
        Tutorial();
    }

    [Fact]
    public void EventsButtonTogglesTheMapAndTheEvents()
    {
        ImageButtonAutoChanger icon = Find("Events / Map").GetComponent<ImageButtonAutoChanger>();
        Click("Events / Map");
        Assert.Equal(GameManager.EVENT_STATE, Gm.state);
        Assert.Same(icon.imageMap, icon.image.sprite);
        Assert.Contains("Event: ", Screen());
        // Three idle monkeys is the count after the tutorial.
        Assert.Contains("Idle monkeys: 3", Screen());
        Click("Events / Map");
        Assert.Equal(GameManager.MAP_STATE, Gm.state);
        Assert.Same(icon.imageQuestion, icon.image.sprite);
        Assert.DoesNotContain("Event: ", Screen());
        Assert.DoesNotContain("Idle monkeys", Screen());
        Assert.NotNull(Find("Forest"));
    }

    [Fact]
    public void AnOptionAppliesItsValuesAndBringsTheNextDay()
    {
        Event picnic = new Event("event.picnic_basket");
        picnic.options.Add(new Option("event.nice_snack", 0, 1, 0, 1, 0, 1));
        MakeCurrent(picnic);
        uint day = Gm.dia;
        int food = Rm.food, bananas = Rm.bananens;
        Assert.Contains("Event: We found a picnic basket.", Screen());
        Choose("event.nice_snack");
        // Choosing an option ends the day: dia rises by one, food and bananas each gain 4, and a
        // new event replaces the picnic.
        Assert.Equal(day + 1, Gm.dia);
        Assert.Equal(food + 4, Rm.food);
        Assert.Equal(bananas + 4, Rm.bananens);
        Assert.NotSame(picnic, Gm.GetEvent());
        Assert.Contains("Event: ", Screen());
    }

    [Fact]
    public void EveryFifteenDaysTheTroopEats()
    {
        Gm.dia = 14;
        Event eaten = PlayUntil("rm.consumed_total");
        // Food is read while the meal event is shown; choosing ok must then take exactly
        // Rm.consumo from it.
        int food = Rm.food;
        Assert.Contains("The troop ate " + Rm.consumo + " food", Screen());
        Choose("ok");
        Assert.Equal(food - Rm.consumo, Rm.food);
    }

    [Fact]
    public void TheThiefSearchTakesThreeDays()
    {
        Gm.dia = 8;
        // One idle monkey with loyalty 10 and no bananas or food makes GetEventoFuga return the
        // missing scrap event. After the search choice peopleCount is 4, and the result event is
        // due three days after that choice.
        Rm.people.First(c => !c.busy).loyalty = 10;
        Rm.bananens = 0;
        Rm.food = 0;
        Event missing = Rm.GetEventoFuga();
        Assert.Equal("rm.missing_scrap", missing.text);
        MakeCurrent(missing);
        uint day = Gm.dia;
        Choose("rm.search_thief");
        Assert.Equal(4, Rm.peopleCount);
        Event search = PlayUntil(e => e.text == "rm.found_thief" || e.text == "rm.didnt_find_thief");
        Assert.Equal(day + 3, search.dueDay);
    }

    // From day 30 an ad is offered for the scarcest resource.
    static void OfferScrap()
    {
        // With 50 food and 50 science, scrap is the scarcest resource, so the offer is
        // rm.offer_scrap.
        Gm.dia = 31;
        Rm.food = 50;
        Rm.science = 50;
        PlayUntil("rm.offer_scrap");
    }

    [Fact]
    public void AnAcceptedAdGivesItsReward()
    {
        OfferScrap();
        int scrap = Rm.scrap;
        Choose("rm.lets_hear_it");
        Assert.Equal(scrap + Event.AD_RESOURCE_HELP, Rm.scrap);
        // adViewed must equal 32, one more than the day OfferScrap sets.
        Assert.Equal(32, Rm.adViewed);
    }

    [Fact]
    public void AnAdThatGetsReadyWithinASecondIsShown()
    {
        OfferScrap();
        int scrap = Rm.scrap;
        // The ad service is made not ready, then initialized 200 ms later on another thread; the
        // reward still arrives after the choice.
        Advertisement.isInitialized = false;
        System.Threading.Tasks.Task.Delay(200).ContinueWith(_ => Advertisement.Initialize("", true));
        Choose("rm.lets_hear_it");
        Assert.Equal(scrap + Event.AD_RESOURCE_HELP, Rm.scrap);
    }

    [Fact]
    public void ARefusedAdWaitsFiftyDays()
    {
        OfferScrap();
        int scrap = Rm.scrap;
        Choose("rm.no_thanks");
        Assert.Equal(scrap, Rm.scrap);
        // Fifty days, of which the next day's pick has already counted one.
        Assert.Equal(49, Rm.refusedAds);
    }

    [Fact]
    public void AnAdNotWatchedToTheEndGivesNothing()
    {
        OfferScrap();
        int scrap = Rm.scrap;
        // A Skipped result from the stub gives no scrap and leads to the something-went-wrong
        // event.
        Advertisement.result = ShowResult.Skipped;
        Choose("rm.lets_hear_it");
        Assert.Equal(scrap, Rm.scrap);
        PlayUntil("event.im_sorry_something_went_wrong");
    }

    [Fact]
    public void ALostColonyEndsInANewGame()
    {
        Gm.dia = 9;
        // With no people on day 9 the community is empty. After try_again and two seconds of
        // frames, a new game has 5 monkeys, day 0 and 10 food.
        Rm.people.Clear();
        PlayUntil("rm.empty_community");
        Choose("rm.try_again");
        Engine.RunSeconds(2f);
        Assert.Equal(5, Rm.peopleCount);
        Assert.Equal(0u, Gm.dia);
        Assert.Equal(10, Rm.food);
        Assert.Contains("People: 5/5", Screen());
    }

    [Fact]
    public void PokingTheMonkeyFiveTimesShowsTheBalloon()
    {
        Click("Events / Map");
        // Five pokes 0.1 seconds apart show the balloon, and 2.5 seconds later it is gone.
        for (int i = 0; i < 5; i++) Click("Monkey", 0.1f);
        Assert.Contains("Monkey says: Stop poking me!", Screen());
        Engine.RunSeconds(2.5f);
        Assert.DoesNotContain("Stop poking me!", Screen());
    }
}
