/*
 * Drives the game through Player clicks after calling GameTest's Tutorial in the constructor, then
 * checks the map areas. The tests cover which actions the options dialog offers for each area
 * state, and what scouting, exploring, colonizing, upgrading and cancelling change on the area
 * instances and in ResourcesManager. Assertions read both state fields (Gm.state, the area flags,
 * Rm idle counts) and the text from Screen(). Label formats such as Scout (Monkeys needed: 2) are
 * therefore part of what is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AreaTests : GameTest
{
    public AreaTests()
    {
        Tutorial();
    }

    /// <summary>
    /// Returns the labels of all buttons in Player.Buttons order; for an unscouted Farm these are
    /// Close, then Scout (Monkeys needed: 2).
    /// </summary>
    static string[] Actions()
    {
        return Player.Buttons().Select(Player.Label).ToArray();
    }

    [Fact]
    public void OptionsDialogShowsWhatFitsTheAreasState()
    {
        Click("Farm");
        Assert.Equal(GameManager.MAP_ACTION_STATE, Gm.state);
        Assert.Contains("Area: Farm - not scouted yet", Screen());
        Assert.Equal(new[] { "Close", "Scout (Monkeys needed: 2)" }, Actions());
        Click("Close");
        Assert.Equal(GameManager.MAP_STATE, Gm.state);

        Click("Forest");
        Assert.Contains("Area: Forest - level 1", Screen());
        Assert.Contains("Explore (Monkeys needed: 2)", Actions());
        Click("Close");

        // A hidden area opens nothing.
        Click("Hospital");
        Assert.Equal(GameManager.MAP_STATE, Gm.state);
        Assert.DoesNotContain("Area: ", Screen());
    }

    [Fact]
    public void ScoutingMakesTheAreaScouted()
    {
        Send("Farm", "Scout");
        Assert.True(FarmArea.instance.scouting);
        // Scouting takes two of the three idle monkeys, leaving 1.
        Assert.Equal(1, Rm.GetTotalIdle());
        PlayUntil("farm.scouted_found_food_tools");
        Choose("very_good");
        Assert.True(FarmArea.instance.scouted);
        Assert.False(FarmArea.instance.scouting);
        Click("Events / Map");
        Click("Farm");
        Assert.Contains("Area: Farm - level 1", Screen());
    }

    [Fact]
    public void ExploringBringsTheAreasEvent()
    {
        Event explore = PlayUntil(e => e.areaName == Area.Name.Forest);
        Assert.Equal(2, explore.party.Count);
        Assert.Contains("Area: Forest", Screen());
        Choose(null);
        Assert.Equal(5, Rm.GetTotalIdle());
    }

    [Fact]
    public void ColonizingRevealsTheNeighbours()
    {
        PlayUntil(e => e.areaName == Area.Name.Forest);
        Choose(null);
        Click("Events / Map");
        // scouted is set directly so that Colonize is offered without playing a scouting event;
        // the colony party then holds three monkeys.
        FarmArea.instance.scouted = true;
        Send("Farm", "Colonize (Monkeys needed: 3)");
        Assert.True(FarmArea.instance.colonizing);
        Event colony = PlayUntil(e => e.areaName == Area.Name.Farm);
        Assert.Equal(3, colony.party.Count);
        Choose(colony.options[0].text);
        Assert.True(FarmArea.instance.colonized);
        Assert.False(FarmArea.instance.colonizing);
        // Colonizing Farm makes Hospital and Residential accessible but not Mall.
        Assert.True(HospitalArea.instance.accessible);
        Assert.True(ResidentialArea.instance.accessible);
        Assert.False(MallArea.instance.accessible);
    }

    [Fact]
    public void UpgradingPaysTheCostsAndRaisesTheLevel()
    {
        Rm.food = 20;
        Rm.scrap = 20;
        Rm.science = 20;
        Send("Forest", "Upgrade (Food cost: 5, Scrap cost: 10, Science cost: 5");
        Assert.True(ForestArea.instance.upgrading);
        // The costs are paid when the upgrade is sent: 20 - 5 = 15 food, 20 - 10 = 10 scrap, 20 -
        // 5 = 15 science.
        Assert.Equal(new[] { 15, 10, 15 }, new[] { Rm.food, Rm.scrap, Rm.science });
        PlayUntil("forest.did_upgrade");
        Assert.Contains("The forest was upgraded to level 2!", Screen());
        Choose("ok");
        Assert.Equal(2, ForestArea.instance.level);
        Assert.False(ForestArea.instance.upgrading);
    }

    [Fact]
    public void CancelResetsWhatIsInProgress()
    {
        Send("Farm", "Scout");
        Click("Farm");
        Click("Cancel what is in progress");
        Assert.False(FarmArea.instance.scouting);
    }

    [Fact]
    public void PartySelectionOffersSpeciesGroupsAndAMixedOne()
    {
        // Adding two Lion tamarins to the three idle monkeys gives 5 idle and three group buttons,
        // with the mixed group last. Sending the mixed group of 2 leaves 3 idle and closes the
        // dialog.
        Rm.AddCharacter(new LionTamarin(80));
        Rm.AddCharacter(new LionTamarin(80));
        Click("Forest");
        Click("Explore");
        Assert.Equal(GameManager.PARTY_SELECTION_STATE, Gm.state);
        string[] groups = Player.Buttons().Where(b => b.CompareTag("CharButton")).Select(Player.Label).ToArray();
        Assert.Equal(3, groups.Length);
        Assert.Contains("2 Lion tamarins", groups);
        Assert.Equal("2 Mixed group", groups.Last());

        // Cancel in the party panel returns to the area dialog (MAP_ACTION_STATE), not to the map.
        Click("Cancel");
        Assert.Equal(GameManager.MAP_ACTION_STATE, Gm.state);
        Click("Explore");
        Click("2 Mixed group");
        Assert.Equal(GameManager.MAP_STATE, Gm.state);
        Assert.Equal(3, Rm.GetTotalIdle());
        Assert.DoesNotContain("Area: ", Screen());
    }

    [Fact]
    public void NoPartyPanelOpensOutsideAnAreaDialog()
    {
        // Called on the map with a null second argument, SelectPartyPanel leaves the state at
        // MAP_STATE.
        Rm.SelectPartyPanel(new Event("forest.scouted_forest"), null);
        Assert.Equal(GameManager.MAP_STATE, Gm.state);
    }
}
