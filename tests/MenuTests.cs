/*
 * Drives the menu scripts through the World helpers. Each test builds game objects, attaches the
 * script under test, advances frames, then asserts on the active scene, PlayerPrefs keys, static
 * fields and widget state. Shared builders create the mute button with its canvas music, and the
 * level buttons with their locked and unlocked sprites. They store what they create in fields that
 * later asserts read. DirtyRun and AssertRunCleared work as a pair: the first puts each listed
 * static into a non-default state, so the second can show that a menu click reset each one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void SplashLoadsTheMainMenu()
    {
        Load("Splash");
        Add<LoadMenu>(Obj("Loader"));

        // A single frame is enough for the loader to switch scenes, and MainMenu is expected at
        // build index 1.
        Frame();

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Two distinct sprite instances, so Assert.Same can tell which one a script chose; the level
    /// buttons reuse them as locked (off) and unlocked (on).
    /// </summary>
    Sprite on = new Sprite(), off = new Sprite();
    /// <summary>
    /// Assigned by Mute to the canvas music source, so a test can check playback after clicking the
    /// returned button.
    /// </summary>
    AudioSource track;
    Image muteImage;

    /// <summary>
    /// Builds the canvas with its music and menuCanvas script, then the mute button with Image,
    /// Button and MuteButton. Sprites and canvas are wired before any frame runs. Calling it again
    /// overwrites track and muteImage with the new objects.
    /// </summary>
    MuteButton Mute()
    {
        GameObject canvas = Obj("MenuCanvas");
        track = Add<AudioSource>(canvas);
        Add<menuCanvas>(canvas);
        GameObject button = Obj("MuteButton");
        muteImage = Add<Image>(button);
        Add<Button>(button);
        MuteButton mute = Add<MuteButton>(button);
        mute.on = on;
        mute.off = off;
        mute.MenuCanvas = canvas;
        return mute;
    }

    [Fact]
    public void MenuMusicIsOnAtFirstLaunchAndAClickTogglesIt()
    {
        MuteButton mute = Mute();
        // With no saved keys, the first frame writes menuSoundOn = 1 and isFirstTime2 = 0, so a
        // later launch is not treated as the first.
        Frame();
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("menuSoundOn"), PlayerPrefs.GetInt("isFirstTime2")));
        Assert.Same(on, muteImage.sprite);
        Assert.True(track.isPlaying);

        // Each click flips the saved value, and the following frame lets menuCanvas stop or start
        // the music to match: 1 becomes 0 here and returns to 1 below.
        mute.OnClick();
        Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("menuSoundOn"));
        Assert.Same(off, muteImage.sprite);
        Assert.False(track.isPlaying);

        mute.OnClick();
        Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("menuSoundOn"));
        Assert.Same(on, muteImage.sprite);
        Assert.True(track.isPlaying);
    }

    [Fact]
    public void MuteButtonKeepsASavedChoiceAndIgnoresOtherValues()
    {
        // Marking the first launch as done keeps the saved 0 instead of replacing it with 1.
        PlayerPrefs.SetInt("isFirstTime2", 0);
        PlayerPrefs.SetInt("menuSoundOn", 0);
        Mute();
        Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("menuSoundOn"));
        Assert.Same(off, muteImage.sprite);
        Assert.False(track.isPlaying);

        FrameLoop.Reset();
        // A value that is neither 0 nor 1: the button sets no sprite, the click leaves the 2 in
        // place and the music stays off.
        PlayerPrefs.SetInt("menuSoundOn", 2);
        MuteButton mute = Mute();
        Frame();
        mute.OnClick();
        Assert.Null(muteImage.sprite);
        Assert.Equal(2, PlayerPrefs.GetInt("menuSoundOn"));
        Assert.False(track.isPlaying);
    }

    [Fact]
    public void MenuCanvasFollowsTheSettingEveryFrame()
    {
        GameObject canvas = Obj("MenuCanvas");
        AudioSource music = Add<AudioSource>(canvas);
        // menuCanvas reads menuSoundOn each frame, and PlayerPrefs.GetInt returns 0 for an unset
        // key, so music started by hand stops on the first frame.
        Add<menuCanvas>(canvas);
        music.Play();
        Frame();
        Assert.False(music.isPlaying);

        PlayerPrefs.SetInt("menuSoundOn", 1);
        Frame();
        Assert.True(music.isPlaying);

        PlayerPrefs.SetInt("menuSoundOn", 0);
        Frame();
        Assert.False(music.isPlaying);
    }

    /// <summary>
    /// Builds a level button of the given script type with Image and Button and fills the script's
    /// locked and unlocked sprite fields by name. The script comes back through the out parameter
    /// for the reflection calls that follow.
    /// </summary>
    Button LevelButton(Type type, out MonoBehaviour script)
    {
        GameObject go = Obj(type.Name);
        Add<Image>(go);
        Button button = Add<Button>(go);
        script = Add(go, type);
        Set(script, "locked", off);
        Set(script, "unlocked", on);
        return button;
    }

    [Theory]
    [InlineData(typeof(T1L2Button), "L1HH")]
    [InlineData(typeof(T1L3Button), "L1Snare")]
    [InlineData(typeof(T1L4Button), "L1Bass")]
    [InlineData(typeof(T1L5Button), "L1KeyNew")]
    [InlineData(typeof(T1L6Button), "L1Penta")]
    [InlineData(typeof(T2L1Button), "L2Kick")]
    [InlineData(typeof(T2L2Button), "L2HH")]
    [InlineData(typeof(T2L3Button), "L2Snare")]
    [InlineData(typeof(T2L4Button), "L2Bass")]
    [InlineData(typeof(T2L5Button), "L2KeyNew")]
    [InlineData(typeof(T2L6Button), "L2Penta")]
    [InlineData(typeof(T3L1Button), "L3Drums")]
    [InlineData(typeof(T3L2Button), "L3Bass")]
    [InlineData(typeof(T3L3Button), "L3KeyNew")]
    [InlineData(typeof(T3L4Button), "L3Pent")]
    [InlineData(typeof(T4L1Butten), "L4Drums")]
    [InlineData(typeof(T4L2Button), "L4Bass")]
    [InlineData(typeof(T4L3Button), "L4Key")]
    [InlineData(typeof(T4L4Button), "L4Pent")]
    public void ALevelButtonUnlocksOnTheKeyThatWinningThePreviousSceneSaves(Type type, string scene)
    {
        // The dead flags start true so the assert below can show that building a level button
        // clears all three.
        PlayerManagerForKick.dead = PlayerManagerFast.dead = PlayerManagerForKey.dead = true;
        Button button = LevelButton(type, out MonoBehaviour script);
        Frame();
        Assert.False(button.interactable);
        Assert.Same(off, button.image.sprite);
        Assert.False(PlayerManagerForKick.dead || PlayerManagerFast.dead || PlayerManagerForKey.dead);

        // The previous scene's win saves its build index + 1, which is this scene's index.
        Load(scene);
        // The key is named after the loaded scene's own build index; the return to MainMenu and
        // the fresh button make a new Start read it.
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().buildIndex.ToString(), 1);
        Load("MainMenu");
        button = LevelButton(type, out script);
        Frame();
        Assert.True(button.interactable);
        Assert.Same(on, button.image.sprite);

        // OnClick is found by name because the script type is known only as a Type; a frame later
        // the target scene is active.
        script.GetType().GetMethod("OnClick").Invoke(script, null);
        Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EachPlainLockedButtonTakesItsOwnSizeScaleOrRotation()
    {
        Button t1l2 = LevelButton(typeof(T1L2Button), out _);
        Button t3l2 = LevelButton(typeof(T3L2Button), out _);
        // This rotation is expected back at identity after the frame, together with a unit scale.
        t3l2.transform.rotation = Quaternion.Euler(0, 0, 30);
        Button t3l3 = LevelButton(typeof(T3L3Button), out _);
        Frame();

        // Each plain button applies its own locked look: T1L2 gets a 160 by 30 size and a
        // stretched scale, T3L2 a reset rotation, and T3L3 a 0.6, 3.4, 0.6 scale.
        Assert.Equal(new Vector2(160, 30), t1l2.image.rectTransform.sizeDelta);
        Assert.Equal(new Vector3(0.38f, 1.94f, 0.38f), t1l2.transform.localScale);
        Assert.Equal(Quaternion.identity, t3l2.transform.rotation);
        Assert.Equal(new Vector3(1, 1, 1), t3l2.transform.localScale);
        Assert.Equal(new Vector3(0.6f, 3.4f, 0.6f), t3l3.transform.localScale);
    }

    [Fact]
    public void FirstTimeButtonsLockFirstAndTheirKeyUnlocksAfter()
    {
        Button t1l6 = LevelButton(typeof(T1L6Button), out _);
        Frame();
        // On the first run T1L6 locks, sets isFirstTime to 1 and gets a zero image size.
        Assert.False(t1l6.interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstTime"));
        Assert.Equal(new Vector2(0, 0), t1l6.image.rectTransform.sizeDelta);

        // Under the build-index rule of the level-button theory, keys 7 and 18 unlock T1L6 and
        // T4L1; isFirstTime is still 1 afterwards.
        PlayerPrefs.SetInt("7", 1);
        PlayerPrefs.SetInt("18", 1);
        t1l6 = LevelButton(typeof(T1L6Button), out _);
        Button t4l1 = LevelButton(typeof(T4L1Butten), out _);
        Frame();
        Assert.True(t1l6.interactable && t4l1.interactable);
        Assert.Same(on, t4l1.image.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstTime"));
    }

    [Theory]
    [InlineData(typeof(MoveToL1), "L1Kick", 0)]
    [InlineData(typeof(MoveToL2), "PartsL2Test", 3)]
    [InlineData(typeof(MoveToL3), "PartsL3", 3)]
    [InlineData(typeof(MoveToL4), "L4Parts", 3)]
    public void TierButtonsLoadTheirFirstScene(Type type, string scene, int lives)
    {
        // Tier scripts are created from the Type and clicked through reflection;
        // PlayerPrefs.GetInt("PlayerLives") reads back 0 after MoveToL1 and 3 after the others.
        object button = Add(Obj("Start"), type);
        type.GetMethod("OnClick").Invoke(button, null);
        Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(lives, PlayerPrefs.GetInt("PlayerLives"));
    }

    [Fact]
    public void QuitDialogShowsOnEscapeAndResumesOrQuits()
    {
        QuitCanvas quit = Add<QuitCanvas>(Obj("Quit"));
        // The dialog is assigned before the first frame, and after that frame it is inactive until
        // Escape is pressed.
        quit.quitCanvas = Hidden("QuitDialog");
        Frame();
        Assert.False(quit.quitCanvas.activeSelf);

        Press(KeyCode.Escape);
        Assert.True(quit.quitCanvas.activeSelf);
        quit.Resume();
        Assert.False(quit.quitCanvas.activeSelf);
        // Quitting is observed through Application.quitRequested.
        quit.Quit();
        Assert.True(Application.quitRequested);
    }

    /// <summary>
    /// Puts every run-wide static listed here into a non-default state, so a reset of each one can
    /// be observed.
    /// </summary>
    static void DirtyRun()
    {
        AdPlacementBanner.fail = true;
        ScoreManager.result = 1;
        CompletedScore.Acumm = 50;
        PlayerManagerForDrums.dead = PlayerManagerForBass.dead = true;
        KickTriggerForSingles.BDcounter = HiHatTriggerForSingles.BDcounter = SnareTriggerForSingles.BDcounter = 4;
        PlayLoopAtCompletion.playLoopAtCompletion = MoveToBassSceneL1.bass = MoveToKeySceneL1.key = ZoomTrigger.zoom = true;
    }

    /// <summary>
    /// Checks that each static DirtyRun touched is back to false or zero, and that MainMenu is the
    /// active scene.
    /// </summary>
    static void AssertRunCleared()
    {
        Assert.False(AdPlacementBanner.fail || PlayerManagerForDrums.dead || PlayerManagerForBass.dead);
        Assert.Equal((0f, 0), (ScoreManager.result, CompletedScore.Acumm));
        Assert.Equal(0, KickTriggerForSingles.BDcounter + HiHatTriggerForSingles.BDcounter + SnareTriggerForSingles.BDcounter);
        Assert.False(PlayLoopAtCompletion.playLoopAtCompletion || MoveToBassSceneL1.bass || MoveToKeySceneL1.key || ZoomTrigger.zoom);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackToTheMenuClearsTheRun()
    {
        Load("L2Bass");
        DirtyRun();
        Add<MainMenu>(Obj("Menu")).OnClick();
        Frame();
        AssertRunCleared();

        Load("L3Pent");
        DirtyRun();
        // Time is paused before MainMenuPause is clicked, and the click must restore the time
        // scale to 1.
        Time.timeScale = 0;
        Add<MainMenuPause>(Obj("Menu")).OnClick();
        Frame();
        AssertRunCleared();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MainMenuPauseUnpausesOnlyTheSourcesThatExist()
    {
        Load("L1Penta");
        AudioSource kick = Add<AudioSource>(Obj("PlayKick"));
        Add<PlayKick>(kick.gameObject);
        AudioSource sphere = Add<AudioSource>(Obj("Sphere"));
        Add<Sphere2>(sphere.gameObject);
        Frame();
        kick.Play();
        sphere.Play();
        // Both sources are paused through the static Pause methods while PlayerManagerFast.Bass
        // and Sphere.SphereAudio stay null. The click must resume the two that exist and get past
        // the null ones.
        PlayKick.Pause();
        Sphere2.Pause();

        Add<MainMenuPause>(Obj("Menu")).OnClick();
        Assert.True(kick.isPlaying && sphere.isPlaying);
        Assert.Null(PlayerManagerFast.Bass);
        Assert.Null(Sphere.SphereAudio);
    }

    [Fact]
    public void TryAgainReloadsTheSceneWithAFreshRun()
    {
        Load("L2Snare");
        DirtyRun();
        // Acumm is dirtied in the static (by DirtyRun) and in PlayerPrefs, and TryAgain must zero
        // both.
        PlayerPrefs.SetInt("Acumm", 50);
        LivesManager.lives = 0;
        LivesManagerBass.lives = 0;
        Add<TryAgain>(Obj("Retry")).OnClick();
        // The key and bass mode flags are cleared during the click itself, before any frame runs.
        Assert.False(MoveToKeySceneL1.key || MoveToBassSceneL1.bass);
        Frame();

        Assert.Equal("L2Snare", SceneManager.GetActiveScene().name);
        // A full retry restores 3 lives and the single bass life.
        Assert.Equal((3, 1), (LivesManager.lives, LivesManagerBass.lives));
        Assert.Equal((0, 0), (CompletedScore.Acumm, PlayerPrefs.GetInt("Acumm")));
        Assert.Equal(0, KickTriggerForSingles.BDcounter + HiHatTriggerForSingles.BDcounter + SnareTriggerForSingles.BDcounter);
        Assert.False(AdPlacementBanner.fail || PlayerManagerForBass.dead || PlayLoopAtCompletion.playLoopAtCompletion);
    }

    [Fact]
    public void TryAgainWithOneLifeResetsOnlyTheBassLife()
    {
        Load("L3Bass");
        DirtyRun();
        LivesManager.lives = 0;
        LivesManagerBass.lives = 0;
        Add<TryAgain1Life>(Obj("Retry")).OnClick();
        Assert.False(MoveToKeySceneL1.key || MoveToBassSceneL1.bass);
        Frame();

        Assert.Equal("L3Bass", SceneManager.GetActiveScene().name);
        // TryAgain1Life restores only the bass life. Lives stays 0 and the 50 points and the
        // completion-loop flag survive, while fail and the bass death flag are cleared.
        Assert.Equal((0, 1), (LivesManager.lives, LivesManagerBass.lives));
        Assert.Equal(50, CompletedScore.Acumm);
        Assert.True(PlayLoopAtCompletion.playLoopAtCompletion);
        Assert.False(AdPlacementBanner.fail || PlayerManagerForBass.dead);
    }
}
