// The host: what Unity does beyond the engine stand-in. It builds the game's three scenes in code, as their scene
// files and the Inspector would, then reads commands from standard input, one a line, each followed by one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Runs commands until input ends or Application.Quit sets PlayerLoop.quit; the flag is checked
    /// before each read, so the quitting command still finishes its frame.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>
    /// The order of this array fixes the build indices: MainMenu 0, GamePlay 1, Title 2. LoadLevel
    /// only sets the pending index, so the Frame call is what builds MainMenu and runs its first
    /// Awake, OnEnable, Start and Update.
    /// </summary>
    public static void Start()
    {
        PlayerLoop.scenes = new (string, Action)[] { ("MainMenu", MainMenu), ("GamePlay", GamePlay), ("Title", Title) };
        Application.LoadLevel(0);
        PlayerLoop.Frame();
    }

    public static void Do(string line)
    {
        // Words split on spaces: w[0] is the command and, for most commands, w[1] names an object.
        // Find sees active objects only, so a command on a hidden or missing object fails its when
        // guard and falls to default.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var o = w.Length > 1 ? GameObject.Find(w[1]) : null;
        switch (w.FirstOrDefault())
        {
            // The optional fourth word is the argument: 'send Canvas BtnController play' calls
            // BtnController with "play" on each script of Canvas that has that method.
            case "send" when o: o.SendMessage(w[2], w.Length > 3 ? w[3] : null); break;
            case "set" when o:
                // A Toggle is chosen over a Slider; only the exact word on turns it on, and any
                // other word turns it off.
                if (o.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = w[2] == "on";
                else o.GetComponent<Slider>().value = Number(w[2]);
                break;
            // The name must parse as a KeyCode such as Escape; the press lasts until the end of
            // the frame below, which clears it.
            case "key" when Enum.TryParse(w[1], out KeyCode key): PlayerLoop.Press(key); break;
            case "tap": PlayerLoop.Press(KeyCode.Mouse0); break;
            // Both objects must be active; the first one's scripts get OnTriggerEnter with the
            // second one's Collider, as a physics contact would send it.
            case "trigger" when o && GameObject.Find(w[2]) is GameObject other: o.SendMessage("OnTriggerEnter", other.GetComponent<Collider>()); break;
            case "move" when o: o.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
            case "pref": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
            // Runs seconds × 30 frames in all, the loop starting at 1 because the frame below is
            // the last: 'wait 0.1' rounds to 3, so the loop runs two frames and the closing frame
            // makes three.
            case "wait": for (int i = 1; i < Math.Round(Number(w[1]) * 30); i++) PlayerLoop.Frame(); break;
            case "load": Application.LoadLevel(w[1]); break;
            case "show": Show(); break;
            // Returns before the frame, so an unknown command does not advance time.
            default: Console.WriteLine("unknown command, object or key: " + line); return;
        }
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Invariant culture, so '0.1' parses the same whatever the system's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine($"scene {Application.loadedLevel} {PlayerLoop.scenes[Application.loadedLevel].name}, timeScale {Time.timeScale}");
        // Each active object prints as one line: its name, then the values of the component kinds
        // listed below; other components map to null and are dropped.
        foreach (var o in PlayerLoop.objects.Where(o => o.activeSelf))
            Console.WriteLine(string.Join(" ", o.GetComponents<Component>().Select(c => c switch
            {
                Text t => "text=" + t.text,
                UILabel l => "label=" + l.text,
                GUIText g => "guitext=" + g.text,
                Slider s => "slider=" + s.value,
                Toggle t => "toggle=" + t.isOn,
                Button b => "interactable=" + b.interactable,
                AudioSource a => "playing=" + a.isPlaying,
                Collider => "at " + o.transform.position,
                _ => null
            }).Where(s => s != null).Prepend(o.name)));
        Console.WriteLine("prefs: " + string.Join(" ", PlayerLoop.prefs.Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// During a scene build, an object set inactive here is skipped by Load's Enable pass; its
    /// scripts get Awake and OnEnable only when something activates it later.
    /// </summary>
    static GameObject New(string name, bool active = true)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Each call makes a new object that carries one component of type T.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new() => New(name, active).AddComponent<T>();

    static void MainMenu()
    {
        var ads = Add<AdCaller>("Ads");
        var music = Add<AudioSource>("Music");
        var click = Add<AudioSource>("Click");
        var musicToggle = Add<Toggle>("MusicToggle");
        var soundToggle = Add<Toggle>("SoundToggle");
        var sensitivity = Add<Slider>("Sensitivity");
        var bestKill = Add<Text>("BestKill");
        var dialog = New("SettingsDialog", false);
        var loading = Add<LoadingScreen>("LoadingPanel", false);
        // The loading panel's slider, button and text sit on one object, so the tests read all
        // three through the name LoadingPanel.
        loading.missionLoadingProgressBar = loading.gameObject.AddComponent<Slider>();
        loading.PlayButton = loading.gameObject.AddComponent<Button>();
        loading.loading_text = loading.gameObject.AddComponent<Text>();
        var canvas = Add<UIController>("Canvas");
        canvas.admob = ads;
        canvas.loading_panel = loading.gameObject;
        canvas.Musix = music;
        canvas.sound = click;
        canvas.Tmusic = musicToggle;
        canvas.Sounds = soundToggle;
        canvas.best_kill = bestKill;
        canvas.sensivity_slider = sensitivity;
        canvas.displaydialog = dialog;
    }

    static void GamePlay()
    {
        var ads = Add<AdCaller>("Ads");
        Add<LevelLoader>("Loading");
        var music = Add<AudioSource>("Music");
        var speed = Add<Text>("Speed");
        var kills = Add<Text>("Kills");
        var hud = New("Hud");
        var controls = New("Controls");
        // Both menus start hidden, so their btn scripts wake only when shown, while PauseButton's
        // wakes with the scene.
        var pauseMenu = Add<btn>("PauseMenu", false).gameObject;
        var gameOverMenu = Add<btn>("GameOverMenu", false).gameObject;
        Add<btn>("PauseButton");
        var player = Add<Collider>("Player").gameObject;
        player.AddComponent<ResetAICarPosition>().playerRotation = player;
        // TargetAI starts at z 100 and EnemyAICar at z 50, both tagged AI by Car.
        var target = Car("TargetAI", 100);
        Car("EnemyAICar", 50);
        // No field points at these objects, so their tags are set here.
        Add<GUIText>("RecordCurrent").gameObject.tag = "currKills";
        Add<GUIText>("RecordBest").gameObject.tag = "bestKills";
        Add<GUIText>("RecordKills").gameObject.tag = "kills";
        var controller = Add<GamePlayController>("GameController");
        controller.gameOverPanel = gameOverMenu;
        controller.AiCar = target;
        controller.OurCar = player;
        controller.TotalCarsKilled = Add<UILabel>("TotalCarsKilled");
        controller.BestKills = Add<UILabel>("BestKills");
        // The stats script shares its object, named stats, with an AudioSource, so 'send stats
        // ...' reaches it.
        var stats = Add<AudioSource>("stats").gameObject.AddComponent<stats>();
        stats.menues = new[] { hud, controls, pauseMenu, gameOverMenu };
        stats.AICar = target;
        stats.myCar = player;
        stats.admob = ads;
        stats.speed = speed;
        stats.current_kill = kills;
        stats.music = music;
        stats.btnclick = new AudioClip();
        stats.listner = player;
        stats.musicSource = music.gameObject;
    }

    static GameObject Car(string name, float z)
    {
        var car = Add<Collider>(name).gameObject;
        car.tag = "AI";
        car.transform.position = new Vector3(0, 0, z);
        return car;
    }

    static void Title()
    {
        var start = Add<UIButton>("StartButton");
        var credits = Add<UIButton>("CreditsButton");
        var back = Add<UIButton>("BackButton");
        var sound = Add<UIImageButton>("SoundButton");
        var creditsPanel = New("Credits", false);
        // Loading holds both LevelLoader and LoadLevelOnClick, so one SendMessage to it reaches a
        // method of that name on either.
        Add<LevelLoader>("Loading").gameObject.AddComponent<LoadLevelOnClick>();
        var menu = Add<mainScreen>("TitleMenu");
        menu.btnStartGame = start;
        menu.btnCredits = credits;
        menu.btnBack = back;
        menu.btnSound = sound;
        menu.credits = creditsPanel;
    }
}
