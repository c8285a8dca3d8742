/*
 * Builds every scene and prefab of the game in code, hands them to Engine by name, then starts
 * Player on MainScreen with the console as input and output. Register pairs each name with a
 * builder method. The builders share a few helpers: Obj makes and places an object, Label and Btn
 * add text and buttons, Cover makes a full-screen image, and Dialog makes a closable panel.
 * Buttons are wired by passing component methods to onClick, so a component must be added before
 * the listener that names it. The welcome tutorial pages are built back to front, each holding the
 * object of the page that follows it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: builds in code what the scenes and prefabs hold (objects, components, field values
/// and button wiring), registers them and runs the player on MainScreen.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The console is switched to UTF-8 before anything is written. Register runs before
    /// Player.Run, so MainScreen and every prefab already have names when the player starts.
    /// </summary>
    public static void Main(string[] args)
    {
        System.Console.OutputEncoding = System.Text.Encoding.UTF8;
        Register();
        Player.Run("MainScreen", System.Console.In, System.Console.Out);
    }

    public static void Register()
    {
        Engine.RegisterScene("MainScreen", 0, MainScreen);
        Engine.RegisterScene("Settings", 1, Settings);
        Engine.RegisterScene("Victory", 2, Victory);

        // Several prefabs share one builder with a flag. CharButton(true) is the selectable group
        // button and CharButton(false) the cancel one. GameOverScreen(true) builds RestartScreen,
        // and Sign(true) gives PlusSignUp a sign with up set.
        Engine.Prefab("AreaOptions", AreaOptions);
        Engine.Prefab("PanelCharSelect", PanelCharSelect);
        Engine.Prefab("CharButton", () => CharButton(true));
        Engine.Prefab("CharCancelButton", () => CharButton(false));
        Engine.Prefab("OptionButton", OptionButton);
        Engine.Prefab("GameOverScreen", () => GameOverScreen(false));
        Engine.Prefab("RestartScreen", () => GameOverScreen(true));
        Engine.Prefab("WipeDataDialog", WipeDataDialog);
        Engine.Prefab("PlusSign", () => Sign(false));
        Engine.Prefab("MinusSign", () => Sign(false));
        Engine.Prefab("PlusSignUp", () => Sign(true));

        // The welcome tutorial is a chain of pages, each naming the next; the last marks it watched.
        GameObject page = Engine.Prefab(null, () => Page("tut.all_set", "tut.lets_go", t => t.Next, null, t => t.lastWelcome = true));
        // The chain is built from the last page back to the first, because each page needs the
        // object of the page after it. The player sees the pages in this order: welcome,
        // open_forest, explore, send_monkeys, see_events, back_to_map, all_set.
        page = PageBefore(page, "tut.back_to_map", "tut.go_to_map", t => t.GoToMap);
        page = PageBefore(page, "tut.see_events", "tut.go_to_events", t => t.GoToEvents);
        page = PageBefore(page, "tut.send_monkeys", "tut.select_monkeys", t => t.SelectMonkeys);
        page = PageBefore(page, "tut.explore", "tut.click_explore", t => t.ClickExplore);
        page = PageBefore(page, "tut.open_forest", "tut.go_to_forest", t => t.OpenForest);
        // The first page is the only one in the chain given a path; the others are reached only
        // through the nextPage of the page before them.
        PageBefore(page, "tut.welcome", "tut.next", t => t.Next, "Tutoriais/Tutorial_Welcome");
        // The reset tutorial is a single page: its nextPage is null and its marker sets lastReset.
        Engine.Prefab("Tutoriais/Tutorial_Reset01", () => Page("tut.reset", "ok", t => t.Next, null, t => t.lastReset = true));
        Engine.Prefab("Tutoriais/Reset_Intro", ResetIntro);
    }

    /// <summary>
    /// SetParent with false keeps the new object's local values, and the position is set
    /// afterwards, so x and y are always relative to the parent. With a null parent the object is a
    /// scene root, which is how Canvas places itself at half the screen width and height.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static void Size(GameObject go, float width, float height)
    {
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
    }

    // A full-screen image: drawn on top, it takes the clicks of what lies behind it.
    static GameObject Cover(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        Size(go, Screen.width, Screen.height);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// A LocalizedText is added only when a key is given. With a null key the Text gets no key at
    /// all, as for the event text, the area titles and the reset intro.
    /// </summary>
    static Text Label(Transform parent, string name, string key, float x = 0f, float y = 0f)
    {
        GameObject go = Obj(name, parent, x, y);
        Text text = go.AddComponent<Text>();
        if (key != null) go.AddComponent<LocalizedText>().key = key;
        return text;
    }

    /// <summary>
    /// Listeners are added in the order passed, and Unity calls them in that order. In the Settings
    /// buttons this means the areas are hidden or shown before the menu method runs. The label
    /// child takes the button's own name.
    /// </summary>
    static Button Btn(Transform parent, string name, string key, float x, float y, params UnityAction[] onClick)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        Label(go.transform, name, key);
        return button;
    }

    /// <summary>
    /// Each call creates its own Sprite covering the whole texture, with its pivot in the centre.
    /// So the Question and Map sprites of the Events / Map button are distinct objects, which
    /// EventTests compares with Assert.Same.
    /// </summary>
    static Sprite Blank(string name)
    {
        Texture2D tex = (Texture2D)Resources.Load("Sprites/" + name);
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// The canvas is a root object tagged CanvasGeral. It is placed at half the screen size and
    /// sized to the full screen.
    /// </summary>
    static GameObject Canvas()
    {
        GameObject canvas = Obj("Canvas", null, Screen.width / 2f, Screen.height / 2f);
        canvas.tag = "CanvasGeral";
        canvas.AddComponent<Canvas>();
        Size(canvas, Screen.width, Screen.height);
        return canvas;
    }

    // Settings and Victory cover what the map leaves on screen.
    static Transform CanvasWithBackground()
    {
        Transform canvas = Canvas().transform;
        Cover("Background", canvas);
        return canvas;
    }

    static void MainScreen()
    {
        // The three managers are root objects, not children of the canvas. The language list is
        // ordered en_us, then pt_br.
        Obj("GameManager", null).AddComponent<GameManager>();
        Obj("ResourcesManager", null).AddComponent<ResourcesManager>();
        Obj("LocalizationManager", null).AddComponent<LocalizationManager>().idiomas = new List<string> { "en_us", "pt_br" };

        // First-run values are what each area's Restart() leaves.
        ForestArea forest = AddArea<ForestArea>(Area.Name.Forest, 0);
        // Only Forest starts scouted and colonized, and Farm and Residential start accessible.
        // Hospital, Mall, Library and the rocket bay start with no flag set; AreaTests checks that
        // clicking Hospital opens nothing.
        forest.accessible = forest.scouted = forest.colonized = true;
        AddArea<FarmArea>(Area.Name.Farm, 1).accessible = true;
        AddArea<ResidentialArea>(Area.Name.Residential, 2).accessible = true;
        AddArea<HospitalArea>(Area.Name.Hospital, 3);
        AddArea<MallArea>(Area.Name.Mall, 4);
        AddArea<LibraryArea>(Area.Name.Library, 5);
        RocketBayArea rocketBay = AddArea<RocketBayArea>(Area.Name.Rocket, 6);
        // The rocket model is a child of the rocket bay area and starts inactive.
        rocketBay.rocket = Obj("RocketModel", rocketBay.transform);
        rocketBay.rocket.AddComponent<Image>();
        rocketBay.rocket.SetActive(false);

        Transform canvas = Canvas().transform;

        ResourcesManager.Tipo[] tipos = { ResourcesManager.Tipo.Food, ResourcesManager.Tipo.Scrap, ResourcesManager.Tipo.Science,
            ResourcesManager.Tipo.Bananas, ResourcesManager.Tipo.People, ResourcesManager.Tipo.Happiness };
        // There is one icon and one number per resource, 180 apart starting from x -450: Food (i =
        // 0) sits at -450 and Happiness (i = 5) at 450. Icons are at y 900 and numbers 50 lower.
        // Each number object is named after its resource, e.g. Food, and carries both the number
        // indicator and a ResourceWatcher whose seconds field is 0.3.
        for (int i = 0; i < tipos.Length; i++)
        {
            GameObject icon = Obj(tipos[i] + "Icon", canvas, -450f + 180f * i, 900f);
            icon.AddComponent<Image>();
            icon.AddComponent<IndicadorCorResource>().recurso = tipos[i];
            GameObject number = Obj(tipos[i].ToString(), canvas, -450f + 180f * i, 850f);
            number.AddComponent<Text>();
            number.AddComponent<IndicadorNumeroResource>().recurso = tipos[i];
            ResourceWatcher watcher = number.AddComponent<ResourceWatcher>();
            watcher.tipo = tipos[i];
            watcher.seconds = 0.3f;
        }

        GameObject road = Obj("RoadFill", canvas, 0f, -900f);
        road.AddComponent<Image>();
        RoadFill roadFill = road.AddComponent<RoadFill>();
        // The flash image is a child of the road and starts as Color.clear, fully transparent.
        GameObject flash = Obj("RoadFlash", road.transform);
        roadFill.back = flash.AddComponent<Image>();
        roadFill.back.color = Color.clear;

        GameObject panel = Obj("EventPanel", canvas);
        panel.tag = "EventUI";
        // It covers the map while open; the menu stays on top of it.
        Size(panel, Screen.width, Screen.height);
        panel.AddComponent<Image>();
        EventUI eventUI = panel.AddComponent<EventUI>();
        // The panel starts at posClosed, (0, -3000), far below posOpen at (0, 0).
        eventUI.posOpen = new Vector2(0f, 0f);
        eventUI.posClosed = new Vector2(0f, -3000f);
        ((RectTransform)panel.transform).anchoredPosition = eventUI.posClosed;

        GameObject title = Obj("EventTitle", panel.transform, 0f, 700f);
        title.AddComponent<Image>();
        title.AddComponent<TituloEvento>();
        Label(title.transform, "Area", null);

        GameObject monkey = Obj("Monkey", panel.transform, 0f, 350f);
        Image monkeyImage = monkey.AddComponent<Image>();
        monkeyImage.sprite = Blank("Chimpanzee0None");
        MonkeyImage poke = monkey.AddComponent<MonkeyImage>();
        // The Poke listener is added only after MonkeyImage exists, because the method group needs
        // the component. The balloon is the stop_poking label 200 above the monkey; it gets an
        // AutoFader with tempo 2 and starts inactive. EventTests finds it gone 2.5 seconds after
        // the fifth poke.
        monkey.AddComponent<Button>().onClick.AddListener(poke.Poke);
        poke.StopPokingBalao = Label(panel.transform, "Monkey says", "stop_poking", 0f, 550f).gameObject;
        poke.StopPokingBalao.AddComponent<AutoFader>().tempo = 2f;
        poke.StopPokingBalao.SetActive(false);

        // The event text label has no key, so no LocalizedText is added to it.
        Label(panel.transform, "Event", null).gameObject.AddComponent<FalaText>();
        Obj("Options", panel.transform, 0f, -400f).AddComponent<OpcoesEvento>();

        GameObject idles = Obj("IdleMonkeys", canvas, 400f, 750f);
        idles.AddComponent<IndicadorIdles>();
        Label(idles.transform, "Idle monkeys", null);

        GameObject menu = Obj("Menu", canvas, 300f, 780f);
        MenuButton menuButton = menu.AddComponent<MenuButton>();
        // The events button hands its own Image to ImageButtonAutoChanger along with two sprites.
        // EventTests expects the Map sprite while the events are shown and Question on the map.
        Button events = Btn(menu.transform, "EventsMap", "menu.events_map", -200f, 0f, menuButton.MapEventClick);
        ImageButtonAutoChanger changer = events.gameObject.AddComponent<ImageButtonAutoChanger>();
        changer.image = events.GetComponent<Image>();
        changer.imageQuestion = Blank("Question");
        changer.imageMap = Blank("Map");
        // Settings hides the areas first and then calls SettingsClick. In the Settings scene, OK
        // and Back show the areas again before SettingsOk and SettingsBack run.
        Btn(menu.transform, "Settings", "menu.settings", 0f, 0f, () => menuButton.SetAreasActive(false), menuButton.SettingsClick);
        Btn(menu.transform, "Market", "menu.market", 200f, 0f, menuButton.MarketClick);
    }

    static T AddArea<T>(Area.Name name, int index) where T : Area, new()
    {
        // Areas are root objects at half the screen width, stacked down from y 1500 by 150 per
        // index: Forest (0) at 1500, Farm (1) at 1350, rocket bay (6) at 600. Each one is a button
        // whose click calls OpenOptions, and its label uses the area name as its key.
        GameObject go = Obj(name.ToString(), null, Screen.width / 2f, 1500f - 150f * index);
        go.AddComponent<Image>();
        T area = go.AddComponent<T>();
        go.AddComponent<Button>().onClick.AddListener(area.OpenOptions);
        Label(go.transform, name.ToString(), name.ToString());
        return area;
    }

    static void Settings()
    {
        Transform canvas = CanvasWithBackground();
        Label(canvas, "Settings", "settings.title", 0f, 850f);
        Label(canvas, "Language", "settings.language", 0f, 750f);
        // Previous and Next are children of the selector and call PrevIdioma and NextIdioma on it.
        LanguageSelector selector = Obj("LanguageSelector", canvas, 0f, 650f).AddComponent<LanguageSelector>();
        Btn(selector.transform, "Previous", "settings.previous", -200f, 0f, selector.PrevIdioma);
        Btn(selector.transform, "Next", "settings.next", 200f, 0f, selector.NextIdioma);

        MenuButton menuButton = Obj("Menu", canvas, 0f, -850f).AddComponent<MenuButton>();
        Btn(menuButton.transform, "OK", "ok", -200f, 0f, () => menuButton.SetAreasActive(true), menuButton.SettingsOk);
        Btn(menuButton.transform, "Back", "settings.back", 200f, 0f, () => menuButton.SetAreasActive(true), menuButton.SettingsBack);

        // The wipe button is created with no listener. Its WipeDataDialog component is added and
        // given the canvas as parent before WipeData is wired to the click.
        Button wipe = Btn(canvas, "WipeData", "settings.wipe_data", 0f, -700f);
        WipeDataDialog wipeData = wipe.gameObject.AddComponent<WipeDataDialog>();
        wipeData.parent = canvas;
        wipe.onClick.AddListener(wipeData.WipeData);

        Label(canvas, "FAQ", "faq.title", 0f, 500f);
        GameObject scroll = Obj("FaqScroll", canvas, 0f, -100f);
        Size(scroll, 1000f, 1000f);
        GameObject content = Obj("FaqContent", scroll.transform);
        AutoScroller scroller = content.AddComponent<AutoScroller>();
        // The entries sit 150 apart inside FaqContent: food at 0, areas at -150, happiness at
        // -300, rocket at -450. Only food starts open. The AutoScroller holds food as otherFaq and
        // happiness as firstFaq.
        scroller.otherFaq = FaqEntry(content.transform, "faq.food", 0f, true);
        FaqEntry(content.transform, "faq.areas", -150f, false);
        scroller.firstFaq = FaqEntry(content.transform, "faq.happiness", -300f, false);
        FaqEntry(content.transform, "faq.rocket", -450f, false);
    }

    /// <summary>
    /// The question and the answer each get a LocalizedText with no key set; the keys are kept on
    /// FaqEntry instead. The answer key is the question key plus _answer, e.g. faq.food_answer. The
    /// question text is the clickable part, tagged FaqButton and calling TogglePanel. The answer
    /// sits 60 below it and starts active only when open is true.
    /// </summary>
    static RectTransform FaqEntry(Transform parent, string key, float y, bool open)
    {
        GameObject go = Obj(key, parent, 0f, y);
        FaqEntry entry = go.AddComponent<FaqEntry>();
        entry.nameKey = key;
        entry.contentKey = key + "_answer";
        Text question = Label(go.transform, "Question", null);
        question.gameObject.tag = "FaqButton";
        question.gameObject.AddComponent<LocalizedText>();
        question.gameObject.AddComponent<Button>().onClick.AddListener(entry.TogglePanel);
        GameObject arrow = Obj("Arrow", go.transform, -450f, 0f);
        entry.arrow = arrow.AddComponent<Image>();
        entry.panel = Label(go.transform, "Answer", null, 0f, -60f).gameObject;
        entry.panel.AddComponent<LocalizedText>();
        entry.panel.SetActive(open);
        return (RectTransform)go.transform;
    }

    static void Victory()
    {
        Transform canvas = CanvasWithBackground();
        // The scene makes its own camera, which is handed to every story TextFader.
        Camera cam = Obj("Camera", null).AddComponent<Camera>();

        // The score panel, the score text and the restart button all start as Color.clear.
        GameObject scorePanel = Obj("ScorePanel", canvas, 0f, -600f);
        scorePanel.AddComponent<Image>().color = Color.clear;
        scorePanel.AddComponent<Fader>().speed = 5f;
        Text score = Label(scorePanel.transform, "Score", null, 0f, 100f);
        score.color = Color.clear;
        score.gameObject.AddComponent<ScoreText>();

        GameObject ending = Obj("EndingScroll", canvas);
        // The ending strip is twice the screen width. The three story labels sit at x -1400, -1100
        // and -800, each clear and each with a TextFader of speed 2.
        Size(ending, Screen.width * 2f, Screen.height);
        EndingScroll scroll = ending.AddComponent<EndingScroll>();
        scroll.speed = 1080f;
        scroll.panel = scorePanel;
        string[] story = { "victory.lift_off", "victory.new_home", "victory.again" };
        for (int i = 0; i < story.Length; i++)
        {
            Text text = Label(ending.transform, "Story", story[i], -1400f + 300f * i, 0f);
            text.color = Color.clear;
            TextFader fader = text.gameObject.AddComponent<TextFader>();
            fader.speed = 2f;
            fader.cam = cam;
        }

        Button restart = Btn(scorePanel.transform, "Restart", "victory.restart", 0f, -100f, scroll.Restart);
        restart.GetComponent<Image>().color = Color.clear;
        restart.GetComponentInChildren<Text>().color = Color.clear;
    }

    /// <summary>
    /// A dialog is a root object with two parts. The first is a full-screen Close button acting as
    /// backdrop, whose click calls ClosePanel on the PanelBackdrop added to it. The second is an
    /// empty Panel child, returned through out for the caller's contents.
    /// </summary>
    static GameObject Dialog(string name, out Transform panel)
    {
        GameObject root = Obj(name, null);
        root.AddComponent<Image>();
        Button close = Btn(root.transform, "Close", "close", 0f, 0f);
        Size(close.gameObject, Screen.width, Screen.height);
        close.onClick.AddListener(close.gameObject.AddComponent<PanelBackdrop>().ClosePanel);
        panel = Obj("Panel", root.transform).transform;
        return root;
    }

    static GameObject AreaOptions()
    {
        Transform panel;
        GameObject root = Dialog("AreaOptions", out panel);
        Text title = Label(panel, "Area", null, 0f, 600f);
        title.gameObject.AddComponent<TituloArea>().text = title;

        // The actions run down the panel from y 400 in steps of 150: Scout, Explore, Colonize,
        // Upgrade, Unique, Cancel. Scout, Explore and Upgrade get cost 2; Colonize, Unique and
        // Cancel get 0. Upgrade and Unique show Food, Scrap, Science and People costs, Scout,
        // Explore and Colonize show only People, and Cancel shows none.
        ResourcesManager.Tipo[] upgradeCosts = { ResourcesManager.Tipo.Food, ResourcesManager.Tipo.Scrap, ResourcesManager.Tipo.Science, ResourcesManager.Tipo.People };
        ResourcesManager.Tipo[] people = { ResourcesManager.Tipo.People };
        AreaAction(panel, "Scout", "area.scout", 2, people, 400f, b => b.Scout);
        AreaAction(panel, "Explore", "area.explore", 2, people, 250f, b => b.Explore).gameObject.tag = "ExploreButton";
        AreaAction(panel, "Colonize", "area.colonize", 0, people, 100f, b => b.Colonize).isColonize = true;
        AreaAction(panel, "Upgrade", "area.upgrade", 2, upgradeCosts, -50f, b => b.Upgrade).isUpgrade = true;
        AreaAction(panel, "Unique", null, 0, upgradeCosts, -200f, b => b.Unique).isUnique = true;
        // Cancelling also closes the dialog, as its backdrop does.
        AreaButton cancel = AreaAction(panel, "Cancel", "area.cancel", 0, new ResourcesManager.Tipo[0], -350f, b => b.Cancel);
        // Passing true makes GetComponentInChildren search inactive children too, so the Close
        // button's PanelBackdrop is found whether or not that button is active.
        cancel.GetComponent<Button>().onClick.AddListener(root.GetComponentInChildren<PanelBackdrop>(true).ClosePanel);
        return root;
    }

    /// <summary>
    /// action turns the new AreaButton into its handler (b =&gt; b.Scout gives areaButton.Scout),
    /// so the listener can only be added once the component exists. Each cost type gets an
    /// IconUpgrade child and a TextUpgrade child, both pointing at the button. People is named
    /// Monkeys needed and the other types are named with cost appended, e.g. Food cost, matching
    /// the labels AreaTests reads. unique is true only on the button named Unique.
    /// </summary>
    static AreaButton AreaAction(Transform panel, string name, string key, int cost, ResourcesManager.Tipo[] costs, float y, System.Func<AreaButton, UnityAction> action)
    {
        // With no key (the unique action) Area.OpenOptions writes the label.
        Button button = Btn(panel, name, key, 0f, y);
        AreaButton areaButton = button.gameObject.AddComponent<AreaButton>();
        areaButton.cost = cost;
        button.onClick.AddListener(action(areaButton));
        foreach (ResourcesManager.Tipo tipo in costs)
        {
            string costName = tipo == ResourcesManager.Tipo.People ? "Monkeys needed" : tipo + " cost";
            GameObject icon = Obj(costName + " icon", button.transform);
            icon.AddComponent<Image>();
            IconUpgrade iconUpgrade = icon.AddComponent<IconUpgrade>();
            iconUpgrade.button = button.gameObject;
            iconUpgrade.tipo = tipo;
            iconUpgrade.unique = areaButton.name == "Unique";
            TextUpgrade textUpgrade = Obj(costName, button.transform).AddComponent<TextUpgrade>();
            textUpgrade.gameObject.AddComponent<Text>();
            textUpgrade.button = button.gameObject;
            textUpgrade.tipo = tipo;
            textUpgrade.unique = iconUpgrade.unique;
        }
        return areaButton;
    }

    /// <summary>
    /// The dialog's panel is renamed Groups; nothing else is added to it here.
    /// </summary>
    static GameObject PanelCharSelect()
    {
        Transform holder;
        GameObject root = Dialog("PanelCharSelect", out holder);
        holder.name = "Groups";
        return root;
    }

    /// <summary>
    /// Both variants carry a PartySelectButton, calling Select or Cancel. Only the select variant
    /// is tagged CharButton, which is how AreaTests tells group buttons apart from Cancel. The
    /// Group label has no key, while the cancel variant's label uses the cancel key.
    /// </summary>
    static GameObject CharButton(bool select)
    {
        GameObject go = Obj(select ? "CharButton" : "CharCancelButton", null);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        PartySelectButton party = go.AddComponent<PartySelectButton>();
        if (select)
        {
            go.tag = "CharButton";
            button.onClick.AddListener(party.Select);
            Label(go.transform, "Group", null);
        }
        else
        {
            button.onClick.AddListener(party.Cancel);
            Label(go.transform, "Cancel", "cancel");
        }
        return go;
    }

    static GameObject OptionButton()
    {
        GameObject go = Obj("OptionButton", null);
        go.AddComponent<Image>();
        OptionButton option = go.AddComponent<OptionButton>();
        go.AddComponent<Button>().onClick.AddListener(option.Click);
        Label(go.transform, "Option", null);
        return go;
    }

    /// <summary>
    /// Both screens are full-screen covers that start clear, with GameOver speed 0.05; win is true
    /// only for RestartScreen.
    /// </summary>
    static GameObject GameOverScreen(bool win)
    {
        GameObject go = Cover(win ? "RestartScreen" : "GameOverScreen", null);
        go.GetComponent<Image>().color = Color.clear;
        GameOver gameOver = go.AddComponent<GameOver>();
        gameOver.speed = 0.05f;
        gameOver.win = win;
        return go;
    }

    /// <summary>
    /// Cancel closes through CloseDialog, whereas the other backdrops use ClosePanel. Confirm calls
    /// WipeDataConfirm on the dialog's own WipeDataDialog.
    /// </summary>
    static GameObject WipeDataDialog()
    {
        GameObject go = Cover("WipeDataDialog", null);
        WipeDataDialog dialog = go.AddComponent<WipeDataDialog>();
        Label(go.transform, "Wipe data", "settings.wipe_question", 0f, 100f);
        Btn(go.transform, "Confirm", "settings.wipe_confirm", -200f, 0f, dialog.WipeDataConfirm);
        Button cancel = Btn(go.transform, "Cancel", "cancel", 200f, 0f);
        cancel.onClick.AddListener(cancel.gameObject.AddComponent<PanelBackdrop>().CloseDialog);
        return go;
    }

    /// <summary>
    /// Every sign has lerpSpeed 0.1; only up differs between them.
    /// </summary>
    static GameObject Sign(bool up)
    {
        GameObject go = Obj("Sign", null);
        go.AddComponent<Image>();
        PlusMinusSign sign = go.AddComponent<PlusMinusSign>();
        sign.lerpSpeed = 0.1f;
        sign.up = up;
        return go;
    }

    /// <summary>
    /// Page runs inside the lambda handed to Engine.Prefab, which captures nextPage. path stays
    /// null except for the welcome page.
    /// </summary>
    static GameObject PageBefore(GameObject nextPage, string key, string buttonKey, System.Func<Tutorial, UnityAction> action, string path = null)
    {
        return Engine.Prefab(path, () => Page(key, buttonKey, action, nextPage));
    }

    /// <summary>
    /// The marker runs right after nextPage is set and raises one flag, such as lastWelcome or
    /// resetIntro. Cover adds no children and the text label is made before the button, so the
    /// label is always child 0, which ResetIntro relies on. The button's only listener is action
    /// applied to this page's Tutorial, e.g. t =&gt; t.Next.
    /// </summary>
    static GameObject Page(string key, string buttonKey, System.Func<Tutorial, UnityAction> action, GameObject nextPage, System.Action<Tutorial> marker = null)
    {
        GameObject go = Cover("Tutorial", null);
        Tutorial tutorial = go.AddComponent<Tutorial>();
        tutorial.nextPage = nextPage;
        if (marker != null) marker(tutorial);
        Label(go.transform, "Tutorial", key, 0f, 100f);
        Btn(go.transform, "TutorialButton", buttonKey, 0f, -100f, action(tutorial));
        return go;
    }

    // Its text is the try count that ResetText writes.
    static GameObject ResetIntro()
    {
        // With a null key, no LocalizedText is added to child 0 before ResetText is added to it.
        GameObject go = Page(null, "tut.lets_go", t => t.Next, null, t => t.resetIntro = true);
        go.transform.GetChild(0).gameObject.AddComponent<ResetText>();
        return go;
    }
}
