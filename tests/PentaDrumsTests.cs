/*
 * Plays the penta and drums levels through the World helpers. Each setup loads a scene, creates
 * the player manager with its audio sources, and attaches hit triggers and instruments, then runs
 * one frame. Tests then feed in trigger entries, collisions, key presses and timed runs. Asserts
 * read positions, animator values, audio playback, static scores and lives, and the PlayerPrefs
 * key a win saves. The later theories repeat one pause or miss check across every player manager
 * type.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The penta (J13) and drums (J14) levels, pause and resume (J16) and the loop preview
/// (J17).</summary>
public class PentaDrumsTests : World
{
    PlayerManagerFast fast;
    KickTrigger kick;
    HiHatTrigger hiHat;
    SnareTrigger snare;

    /// <summary>
    /// Notes are placed relative to the player's current x, so each hit delay comes out the same
    /// wherever the player stands.
    /// </summary>
    float X => fast.transform.position.x;

    /// <summary>Each hit trigger holds the source it plays: the hi-hat's closed one first, then the
    /// open one.</summary>
    void Penta()
    {
        Load("L2Penta");
        fast = Player<PlayerManagerFast>(5);
        Add<SwipeTestFast>(Obj("Swipe")).player = fast.transform;
        kick = Trigger<KickTrigger>(fast);
        Add<AudioSource>(kick.gameObject);
        hiHat = Trigger<HiHatTrigger>(fast);
        Sources(hiHat.gameObject, 2);
        snare = Trigger<SnareTrigger>(fast);
        Add<AudioSource>(snare.gameObject);
        Instruments();
        Hud(10);
        Frame();
    }

    [Fact]
    public void APentaLevelPlaysEachHitAfterItsDelayAndWinsOnTheCompletionLoop()
    {
        Penta();
        // Before any hit, the player has slid to about x = 1.55 after half a second.
        Run(0.5f);
        Assert.Equal(1.55f, X, 2);

        // A drum placed 0.62 + 0.6 ahead of the player: its sound is due between 0.15 and 0.25 s
        // later, as the two runs below bracket. The BD1 entry counts the hit in BDcounter.
        Enter(kick, Obj("Drum", "BassDrum", X + 0.62f + 0.6f));
        Enter(kick, Obj("Done", "BD1", X + 3));
        Assert.Equal(1, KickTrigger.BDcounter);
        Run(0.15f);
        Assert.False(kick.GetComponent<AudioSource>().isPlaying);
        Run(0.1f);
        Assert.True(kick.GetComponent<AudioSource>().isPlaying);
        // The kick scores 10 and spawns one VDone marker; the snare below adds 15, for 25.
        Assert.Equal(10, CompletedScore.Acumm);
        Assert.Equal(1, Count("VDone(Clone)"));

        Enter(snare, Obj("Note", "Snare", X + 0.66f + 0.03f));
        Run(0.2f);
        Assert.True(snare.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(25, CompletedScore.Acumm);

        // A hi-hat note reaching the player itself is a miss: one life is lost and the score is
        // unchanged.
        Enter(fast, Obj("Note", "HiHat", X));
        Run(0.1f);
        Assert.Equal((2, 25), (LivesManager.lives, CompletedScore.Acumm));

        // The start trigger records fallPosX at the current x and halts the slide, so x stays put
        // over the next half second.
        Enter(fast, Obj("StartTrigger"));
        Assert.Equal(X, PlayerManagerFast.fallPosX);
        float x = X;
        Run(0.5f);
        Assert.Equal(x, X);

        GameObject loop = Obj("Loop");
        AudioSource loopSource = Add<AudioSource>(loop);
        Add<PlayLoopAtCompletion>(loop);
        Frame();
        // Entering the completion loop plays its source, sets State 7, shows nextCanvas and saves
        // key 14, the next scene's build index.
        Enter(loop.GetComponent<PlayLoopAtCompletion>(), fast.gameObject);
        Frame();
        Assert.True(loopSource.isPlaying);
        Assert.Equal(7, fast.GetComponent<Animator>().GetInteger("State"));
        Assert.True(Shown(fast, "nextCanvas"));
        Assert.Equal(1, PlayerPrefs.GetInt("14"));
    }

    [Fact]
    public void KickAndPunchIgnoreASecondPressWithinTheDebounce()
    {
        Penta();
        Animator anim = fast.GetComponent<Animator>();
        // Both presses register at once; the triggers are then reset so the later presses can be
        // seen.
        Press(KeyCode.DownArrow);
        Press(KeyCode.RightArrow);
        Assert.True(anim.GetBool("Kick&HH") && anim.GetBool("Punch&HH"));
        anim.ResetTrigger("Kick&HH");
        anim.ResetTrigger("Punch&HH");

        // Presses 0.2 s after the first are ignored, and presses at 0.3 s register again, so the
        // debounce lies between those times. Only punch is still set at the end.
        Run(0.2f);
        Press(KeyCode.DownArrow);
        Press(KeyCode.RightArrow);
        Assert.False(anim.GetBool("Kick&HH") || anim.GetBool("Punch&HH"));

        Run(0.1f);
        Press(KeyCode.DownArrow);
        Press(KeyCode.RightArrow);
        Assert.True(anim.GetBool("Kick&HH") && anim.GetBool("Punch&HH"));
        Assert.True(PlayerManagerFast.punch && !PlayerManagerFast.kick);
    }

    [Fact]
    public void TheHiHatDelayAddsItsXAndYParts()
    {
        Penta();
        // The x offset is 0.7 - 0.132 + 0.9 and y is 0.74. The closed hi-hat sound is bracketed
        // between 1.25 and 1.35 s, the delay the two parts add up to.
        Enter(hiHat, Obj("Note", "HiHat", X + 0.7f - 0.132f + 0.9f, 0.74f));
        AudioSource closed = hiHat.GetComponents<AudioSource>()[0];
        Run(1.25f);
        Assert.False(closed.isPlaying);
        Run(0.1f);
        Assert.True(closed.isPlaying);

        // An open hi-hat with no extra x distance and y = -2.66 plays within one frame; the two
        // hits together bring the score to 25.
        Enter(hiHat, Obj("Note", "OpenHH", X + 0.7f - 0.132f, -2.66f));
        Frame();
        Assert.True(hiHat.GetComponents<AudioSource>()[1].isPlaying);
        Assert.Equal(25, CompletedScore.Acumm);
    }

    [Fact]
    public void TheMissCheckIsSkippedOnceVSucIsSetOrTheNoteIsGone()
    {
        Penta();
        // A snare note passes the player while a kick hit is pending; per the test name the hit
        // sets VSuc, so the miss check is skipped, the note survives and no life is lost.
        GameObject passed = Obj("Note", "Snare", X + 5);
        Enter(fast, passed);
        Enter(kick, Obj("Drum", "BassDrum", X + 2));
        Run(0.2f);
        Assert.True(passed != null);
        Assert.Equal(3, LivesManager.lives);

        GameObject gone = Obj("Note", "BD2", X + 5);
        Enter(fast, gone);
        // A note destroyed before its check runs is skipped too: no life is lost and no X marker
        // spawns.
        UnityEngine.Object.Destroy(gone);
        Run(0.2f);
        Assert.Equal(3, LivesManager.lives);
        Assert.Equal(0, Count("X(Clone)"));
    }

    [Fact]
    public void LaneStepsInBassModeStayWithinFallPosXPlusOrMinusOne()
    {
        Penta();
        Enter(fast, Obj("StartTrigger"));
        float start = PlayerManagerFast.fallPosX;
        // Bass mode drops the player to about y = -5.9 with gravity off, after which the arrow
        // keys step between lanes.
        MoveToBassSceneL1.bass = true;
        Run(1);
        Assert.Equal(-5.9f, fast.transform.position.y, 1);
        Assert.False(fast.GetComponent<Rigidbody>().useGravity);

        // The first left moves 2 to start - 2, and the second is refused at the bound. Of the
        // three rights, two reach start and start + 2 and the third is refused. Left faces 253
        // degrees and right faces 87.
        Press(KeyCode.LeftArrow);
        Run(0.1f);
        Press(KeyCode.LeftArrow);
        Run(0.1f);
        Assert.Equal(start - 2, X, 3);
        Assert.Equal(Quaternion.Euler(0, 253, 0), fast.transform.localRotation);

        Press(KeyCode.RightArrow);
        Run(0.1f);
        Press(KeyCode.RightArrow);
        Run(0.1f);
        Press(KeyCode.RightArrow);
        Run(0.1f);
        Assert.Equal(start + 2, X, 3);
        Assert.Equal(Quaternion.Euler(0, 87, 0), fast.transform.localRotation);
    }

    [Fact]
    public void APentaCoinCheersAndCountsTheScoreUp()
    {
        Penta();
        // Points are added before the coin so the saved PlayerScore has a known value, 40, to
        // compare against.
        CompletedScore.AddPoints(40);
        // The coin plays the player's fourth source, and within 0.55 s it shows nextCanvas and
        // saves key 14. A second coin still leaves PlayerScore at 40 three seconds later.
        Collide(fast, Obj("coin"));
        Assert.True(fast.GetComponents<AudioSource>()[3].isPlaying);
        Run(0.55f);
        Assert.True(Shown(fast, "nextCanvas"));
        Assert.Equal(1, PlayerPrefs.GetInt("14"));
        Collide(fast, Obj("coin (1)"));
        Run(3);
        Assert.Equal(40, PlayerPrefs.GetInt("PlayerScore"));
    }

    PlayerManagerForDrums drums;
    DrumPlayback playback;

    void DrumsLevel()
    {
        Load("L3Drums");
        drums = Player<PlayerManagerForDrums>(5);
        playback = Trigger<DrumPlayback>(drums);
        // The playback trigger gets two sources, read later as its tracks; a BassLives HUD is
        // added for the drums player's single life.
        Sources(playback.gameObject, 2);
        Instruments();
        Hud(10);
        Hud<LivesManagerBass>("BassLives");
        Frame();
    }

    [Fact]
    public void ADrumsLevelScoresHitsIntoScoreManagerAndDiesOnTheSingleLife()
    {
        DrumsLevel();
        HiHatTriggerDrums hiHat = Trigger<HiHatTriggerDrums>(drums);
        Sources(hiHat.gameObject, 2);
        Frame();
        // The drums hi-hat scores 15 into ScoreManager.score, while CompletedScore.Acumm stays 0.
        Enter(hiHat, Obj("Note", "HiHat", drums.transform.position.x + 0.568f, -2.66f));
        Frame();
        Assert.True(hiHat.GetComponent<AudioSource>().isPlaying);
        Assert.Equal((15, 0), (ScoreManager.score, CompletedScore.Acumm));
        Press(KeyCode.RightArrow);
        Assert.True(PlayerManagerForDrums.punch && !PlayerManagerForDrums.kick);

        // Two bass-drum skins entering the playback start its two tracks.
        Enter(playback, Obj("BassDrum_Skin2"));
        Enter(playback, Obj("BassDrum_Skin2 (6)"));
        AudioSource[] tracks = playback.GetComponents<AudioSource>();
        Assert.True(tracks[0].isPlaying && tracks[1].isPlaying);

        Run(0.2f);
        // A BD4 note at x = 9 reaching the player is a miss that takes the one bass life. It sets
        // dead, shows mySecondCanvas, counts AdPlacement.dieTime to 1 and stops the playback.
        Enter(drums, Obj("Note", "BD4", 9));
        Run(0.1f);
        Assert.Equal(0, LivesManagerBass.lives);
        Assert.True(PlayerManagerForDrums.dead && Shown(drums, "mySecondCanvas"));
        Assert.Equal(1, AdPlacement.dieTime);
        Assert.False(tracks[0].isPlaying || tracks[1].isPlaying);
    }

    [Fact]
    public void TheCompletionLoopStartsTheDrumsWinOnce()
    {
        DrumsLevel();
        CompletedScore.AddPoints(20);
        // Setting the flag directly is enough: within 0.55 s the win sets State 7, shows
        // nextCanvas and saves key 15. Three seconds later PlayerScore holds the 20 points.
        PlayLoopAtCompletion.playLoopAtCompletion = true;
        Run(0.55f);
        Assert.Equal(7, drums.GetComponent<Animator>().GetInteger("State"));
        Assert.True(Shown(drums, "nextCanvas"));
        Assert.Equal(1, PlayerPrefs.GetInt("15"));
        Run(3);
        Assert.Equal(20, PlayerPrefs.GetInt("PlayerScore"));
    }

    [Fact]
    public void ADrumsCoinGivesTheBonusUnlocksAndCheers()
    {
        DrumsLevel();
        // The drums coin leaves ScoreManager.score at 300 and wins at once, playing the player's
        // fifth source.
        Collide(drums, Obj("coin"));
        Assert.Equal(300, ScoreManager.score);
        Assert.Equal(7, drums.GetComponent<Animator>().GetInteger("State"));
        Assert.True(Shown(drums, "nextCanvas"));
        Assert.Equal(1, PlayerPrefs.GetInt("15"));
        Assert.True(drums.GetComponents<AudioSource>()[4].isPlaying);
    }

    [Theory]
    [InlineData("L1Penta", typeof(PlayerManagerFast), 5, typeof(ResumePenta), "kick hh snare drums bass spheres", "kick hh snare drums bass spheres")]
    [InlineData("L1Kick", typeof(PlayerManagerForKick), 4, typeof(Resume), "", "")]
    [InlineData("L1HH", typeof(PlayerManagerForHH), 4, typeof(Resume), "hh", "hh")]
    [InlineData("L1Snare", typeof(PlayerManagerForSnare), 4, typeof(Resume), "hh", "hh")]
    [InlineData("L1Bass", typeof(PlayerManagerForBass), 4, typeof(ResumeBass), "snare", "snare")]
    [InlineData("L1KeyNew", typeof(PlayerManagerForKey), 4, typeof(ResumeKey), "drums bass spheres", "drums bass spheres")]
    [InlineData("L4Key", typeof(PlayerManagerForKeyL4), 4, typeof(ResumeKey), "drums bass spheres", "drums bass spheres")]
    [InlineData("L3Drums", typeof(PlayerManagerForDrums), 5, typeof(ResumeDrums), "kick hh snare drums bass", "kick hh snare")]
    public void EscapePausesTheGameEvenAfterAnEarlierDeathAndItsResumeButtonUnpausesItsSources(string scene, Type manager, int sourceCount, Type resume, string paused, string resumed)
    {
        Started(scene, manager, sourceCount);
        // Zero lives kill the first player, and dead is asserted true before the scene is loaded
        // again, so Escape is then tested after a death.
        LivesManager.lives = LivesManagerBass.lives = 0;
        Frame();
        Assert.True((bool)manager.GetField("dead").GetValue(null));
        Load(scene);
        MonoBehaviour player = Player(manager, sourceCount);
        // Instruments returns the kick, hi-hat and snare first and any sphere sources after them,
        // which the name list below relies on.
        AudioSource[] kit = Instruments();
        Hud(10);
        Hud<LivesManagerBass>("BassLives");
        Frame();
        AudioSource[] tracks = player.GetComponents<AudioSource>();
        // Each source is paired with a name. It must stop on Escape when its name is in paused,
        // and play again after Onclick when its name is in resumed. For L3Drums, drums and bass
        // stop and stay stopped after the resume.
        var sources = new[] { ("kick", kit[0]), ("hh", kit[1]), ("snare", kit[2]), ("drums", tracks[1]), ("bass", tracks[2]) }
            .Concat(kit.Skip(3).Select(s => ("spheres", s))).ToArray();
        foreach (var (_, source) in sources)
            source.Play();

        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        GameObject menu = Get<GameObject>(player, "pauseMenu");
        Assert.True(menu.activeSelf);
        foreach (var (name, source) in sources)
            Assert.Equal(!paused.Contains(name), source.isPlaying);

        MonoBehaviour button = Add(Obj("Resume"), resume);
        Set(button, "pauseCanvas", menu);
        // The resume scripts spell the method Onclick, with a lower-case c.
        resume.GetMethod("Onclick").Invoke(button, null);
        Assert.False(menu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        foreach (var (name, source) in sources)
            Assert.Equal(!paused.Contains(name) || resumed.Contains(name), source.isPlaying);
    }

    [Theory]
    [InlineData("L1Penta", typeof(PlayerManagerFast), 5)]
    [InlineData("L1Kick", typeof(PlayerManagerForKick), 4)]
    [InlineData("L1HH", typeof(PlayerManagerForHH), 4)]
    [InlineData("L1Snare", typeof(PlayerManagerForSnare), 4)]
    [InlineData("L1Bass", typeof(PlayerManagerForBass), 4)]
    [InlineData("L1KeyNew", typeof(PlayerManagerForKey), 4)]
    [InlineData("L4Key", typeof(PlayerManagerForKeyL4), 4)]
    [InlineData("L3Drums", typeof(PlayerManagerForDrums), 5)]
    public void TwoNotesReachingThePlayerInOneMomentAreEachMissed(string scene, Type manager, int sourceCount)
    {
        MonoBehaviour player = Started(scene, manager, sourceCount);
        GameObject first = Obj("Note", "Snare");
        GameObject second = Obj("Note", "HiHat");
        // Two notes enter in the same step: each is destroyed and each spawns its own X marker.
        Enter(player, first);
        Enter(player, second);
        Run(0.1f);
        Assert.True(first == null && second == null);
        Assert.Equal(2, Count("X(Clone)"));
    }

    [Fact]
    public void APauseFreezesAPendingMissAndWinUntilTheResume()
    {
        Penta();
        // Escape freezes both a pending miss and a pending win for two seconds. After Onclick the
        // miss lands within 0.1 s and the win within another 0.5 s.
        Enter(fast, Obj("Note", "Snare", X + 1));
        Collide(fast, Obj("coin"));
        Press(KeyCode.Escape);
        Run(2);
        Assert.Equal(3, LivesManager.lives);
        Assert.False(Shown(fast, "nextCanvas"));

        ResumePenta resume = Add<ResumePenta>(Obj("Resume"));
        resume.pauseCanvas = fast.pauseMenu;
        resume.Onclick();
        Run(0.1f);
        Assert.Equal(2, LivesManager.lives);
        Run(0.5f);
        Assert.True(Shown(fast, "nextCanvas"));
    }

    [Fact]
    public void TheLoopPreviewPausesPlaysEitherLoopAndReturns()
    {
        GameObject button = Obj("LoopButton");
        Add<UnityEngine.UI.Image>(button);
        Add<UnityEngine.UI.Button>(button);
        GameObject preview = Obj("Preview");
        preview.transform.SetParent(button.transform);
        AudioSource[] loops = Sources(preview, 2);
        PlayLoop loop = Add<PlayLoop>(preview);
        loop.playLoop = Add<Canvas>(Obj("LoopCanvas"));
        loop.playKick = Obj("PlayKick");
        AudioSource game = Add<AudioSource>(loop.playKick);
        // After the first frame the loop canvas is disabled; the game's PlayKick source is started
        // only after that.
        Frame();
        Assert.False(loop.playLoop.enabled);
        game.Play();

        // OnClick sets the time scale to 0, stops the game source and enables the canvas.
        // PlayOrigin and PlaySlow each play one loop and stop the other. ReturnToGame undoes all
        // of it.
        loop.OnClick();
        Assert.Equal(0, Time.timeScale);
        Assert.False(game.isPlaying);
        Assert.True(loop.playLoop.enabled);

        loop.PlayOrigin();
        Assert.True(loops[0].isPlaying && !loops[1].isPlaying);
        loop.PlaySlow();
        Assert.True(!loops[0].isPlaying && loops[1].isPlaying);

        loop.ReturnToGame();
        Assert.False(loops[0].isPlaying || loops[1].isPlaying || loop.playLoop.enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.isPlaying);
    }
}
