// Stand-in for the Unity player (not Unity): plays the game in a console. It prints what the
// screen shows, a number clicks that button (several numbers: quick taps), "wait N" lets N
// seconds pass, "quit" ends.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static void Run(string firstScene, TextReader input, TextWriter output)
        {
            Engine.LoadScene(firstScene);
            Engine.RunSeconds(2f);
            while (true)
            {
                List<Button> buttons = Buttons();
                Print(output);
                output.Write("> ");
                output.Flush();
                string line = input.ReadLine();
                if (line == null || line.Trim() == "quit") return;
                string[] words = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
                int n;
                float seconds;
                List<int> taps = words.Select(w => int.TryParse(w, out n) ? n : 0).ToList();
                if (taps.Count > 0 && taps.All(t => t >= 1 && t <= buttons.Count))
                {
                    // Several numbers are quick taps, a tenth of a second apart.
                    for (int i = 0; i < taps.Count; i++)
                    {
                        if (i > 0) Engine.RunSeconds(0.1f);
                        Click(buttons[taps[i] - 1]);
                    }
                    Engine.RunSeconds(2f);
                }
                else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    Engine.RunSeconds(seconds);
                else
                    output.WriteLine("Type a button's number, wait N (seconds) or quit.");
            }
        }

        private static List<Button> ShownButtons()
        {
            return Engine.World().Where(Engine.Shown).Select(go => go.GetComponent<Button>()).Where(b => b != null && b.enabled).ToList();
        }

        // Later objects are drawn on top: a graphic that covers the whole screen takes the clicks
        // of everything drawn before it.
        private static List<Button> Reachable()
        {
            List<GameObject> world = Engine.World().ToList();
            int top = world.FindLastIndex(Covers);
            return ShownButtons().Where(b => world.IndexOf(b.gameObject) >= top).ToList();
        }

        private static bool Covers(GameObject go)
        {
            RectTransform rect = (RectTransform)go.transform;
            Vector3 p = rect.position;
            return Engine.Shown(go) && go.GetComponent<Graphic>() != null
                && p.x - rect.sizeDelta.x / 2f <= 0 && p.x + rect.sizeDelta.x / 2f >= Screen.width
                && p.y - rect.sizeDelta.y / 2f <= 0 && p.y + rect.sizeDelta.y / 2f >= Screen.height;
        }

        // The buttons a player can click now, in the order of the screen.
        public static List<Button> Buttons()
        {
            return Reachable().Where(b => b.interactable).ToList();
        }

        private static bool Readable(Text t)
        {
            return t.enabled && t.text.Length > 0 && Engine.Shown(t.gameObject);
        }

        private static List<Text> TextsOf(Button button)
        {
            return button.GetComponentsInChildren<Text>().Where(Readable).ToList();
        }

        // Its first text, then the others it holds (such as costs); else its object's name.
        public static string Label(Button button)
        {
            List<Text> texts = TextsOf(button);
            if (texts.Count == 0) return button.name;
            string more = string.Join(", ", texts.Skip(1).Select(t => t.name + ": " + t.text));
            return texts[0].text + (more.Length > 0 ? " (" + more + ")" : "");
        }

        // The texts a player reads now, but for those on buttons, even those covered.
        public static List<Text> Texts()
        {
            HashSet<Text> onButtons = new HashSet<Text>(ShownButtons().SelectMany(TextsOf));
            return Engine.World().Where(Engine.Shown).SelectMany(go => go.components.OfType<Text>())
                .Where(t => Readable(t) && !onButtons.Contains(t)).ToList();
        }

        public static void Click(Button button)
        {
            try { button.onClick.Invoke(); }
            catch (System.Exception e) { Debug.LogException(e); }
        }

        private static void Print(TextWriter output)
        {
            output.WriteLine();
            output.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
            foreach (Text t in Texts()) output.WriteLine(t.name + ": " + t.text);
            // A button that can't be clicked now is shown as [-].
            int n = 0;
            foreach (Button b in Reachable())
                output.WriteLine((b.interactable ? "[" + ++n + "] " : "[-] ") + Label(b));
        }
    }
}
