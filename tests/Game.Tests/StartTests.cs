/*
 * Checks a first start and a restart on the same save folder. A first start shows the starting
 * resources and the welcome tutorial, and the English and Portuguese text files hold one shared
 * set of keys. Finishing the tutorial leaves an idle total of three, the map view and a save file.
 * Reloading that save brings back the day, the population and the forest's state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartShowsTheColonyAndTheWelcome()
    {
        string screen = Screen();
        Assert.Contains("Food: 10", screen);
        Assert.Contains("Scrap: 5", screen);
        Assert.Contains("Science: 5", screen);
        Assert.Contains("People: 5/5", screen);
        Assert.Contains("Tutorial: Welcome!", screen);
        Assert.Single(Rm.people.Select(c => c.species).Distinct());
        // The tutorial covers the map: its button is the only one to click.
        Assert.Equal(new[] { "Next" }, Player.Buttons().Select(Player.Label));
    }

    [Fact]
    public void BothTextFilesHoldTheSameKeys()
    {
        // Sorting first lets the two files list their keys in any order, but each key must appear
        // the same number of times in both.
        string[] english = Keys("en_us"), portuguese = Keys("pt_br");
        Assert.Equal(english, portuguese);
        Assert.Contains("rm.dead_monkey", english);
    }

    static string[] Keys(string language)
    {
        LocalizationData data = JsonUtility.FromJson<LocalizationData>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, language + ".json")));
        return data.items.Select(i => i.key).OrderBy(k => k).ToArray();
    }

    [Fact]
    public void WelcomeTutorialSendsAPartyAndSaves()
    {
        Tutorial();
        Assert.True(Gm.watchedWelcome);
        Assert.True(File.Exists(Path.Combine(folder, "kongerorsv.dat")));
        Assert.Equal(3, Rm.GetTotalIdle());
        Assert.Equal(GameManager.MAP_STATE, Gm.state);
        Assert.DoesNotContain("Tutorial", Screen());
    }

    [Fact]
    public void SavedGameContinuesWhereItStopped()
    {
        Tutorial();
        PlayDays(3);
        Rm.bananens = 0;
        // Set by hand just before Save, so the check after Start shows that this value came back
        // from the save file.
        ForestArea.instance.currentBanana = 17;
        Gm.Save();
        uint day = Gm.dia;
        int people = Rm.peopleCount;

        Start();
        Assert.Equal(day, Gm.dia);
        Assert.Equal(people, Rm.peopleCount);
        Assert.Equal(17, ForestArea.instance.currentBanana);
        Assert.True(ForestArea.instance.colonized);
        Assert.DoesNotContain("Tutorial", Screen());
    }
}
