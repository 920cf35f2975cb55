/*
 * Lets the game's scripts run in a console by playing the part of Unity's scenes and of a player's
 * hands. The static constructor registers two scenes. Boot loads scene 0 and runs frames, and
 * building kbc creates every object the scripts expect, fills their fields and records in taps
 * which handler each command word calls. Do turns a typed word into a key press, a text entry or a
 * tap on the first reachable button for that word, then runs frames. Screen reads the same widgets
 * back as text. Shown and Reachable decide both what is visible and what can be tapped, from
 * active flags, x scale, enabled flags and colliders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game's scripts: registers the boot scene and "kbc", builds their
/// objects from the game's classes with the fields the scripts read, turns typed commands into a
/// player's taps and keys, runs the frames and tells what is on screen.
/// </summary>
public static class Host
{
    /// <summary>
    /// Length of one frame in seconds; Run divides by it, so five seconds come to about 300 frames.
    /// </summary>
    const float step = 1 / 60f;
    /// <summary>
    /// Ladder amounts from stage 1 to 15: index i labels rung i + 1, so prizes[0] is the first
    /// stage's prize and prizes[14] the top one.
    /// </summary>
    static readonly string[] prizes = { "5000", "10,000", "20,000", "40,000", "80,000", "1,60,000", "3,20,000",
        "6,40,000", "12,50,000", "25,00,000", "50,00,000", "1,00,00,000", "3,00,00,000", "5,00,00,000", "7,00,00,000" };
    /// <summary>
    /// Maps each command word to every button registered for it, in build order. One word can name
    /// several buttons, such as back on the options and profile panels, and Do takes the first one
    /// that can be reached.
    /// </summary>
    static Dictionary<string, List<(Behaviour button, Action handler)>> taps = new Dictionary<string, List<(Behaviour, Action)>>();
    /// <summary>
    /// Kept so Screen can name the clip each holds: music sits on the SoundManager object and
    /// effects on the camera.
    /// </summary>
    static AudioSource music, effects;

    /// <summary>
    /// Registration order fixes the level numbers: boot is level 0 and kbc level 1, which
    /// LoadLevel(0) below and the tests' check of loadedLevel rely on.
    /// </summary>
    static Host()
    {
        Engine.AddScene("boot", () => new GameObject("LoadMainScene").AddComponent<LoadMainScene>());
        Engine.AddScene("kbc", BuildKbc);
    }

    public static void Boot()
    {
        // The load only takes effect at the end of the first frame Run plays; the later frames let
        // the boot scene's scripts act, and the tests expect level 1 to be loaded afterwards.
        Application.LoadLevel(0);
        Run(5);
    }

    static void Run(float seconds)
    {
        for (int i = 0; i < seconds / step; i++)
            Engine.Frame(step);
    }

    /// <summary>
    /// Creates a named object under parent, or at the root when parent is null, and adds one
    /// component of type T.
    /// </summary>
    static T Widget<T>(string name, Component parent, bool active = true) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        // Deactivating before AddComponent means a hidden widget's scripts are not awoken until it
        // is activated, while an active widget is awoken inside AddComponent, before the caller
        // sets any of its fields.
        gameObject.SetActive(active);
        return gameObject.AddComponent<T>();
    }

    static UIButton Button(string command, Component parent, Action handler)
    {
        var button = Widget<UIButton>(command, parent);
        Tap(command, button, handler);
        return button;
    }

    /// <summary>
    /// Appends rather than replaces, so a second button under an existing word is tried only when
    /// the earlier ones are unreachable.
    /// </summary>
    static void Tap(string command, Behaviour button, Action handler)
    {
        if (!taps.ContainsKey(command))
            taps[command] = new List<(Behaviour, Action)>();
        taps[command].Add((button, handler));
    }

    static UILabel Label(string name, Component parent, string text = null)
    {
        var label = Widget<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The tap target is a UIButton on a sprite that also carries a Collider, while the value
    /// returned is the sprite's child label, which holds the option text.
    /// </summary>
    static UILabel Option(string command, Component parent, Action handler)
    {
        var button = Widget<UISprite>("option " + command, parent);
        button.gameObject.AddComponent<Collider>();
        Tap(command, button.gameObject.AddComponent<UIButton>(), handler);
        return Label("label", button);
    }

    /// <summary>
    /// Lifeline and twitter buttons get an Animator, whose last trigger Screen shows for twitter.
    /// </summary>
    static UIButton Lifeline(string command, Component parent, Action handler)
    {
        var button = Button(command, parent, handler);
        button.gameObject.AddComponent<Animator>();
        return button;
    }

    static void BuildKbc()
    {
        // Each kbc load rebuilds every widget, so entries from a previous load must go; otherwise
        // they would point at objects no longer in the scene.
        taps.Clear();
        var sound = Widget<SoundManager>("SoundManager", null);
        music = sound.gameObject.AddComponent<AudioSource>();
        // Gives every public AudioClip field of SoundManager a clip named after the field, so the
        // clip a source holds can be told by that name, as the tests do with gamePlayClip.
        foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });
        var camera = Widget<Camera>("Main Camera", null);
        effects = camera.gameObject.AddComponent<AudioSource>();
        Widget<QuestionAndAnswers>("QuestionAndAnswers", null);
        var manager = Widget<QuestionAndAnswersManager>("QuestionAndAnswersManager", null);
        Widget<AppodealDemo>("AppodealDemo", null);

        var ui = Widget<UIManager>("UI Root", null);
        var home = ui.gameObject.AddComponent<HomeScreenUI>();
        ui.cameraMain = camera;
        ui.questionAndAnswerManager = manager.gameObject;

        home.homeSprite = Widget<UISprite>("homeSprite", ui);
        Button("start", home.homeSprite, home.OnStart);
        Button("options", home.homeSprite, home.OnOptions);
        Button("profile", home.homeSprite, home.OnProfile);
        Button("quit", home.homeSprite, home.OnQuit);
        ui.twitter = Lifeline("twitter", home.homeSprite, ui.twitterSelect);

        home.mainPanel = Widget<UIPanel>("mainPanel", ui, false);
        manager.priceMoneyLabel = Label("priceMoneyLabel", home.mainPanel);
        Button("money", home.mainPanel, ui.OnMoneyButtonClick);
        ui.priceMoneyParent = Widget<TweenScale>("ladder", home.mainPanel);
        // TweenScale.from defaults to a zero vector, so the ladder starts at x scale 0, which
        // Shown treats as hidden; PlayForward sets it to 1.
        ui.priceMoneyParent.transform.localScale = ui.priceMoneyParent.from;
        // Close taps the ladder itself: it has no Collider, so it is reachable whenever it is
        // unfolded and enabled.
        Tap("close", ui.priceMoneyParent, ui.OnMoneyPanel);
        // Rungs are named ladder 1 to ladder 15 and carry the rupee sign, so the first reads ₹
        // 5000.
        ui.priceMoneyArray = prizes.Select((prize, i) => Label("ladder " + (i + 1), ui.priceMoneyParent, "₹ " + prize)).ToArray();

        ui.queAnsPanel = Widget<UIPanel>("queAnsPanel", home.mainPanel);
        var check = ui.queAnsPanel.gameObject.AddComponent<CheckForTrueOrFalse>();
        ui.questionString = Label("questionString", ui.queAnsPanel);
        ui.opt1 = Option("a", ui.queAnsPanel, check.checkForAisTrue);
        ui.opt2 = Option("b", ui.queAnsPanel, check.checkForBisTrue);
        ui.opt3 = Option("c", ui.queAnsPanel, check.checkForCisTrue);
        ui.opt4 = Option("d", ui.queAnsPanel, check.checkForDisTrue);

        ui.life5050 = Lifeline("5050", home.mainPanel, ui.lifeLine5050);
        ui.lifeAud = Lifeline("poll", home.mainPanel, ui.lifeLineAudiencePoll);
        ui.lifePhone = Lifeline("phone", home.mainPanel, ui.lifeLinePhoneFriend);
        ui.lifePhone.gameObject.AddComponent<TweenScale>();
        ui.lifeChangeQue = Lifeline("change", home.mainPanel, ui.lifeLineChangeQuestion);
        ui.lifePhoneAnswer = Widget<UIButton>("lifePhoneAnswer", home.mainPanel, false);
        ui.lifePhoneAnswer.gameObject.AddComponent<Animator>();
        ui.lifePhoneAnswer.gameObject.AddComponent<TweenScale>();
        ui.lifePhoneAnswerLabel = Label("lifePhoneAnswerLabel", ui.lifePhoneAnswer);

        ui.descriptionSprite = Widget<UISprite>("descriptionSprite", home.mainPanel, false);
        ui.victoryPriceSprite = Label("victoryPriceSprite", ui.descriptionSprite);
        ui.resultDesc = Label("resultDesc", ui.descriptionSprite);
        Button("next", ui.descriptionSprite, ui.resetAlphas);

        ui.audiencePollPanel = Widget<UIButton>("audiencePollPanel", home.mainPanel, false);
        // Twelve sprites in the order poll A1, A2, A3, B1 and so on to D3, three for each option
        // letter.
        ui.audiencePoll = "ABCD".SelectMany(option => "123", (option, n) => new Sprite { name = "poll " + option + n }).ToArray();
        ui.phonePanel = Widget<UIButton>("phonePanel", home.mainPanel, false);
        ui.phoneCalling = new Sprite { name = "phoneCalling" };
        ui.connectingLable = Label("connectingLable", ui.phonePanel, "Connecting...");
        ui.connectingLable.gameObject.SetActive(false);

        ui.surityPanel = Widget<UIPanel>("surityPanel", ui, false);
        ui.requestString = Label("requestString", ui.surityPanel);
        Button("yes", ui.surityPanel, ui.onSurityYes);
        Button("no", ui.surityPanel, ui.onSurityNo);

        home.optPanel = Widget<UIPanel>("optPanel", ui, false);
        home.audioToggle = Widget<UIToggle>("audioToggle", home.optPanel);
        Tap("audio", home.audioToggle, home.OnAudio);
        home.audioToggle2 = Widget<UIToggle>("audioToggle2", home.optPanel);
        Button("back", home.optPanel, home.OnBackFromOpt);

        home.profilePanel = Widget<UIPanel>("profilePanel", ui, false);
        home.playerName = Label("playerName", home.profilePanel);
        home.score = Label("score", home.profilePanel);
        home.life5050 = Widget<UISprite>("life5050", home.profilePanel);
        home.lifeAud = Widget<UISprite>("lifeAud", home.profilePanel);
        home.lifePhone = Widget<UISprite>("lifePhone", home.profilePanel);
        home.lifeChange = Widget<UISprite>("lifeChange", home.profilePanel);
        home.playerProfileTextBox = Widget<UIInput>("playerProfileTextBox", home.profilePanel);
        home.playerProfileTextBox.label = home.playerName;
        // The name box starts disabled and with its collider off, so the name command reaches
        // nothing unless both are turned on again.
        home.playerProfileTextBox.enabled = false;
        home.playerProfileTextBox.gameObject.AddComponent<Collider>().enabled = false;
        Button("back", home.profilePanel, home.OnBackFromProfile);
    }

    static bool Shown(Component widget)
    {
        // Walks from the widget up to the root; any inactive object or x scale of 0 on the way
        // hides it, so an option label is hidden whenever queAnsPanel or mainPanel is off.
        for (var t = widget.transform; t != null; t = t.parent)
            if (!t.gameObject.activeSelf || t.localScale.x == 0)
                return false;
        return true;
    }

    static bool Reachable(Behaviour button)
    {
        var collider = button.GetComponent<Collider>();
        // A button without a Collider counts as reachable when shown and enabled; with one, the
        // collider must be enabled too.
        return Shown(button) && button.enabled && (collider == null || collider.enabled);
    }

    /// <summary>
    /// Carries out one typed command as a player's tap or key, then runs five seconds of frames.
    /// Returns false when the command reached nothing.
    /// </summary>
    public static bool Do(string line)
    {
        // Splits at the first space only, so "name Ravi Kumar" gives the word name and the text
        // Ravi Kumar.
        string[] words = line.Trim().Split(' ', 2);
        bool done = true;
        if (words[0] == "esc")
        {
            Engine.Frame(step, KeyCode.Escape);
        }
        else if (words[0] == "name")
        {
            var box = HomeScreenUI.instance.playerProfileTextBox;
            // The name is written straight into the box's label rather than typed into the
            // UIInput.
            done = Reachable(box);
            if (done)
                box.label.text = words.Length > 1 ? words[1] : "";
            else
                Console.WriteLine("The name box is off.");
        }
        else if (taps.TryGetValue(words[0], out var buttons))
        {
            // FirstOrDefault on a tuple list yields (null, null) when no button is reachable,
            // which the next line detects.
            var target = buttons.FirstOrDefault(b => Reachable(b.button));
            done = target.button != null;
            if (done)
            {
                // A frame with the left mouse button down comes before the handler, so scripts
                // that watch for any click in Update see the tap too.
                Engine.Frame(step, mouseDown: true);
                target.handler();
            }
            else
                Console.WriteLine("There is nothing to tap there.");
        }
        else
        {
            // An unknown word lists every command and returns at once, without running frames.
            Console.WriteLine("Commands: " + string.Join(", ", taps.Keys.Concat(new[] { "name TEXT", "esc" })));
            return false;
        }
        // Every known command, even one that reached nothing, is followed by five seconds of
        // frames so coroutines and timed waits can finish before the screen is read.
        Run(5);
        return done;
    }

    public static string Screen()
    {
        var ui = UIManager.instance;
        var home = HomeScreenUI.instance;
        var screen = new StringBuilder();
        if (Shown(home.homeSprite))
            screen.AppendLine("Home: start, options, profile, quit, twitter (" + ui.twitter.GetComponent<Animator>().trigger + ")");
        if (Shown(home.mainPanel))
            screen.AppendLine("Prize " + QuestionAndAnswersManager.instance.priceMoneyLabel.text + "   [money]");
        // Lists rungs top prize first and marks one whose alpha is exactly 1; the tests expect the
        // current stage's rung at 1 and the next at 0.3.
        if (Shown(ui.priceMoneyParent))
            for (int i = 14; i >= 0; i--)
                screen.AppendLine((ui.priceMoneyArray[i].alpha == 1 ? "  * " : "    ") + ui.priceMoneyArray[i].text);
        if (Shown(ui.queAnsPanel))
        {
            screen.AppendLine("Q: " + ui.questionString.text);
            screen.AppendLine("  A: " + ui.opt1.text + "   B: " + ui.opt2.text);
            screen.AppendLine("  C: " + ui.opt3.text + "   D: " + ui.opt4.text);
        }
        // Each lifeline shows its name, then its sprite name if any (TrimEnd drops the lone space
        // when normalSprite is null or empty), then (off) when disabled.
        if (Shown(home.mainPanel))
            screen.AppendLine("Lifelines: " + string.Join(", ", new[] { ui.life5050, ui.lifeAud, ui.lifePhone, ui.lifeChangeQue }
                .Select(b => b.gameObject.name + (" " + b.normalSprite).TrimEnd() + (b.enabled ? "" : " (off)"))));
        if (Shown(ui.audiencePollPanel))
            screen.AppendLine("Audience poll: " + ui.audiencePollPanel.normalSprite);
        if (Shown(ui.connectingLable))
            screen.AppendLine(ui.connectingLable.text);
        if (Shown(ui.lifePhoneAnswer))
            screen.AppendLine("Your friend says: " + ui.lifePhoneAnswerLabel.text);
        if (Shown(ui.descriptionSprite))
            screen.AppendLine("Result: " + ui.victoryPriceSprite.text + " - " + ui.resultDesc.text + "   [next]");
        if (Shown(home.optPanel))
            screen.AppendLine("Options: audio toggles " + home.audioToggle.value + ", " + home.audioToggle2.value + "   [audio, back]");
        if (Shown(home.profilePanel))
            screen.AppendLine("Profile: " + home.playerName.text + ", best " + home.score.text + ", lifelines "
                + string.Join(" ", new[] { home.life5050, home.lifeAud, home.lifePhone, home.lifeChange }.Select(s => s.alpha))
                + (home.playerProfileTextBox.enabled ? "   [name TEXT]" : "") + "   [back]");
        if (Shown(ui.surityPanel))
            screen.AppendLine("Dialog: " + ui.requestString.text + "   [yes, no]");
        screen.AppendLine("Music: " + music.clip?.name + "   Effects: " + effects.clip?.name + "   Volume: " + AudioListener.volume);
        return screen.ToString();
    }
}
