using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean world with a fresh save folder, loads MainScreen through the
/// start and plays it as the console player does: clicking buttons and letting frames run.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string folder;

    protected GameTest()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        folder = Directory.CreateTempSubdirectory("game-tests").FullName;
        UnityEngine.Random.InitState(7);
        Start();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(folder, true);
    }

    // Starts the program again on the same save folder, as a player who quit and came back.
    protected void Start()
    {
        Engine.Reset();
        Application.persistentDataPath = folder;
        Scenes.Register();
        Engine.LoadScene("MainScreen");
        Engine.RunSeconds(0.5f);
    }

    protected static GameManager Gm { get { return GameManager.instance; } }
    protected static ResourcesManager Rm { get { return ResourcesManager.instance; } }

    protected static string Screen()
    {
        return string.Join("\n", Player.Texts().Select(t => t.name + ": " + t.text));
    }

    protected static Button Find(string label)
    {
        Button button = Player.Buttons().FirstOrDefault(b => Player.Label(b).StartsWith(label));
        Assert.True(button != null, "no button " + label + " in\n" + string.Join("\n", Player.Buttons().Select(Player.Label)));
        return button;
    }

    protected static void Click(string label, float seconds = 0.5f)
    {
        Player.Click(Find(label));
        Engine.RunSeconds(seconds);
        string shown = Screen() + string.Join("\n", Player.Buttons().Select(Player.Label));
        Assert.DoesNotContain("Localized text not found", shown);
    }

    protected static void Tutorial()
    {
        foreach (string page in new[] { "Next", "Open the forest", "Explore", "Send the monkeys", "See the events", "Back to the map", "Let's go!" })
            Click(page);
    }

    // Opens an area's dialog, clicks its action and sends the first group offered.
    protected static void Send(string area, string action)
    {
        Click(area);
        Click(action);
        Player.Click(Player.Buttons().First(b => b.CompareTag("CharButton")));
        Engine.RunSeconds(0.5f);
    }

    protected static void PlayDays(int days)
    {
        if (Gm.state != GameManager.EVENT_STATE) Click("Events / Map");
        for (int day = 0; day < days; day++)
        {
            Engine.RunSeconds(0.5f);
            KeepWell();
            Choose(null);
        }
    }

    // Plays the days in the events view, taking a harmless option each day, until an event that
    // matches is current, and leaves it open.
    protected static Event PlayUntil(Func<Event, bool> match, int days = 60)
    {
        if (Gm.state != GameManager.EVENT_STATE) Click("Events / Map");
        for (int day = 0; day < days; day++)
        {
            Engine.RunSeconds(0.5f);
            Event current = Gm.GetEvent();
            if (current != null && match(current)) return current;
            KeepWell();
            Choose(null);
        }
        throw new Exception("the event never came");
    }

    protected static Event PlayUntil(string text)
    {
        return PlayUntil(e => e.text == text);
    }

    // Makes this event the day's event, after the one already picked.
    protected static void MakeCurrent(Event e)
    {
        Gm.AddEventUrgente(e);
        PlayUntil(current => current == e);
    }

    // While days are played to wait for an event, the troop is kept fed, happy and loyal, so
    // that the colony doesn't end before it comes.
    static void KeepWell()
    {
        Rm.food = Math.Max(Rm.food, 20);
        foreach (Character c in Rm.people)
        {
            c.happiness = Math.Max(c.happiness, 70);
            c.loyalty = Math.Max(c.loyalty, 70);
        }
    }

    // Clicks the option with this key, or else one with no ad, and no result if there is one.
    protected static void Choose(string key)
    {
        OptionButton[] options = Player.Buttons().Select(b => b.GetComponent<OptionButton>()).Where(o => o != null).ToArray();
        OptionButton button = key != null ? options.FirstOrDefault(o => o.option.text == key)
            : options.OrderBy(o => o.option.result != null).FirstOrDefault(o => !o.option.ad);
        Assert.True(button != null, "no option " + key + " in\n" + Screen() + "\n" + string.Join("\n", Player.Buttons().Select(Player.Label)));
        Player.Click(button.GetComponent<Button>());
        Engine.RunSeconds(0.5f);
    }
}
