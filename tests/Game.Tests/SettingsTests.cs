/*
 * Checks the Settings scene reached from the main screen: a browsed language compared with a
 * confirmed one, the FAQ opened from an event option, and wiping saved data. Tests drive the UI
 * with Click and read it through Screen and Player.Buttons. Start reloads the game to show what
 * was persisted.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTests : GameTest
{
    public SettingsTests()
    {
        Tutorial();
    }

    [Fact]
    public void AChosenLanguageIsKeptAndABrowsedOneRolledBack()
    {
        Click("Settings");
        Assert.Equal("Settings", SceneManager.GetActiveScene().name);
        // While Settings is open, the main screen's area objects are inactive.
        Assert.False(ForestArea.instance.gameObject.activeSelf);
        Click("Next language");
        Assert.Contains("Language: Português", Screen());
        // Leaving with Voltar instead of OK discards the browsed language, so the map label is
        // English again.
        Click("Voltar");
        Assert.Contains("Forest", Player.Buttons().Select(Player.Label));
        // The new scene's monkey takes the current event's picture at the panel's width.
        Assert.Equal(UnityEngine.Screen.width, GameObject.FindWithTag("EventUI").GetComponentInChildren<MonkeyImage>().image.rectTransform.sizeDelta.x);

        Click("Settings");
        Click("Next language");
        // Confirming with OK returns to MainScreen with Portuguese labels, and the choice survives
        // the reload by Start.
        Click("OK");
        Assert.Equal("MainScreen", SceneManager.GetActiveScene().name);
        Assert.Contains("Floresta", Player.Buttons().Select(Player.Label));
        Start();
        Assert.Contains("Floresta", Player.Buttons().Select(Player.Label));
    }

    [Fact]
    public void TheHappinessQuestionOpensTheFaqAtItsAnswer()
    {
        Rm.people.RemoveAt(0);
        Event few = new Event("rm.fewer_people_invite_more");
        // The option's last argument, OPEN_FAQ_PPL_HAPPINESS, is what opens Settings with only
        // that answer expanded.
        few.options.Add(new Option("rm.how_do_that", 0, 0, 0, 0, 0, 0, Event.OPEN_FAQ_PPL_HAPPINESS));
        MakeCurrent(few);
        Choose("rm.how_do_that");
        Assert.Equal("Settings", SceneManager.GetActiveScene().name);
        Assert.Contains("Answer: Let them play and rest", Screen());
        Assert.DoesNotContain("Answer: Explore the forest", Screen());

        // Clicking a question toggles its answer: the first click shows it and the second hides
        // it.
        Click("How do we reach the rocket?");
        Assert.Contains("Answer: Upgrade the six districts", Screen());
        Click("How do we reach the rocket?");
        Assert.DoesNotContain("Answer: Upgrade the six districts", Screen());
    }

    [Fact]
    public void WipingDataStartsOver()
    {
        // Two days are played first so there is progress for the wipe to erase.
        PlayDays(2);
        Click("Events / Map");
        Click("Settings");
        Click("Wipe saved data");
        Assert.Contains("Wipe data: Erase the saved game", Screen());
        Click("Yes, wipe it");
        // After the wipe the save file under the test folder is gone. The day is back to 0, five
        // characters are idle and the farm is unscouted.
        Assert.False(File.Exists(Path.Combine(folder, "kongerorsv.dat")));
        Assert.Equal(0u, Gm.dia);
        Assert.Equal(5, Rm.GetTotalIdle());
        Assert.False(FarmArea.instance.scouted);
        Click("Back");
        Assert.Contains("People: 5/5", Screen());
    }
}
