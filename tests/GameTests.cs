using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the scripts do, through the host's commands on the host's scenes; each sets the PlayerPrefs keys it relies on.
public class GameTests
{
    /// <summary>
    /// Receives every Debug.Log, print and Show line, since Debug.Log writes to Console.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        Host.Start();
    }

    /// <summary>
    /// Each command ends with one frame, unless Host.Do rejects it as unknown.
    /// </summary>
    void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command);
    }

    string[] Lines() => log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    /// <summary>
    /// Finds active objects only, so asking for a hidden object's component throws a
    /// NullReferenceException.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// False both for a hidden object and for a missing one, through Object's implicit bool.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);

    [Fact]
    public void MenuStartShowsAdsSetsSensitivityAndFollowsSavedMusicAndSound()
    {
        PlayerPrefs.SetFloat("sensivity", 0);
        PlayerPrefs.SetInt("music", 1);
        PlayerPrefs.SetInt("sound", 0);
        // Cleared just before the load, so the ad lines checked below come from this load and not
        // from the constructor's.
        log.GetStringBuilder().Clear();
        Do("load MainMenu");
        foreach (var line in new[] { "[ad] Unity Ads initialized", "[ad] Heyzap started", "[ad] AdMob banner loaded",
            "[ad] Chartboost interstitial cached at Default", "[ad] Unity ad shown", "[ad] Chartboost interstitial shown at HomeScreen" })
            Assert.Contains(line, Lines());
        // A stored sensitivity of 0 is expected to show as 5, while the stored 3 below stays 3.
        Assert.Equal(5, Get<Slider>("Sensitivity").value);
        Assert.True(Get<AudioSource>("Music").isPlaying);
        Assert.True(Get<Toggle>("MusicToggle").isOn);
        Assert.False(Get<Toggle>("SoundToggle").isOn);

        PlayerPrefs.SetFloat("sensivity", 3);
        PlayerPrefs.SetInt("music", 0);
        PlayerPrefs.SetInt("sound", 1);
        // Loading again rebuilds every object, so fresh scripts read the new prefs and Get finds
        // the new components.
        Do("load MainMenu");
        Assert.Equal(3, Get<Slider>("Sensitivity").value);
        Assert.False(Get<AudioSource>("Music").isPlaying);
        Assert.False(Get<Toggle>("MusicToggle").isOn);
        Assert.True(Get<Toggle>("SoundToggle").isOn);
    }

    [Fact]
    public void MenuButtonsOpenDialogLoadingAndPagesWithClickOnlyWhenSoundIsOn()
    {
        PlayerPrefs.SetInt("sound", 0);
        // No load needed: the constructor left MainMenu running. With sound 0, no click is
        // expected.
        Do("send Canvas BtnController setting");
        Assert.True(Shown("SettingsDialog"));
        Assert.False(Get<AudioSource>("Click").isPlaying);
        Do("send Canvas BtnController ok");
        Assert.False(Shown("SettingsDialog"));

        PlayerPrefs.SetInt("sound", 1);
        // The capitalised word is expected to do nothing, so the dialog stays hidden and no click
        // plays.
        Do("send Canvas BtnController Setting");
        Assert.False(Shown("SettingsDialog"));
        Assert.False(Get<AudioSource>("Click").isPlaying);
        Do("send Canvas BtnController rate", "send Canvas BtnController more");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.racing.shooting.car.chase", Lines());
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", Lines());
        Assert.True(Get<AudioSource>("Click").isPlaying);
        Do("send Canvas BtnController play");
        Assert.True(Shown("LoadingPanel"));
        Assert.Contains("[ad] AdMob interstitial shown", Lines());
    }

    [Fact]
    public void SettingsStoreMusicSoundAndSensitivity()
    {
        // set changes the control and runs a frame; send then makes the script read the new value.
        Do("set MusicToggle on", "send Canvas ToggleMusic");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
        Do("set MusicToggle off", "send Canvas ToggleMusic");
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal("Music: audio paused", Lines().Last());
        Do("set SoundToggle on", "send Canvas ToggleSound");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Do("set SoundToggle off", "send Canvas ToggleSound");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Do("set Sensitivity 3", "send Canvas sensviity_slider");
        Assert.Equal(3, PlayerPrefs.GetFloat("sensivity"));
    }

    [Fact]
    public void MenuShowsBestKillsAndEscapeQuits()
    {
        // pref also runs a frame, and the text is expected to follow the new best within it.
        Do("pref bestKills 12");
        Assert.Equal("12", Get<Text>("BestKill").text);
        Do("key Escape");
        Assert.Equal("Application.Quit", Lines().Last());
    }

    [Fact]
    public void LoadingScreenEnablesPlayAtNinetyPercentAndOpensGamePlayOnPlay()
    {
        Do("send Canvas BtnController play", "wait 0.1");
        var bar = Get<Slider>("LoadingPanel");
        var play = Get<Button>("LoadingPanel");
        Assert.Equal(0.75f, bar.value);
        Assert.False(play.interactable);
        Do("send LoadingPanel ButtonPress Play");
        Assert.Equal(1, bar.value);
        Assert.True(play.interactable);
        Assert.Equal("Play...", Get<Text>("LoadingPanel").text);
        // A second Play keeps scene 0; only the lowercase play below opens GamePlay, index 1.
        Do("send LoadingPanel ButtonPress Play");
        Assert.Equal(0, Application.loadedLevel);
        Do("send LoadingPanel ButtonPress play");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TitleButtonsShowCreditsFlipSoundAndStart()
    {
        Do("load Title", "send CreditsButton OnClick");
        Assert.True(Shown("Credits"));
        Do("send BackButton OnClick");
        Assert.False(Shown("Credits"));
        // Each click flips the sprite name and the stored sound flag: first off, then back on.
        Do("send SoundButton OnClick");
        Assert.Equal("Sound disable", Get<UIImageButton>("SoundButton").normalSprite);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Do("send SoundButton OnClick");
        Assert.Equal("Sound Button", Get<UIImageButton>("SoundButton").normalSprite);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Do("send StartButton OnClick");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TapOnTitleOpensGamePlay()
    {
        // tap presses Mouse0 for its own frame only. The load it requests waits for the next
        // Frame, which wait 0.03 supplies, since 0.9 rounds to 1 and the loop adds none.
        Do("load Title", "tap", "wait 0.03");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void GamePlayRunsTimeAndKeepsTheRecords()
    {
        // Set to 0 first, so the check below shows that loading GamePlay sets it back to 1; the
        // stale currKilled of 4 is likewise expected to reset to 0.
        Time.timeScale = 0;
        PlayerPrefs.SetInt("currKilled", 4);
        PlayerPrefs.SetInt("bestKills", 7);
        Do("load GamePlay");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("currKilled"));
        // A current 8 above the stored best 7 is expected to become the new best and to show in
        // Kills.
        Do("pref currKilled 8", "send stats assigningRecords");
        Assert.Equal(8, PlayerPrefs.GetInt("bestKills"));
        Assert.Equal("8", Get<Text>("Kills").text);
        Do("pref currKilled 3", "send stats assigningRecords");
        Assert.Equal(new[] { "3", "8", "3" }, new[] { "RecordCurrent", "RecordBest", "RecordKills" }.Select(n => Get<GUIText>(n).text));
        Assert.Equal("3", Get<Text>("Kills").text);
    }

    [Fact]
    public void PauseMenuPausesResumesRetriesAndGoesToMain()
    {
        Do("load GamePlay");
        // Cleared after the load, so Assert.Single counts only the interstitial from this pause.
        log.GetStringBuilder().Clear();
        Do("send PauseButton btnAction pause", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseMenu"));
        Assert.Single(Lines(), "[ad] AdMob interstitial shown");
        Do("send PauseMenu btnAction resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseMenu"));
        Do("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseMenu"));
        // retry reloads GamePlay, index 1, with time running and the pause menu hidden again.
        Do("send PauseMenu btnAction retry");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseMenu"));
        Do("key Escape", "send PauseMenu btnAction main");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ReachingTheTargetEndsTheRoundAfterOneSecondAndOtherAICarsDoNot()
    {
        Do("load GamePlay");
        // Created after the load, active, tagged AI and given a collider but no script, so trigger
        // can find it.
        new GameObject("PoliceCar") { tag = "AI" }.AddComponent<Collider>();
        // Touching AI cars other than the target is not expected to end the round. EnemyAICar is
        // expected to move from 50 to 200, and PoliceCar to stay at 0.
        Do("trigger Player PoliceCar", "trigger Player EnemyAICar", "wait 1.1");
        Assert.False(Shown("GameOverMenu"));
        Assert.Equal(0, GameObject.Find("PoliceCar").transform.position.z);
        Assert.Equal(200, GameObject.Find("EnemyAICar").transform.position.z);
        // The trigger's own frame plus 27 from wait 0.9 make 28 frames, about 0.93 s, short of one
        // second; wait 0.1 adds 3 frames and passes it.
        Do("trigger Player TargetAI", "wait 0.9");
        Assert.False(Shown("GameOverMenu"));
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.1");
        Assert.True(Shown("GameOverMenu"));
        Assert.Equal(0, Time.timeScale);
        Do("send GameOverMenu btnAction retry");
        Assert.False(Shown("GameOverMenu"));
        Assert.Equal(1, Time.timeScale);
        Do("trigger Player TargetAI", "wait 1.1", "send GameOverMenu btnAction main");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CollidingWithTheAIEndsTheRoundOnceAndResetsPlaceTheTarget()
    {
        PlayerPrefs.SetInt("bestKills", 9);
        // The round is expected to end at once, pausing time and filling the labels with the
        // current 4 and the stored best 9.
        Do("load GamePlay", "pref currKilled 4", "send GameController AICarCollide");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("GameOverMenu"));
        Assert.Equal("4", Get<UILabel>("TotalCarsKilled").text);
        Assert.Equal("9", Get<UILabel>("BestKills").text);
        // A later change of currKilled is expected to leave the label as it was.
        Do("pref currKilled 6");
        Assert.Equal("4", Get<UILabel>("TotalCarsKilled").text);

        var player = GameObject.Find("Player").transform;
        var target = GameObject.Find("TargetAI").transform;
        player.rotation = new Quaternion(0, 1, 0, 0);
        // With the player at z 20, the target is expected at the player's z plus 100, keeping its
        // own x and y of 3 and 1 and taking the player's rotation.
        Do("move TargetAI 3 1 0", "move Player 0 0 20", "send GameController ResetCarAI");
        Assert.Equal(new Vector3(3, 1, 120), target.position);
        Assert.Equal(player.rotation, target.rotation);
        target.rotation = default;
        // The rotation is cleared first so the copy is seen again; this reset is expected to put
        // the target 150 ahead of the player, at z 170.
        Do("send stats resetTargetCar");
        Assert.Equal(new Vector3(3, 1, 170), target.position);
        Assert.Equal(player.rotation, target.rotation);
    }

    [Fact]
    public void AdCallerShowsEachAdAndAReloadedInterstitialOnEachRequest()
    {
        log.GetStringBuilder().Clear();
        // Five requests are expected to give exactly these seven lines in this order. Each AdMob
        // show is followed by a reload, because the stub's Show clears its loaded flag.
        Do("send Ads HeyzapVdo", "send Ads HeyzapInt", "send Ads AdmobInt", "send Ads ChartboostAd", "send Ads UintyAd");
        Assert.Equal(new[] { "[ad] Heyzap video shown", "[ad] Chartboost interstitial shown at HomeScreen", "[ad] Heyzap interstitial shown",
            "[ad] AdMob interstitial shown", "[ad] AdMob interstitial loaded", "[ad] Chartboost interstitial shown at Default", "[ad] Unity ad shown" }, Lines());
        log.GetStringBuilder().Clear();
        // Setting ShowAd to 1 is expected to bring one interstitial and its reload within the next
        // frames, and to set the key back to 0.
        Do("pref ShowAd 1", "wait 0.1");
        Assert.Equal(new[] { "[ad] AdMob interstitial shown", "[ad] AdMob interstitial loaded" }, Lines());
        Assert.Equal(0, PlayerPrefs.GetInt("ShowAd"));
    }
}
