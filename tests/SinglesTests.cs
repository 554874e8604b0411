/*
 * Tests for the kick, hi-hat and snare single-instrument levels, run through World's simulated
 * frame loop. Each test builds the objects a level needs, then steps frames with Frame or Run and
 * feeds in key presses, touches, trigger entries and collisions. It then checks the managers'
 * static fields, PlayerPrefs and how many mark clones were spawned. World's constructor resets
 * every static field and PlayerPrefs before each test, so totals such as CompletedScore.Acumm
 * start at zero. The player, trigger and X members are usable only after Level has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The kick, hi-hat and snare levels (J8, J9, J10) and the HUD (J18).</summary>
public class SinglesTests : World
{
    /// <summary>
    /// The player's manager component, set by Level; X reads its position.
    /// </summary>
    MonoBehaviour player;
    /// <summary>
    /// The hit trigger parented under the player, set by Level.
    /// </summary>
    MonoBehaviour trigger;

    /// <summary>
    /// Loads the scene before building objects, so the scripts see the right active scene. Gives
    /// the player four AudioSources, which the death test indexes into.
    /// </summary>
    void Level(string scene, Type manager, Type hitTrigger)
    {
        Load(scene);
        player = Player(manager, 4);
        trigger = Trigger(hitTrigger, player);
    }

    float X => player.transform.position.x;

    [Theory]
    [InlineData("L1Kick", typeof(PlayerManagerForKick), typeof(KickTriggerForSingles), KeyCode.DownArrow, "kick", "BD1", "BD2")]
    [InlineData("L2HH", typeof(PlayerManagerForHH), typeof(HiHatTriggerForSingles), KeyCode.UpArrow, "high", "HH3", "OpenHH1")]
    [InlineData("L1Snare", typeof(PlayerManagerForSnare), typeof(SnareTriggerForSingles), KeyCode.RightArrow, "punch", "BD7", "BD2")]
    public void ALevelWalksScoresAHitAndPunishesAMiss(string scene, Type manager, Type hitTrigger, KeyCode key, string flag, string hitTag, string missTag)
    {
        Level(scene, manager, hitTrigger);
        Slider bar = Hud(2);
        GameObject hit = Obj("Note", hitTag, 4);
        GameObject missed = Obj("Note", missTag, 8);
        Frame();
        Run(1);
        // After one second of walking from x = 0, the player should have reached 3.05, checked to
        // two decimals.
        Assert.Equal(3.05f, X, 2);

        Input.PressKey(key);
        Frame();
        // Each manager exposes its own public static hit flag (kick, high or punch), so the flag
        // is read by reflection under the name passed in.
        Assert.True((bool)manager.GetField(flag).GetValue(null));
        Enter(trigger, hit);
        Frame();
        // Unity's overloaded == reports a destroyed object as null, so this confirms the hit note
        // was destroyed.
        Assert.True(hit == null);
        // Right after the hit, no points are added yet; only the VDone mark has appeared.
        Assert.Equal((0, 1f), (CompletedScore.Acumm, Count("VDone(Clone)")));
        Run(1.5f);
        Assert.Equal(10, CompletedScore.Acumm);
        Assert.Equal(1, Count("V(Clone)"));
        // Hud(2) sets the level to two notes, so one hit fills the bar to 1 / 2 = 0.5.
        Assert.Equal(0.5f, bar.value);

        // The missed note touches the player, not the trigger, which counts as a miss. It costs
        // one of three lives and takes the 10 points down to -10.
        Enter(player, missed);
        Run(0.1f);
        Assert.True(missed == null);
        Assert.Equal(1, Count("X(Clone)"));
        Assert.Equal((2, -10), (LivesManager.lives, CompletedScore.Acumm));
        Assert.Equal(0.5f, ScoreManager.result);
    }

    [Theory]
    [InlineData("L2Kick", typeof(PlayerManagerForKick), typeof(KickTriggerForSingles))]
    [InlineData("L1HH", typeof(PlayerManagerForHH), typeof(HiHatTriggerForSingles))]
    [InlineData("L2Snare", typeof(PlayerManagerForSnare), typeof(SnareTriggerForSingles))]
    public void AllNotesHitWinOnceUnlockingTheNextSceneAndCountingTheScoreUp(string scene, Type manager, Type hitTrigger)
    {
        Level(scene, manager, hitTrigger);
        Frame();
        // Fakes a finished level with 30 accumulated points and a full result.
        CompletedScore.AddPoints(30);
        ScoreManager.result = 1;
        // Run(0.45f) steps 27 frames, because t stops below 0.45 - Tick/2. Together with the
        // earlier Frame that is 28 frames, about 0.467 s, and the next canvas is still hidden. Six
        // more frames bring it to about 0.567 s, and the canvas shows.
        Run(0.45f);
        Assert.False(Shown(player, "nextCanvas"));
        Run(0.1f);
        Assert.True(Shown(player, "nextCanvas"));
        // The unlock is stored under the next build index as a string key, with the value 1.
        int next = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1;
        Assert.Equal(1, PlayerPrefs.GetInt(next.ToString()));
        // The 30 points reach PlayerScore only after several seconds, so the check waits 5 s.
        Run(5);
        Assert.Equal(30, PlayerPrefs.GetInt("PlayerScore"));
    }

    [Theory]
    [InlineData(typeof(PlayerManagerForKick), typeof(KickTriggerForSingles))]
    [InlineData(typeof(PlayerManagerForHH), typeof(HiHatTriggerForSingles))]
    [InlineData(typeof(PlayerManagerForSnare), typeof(SnareTriggerForSingles))]
    public void DeathRunsOnceHoweverManyFramesPass(Type manager, Type hitTrigger)
    {
        // Every manager is tried in the L1Kick scene. Only the death path is under test here.
        Level("L1Kick", manager, hitTrigger);
        Hud(4);
        AudioSource[] sources = player.GetComponents<AudioSource>();
        Frame();
        sources[1].Play();
        sources[2].Play();
        LivesManager.lives = 0;
        // Two seconds is 120 frames with lives at zero. dieTime must still be 1, so the death
        // logic ran only once.
        Run(2);

        Assert.Equal(1, AdPlacement.dieTime);
        Assert.True(AdPlacementBanner.fail && (bool)manager.GetField("dead").GetValue(null));
        Assert.True(Shown(player, "mySecondCanvas"));
        Assert.False(sources[1].isPlaying || sources[2].isPlaying);
        Assert.Equal(1, player.GetComponent<Animator>().GetInteger("State"));
        // After death, x stays fixed for another second, so walking has stopped.
        float x = X;
        Run(1);
        Assert.Equal(x, X);
    }

    [Fact]
    public void AHitWithinTheMissDelayCancelsTheMiss()
    {
        Level("L1Kick", typeof(PlayerManagerForKick), typeof(KickTriggerForSingles));
        Hud(1);
        GameObject note = Obj("Note", "BD3", 0.5f);
        Frame();
        // A miss and a hit on the same note in the same frame. One second later, the hit has
        // cancelled the miss: no life lost, no X mark, and 15 points with the bonus mark.
        Enter(player, note);
        Enter(trigger, note);
        Run(1);
        Assert.Equal((3, 15), (LivesManager.lives, CompletedScore.Acumm));
        Assert.Equal(0, Count("X(Clone)"));
        Assert.Equal(1, Count("plusTen(Clone)"));
    }

    [Fact]
    public void AHitUnderThreeHundredthsOfASecondAwayEarnsTheBonus()
    {
        Level("L1Kick", typeof(PlayerManagerForKick), typeof(KickTriggerForSingles));
        Frame();
        // The note sits 0.087 past the 0.62 offset, which earns the 15-point bonus. A later note
        // at 0.093 past it earns a plain 10, for 25 in total.
        Enter(trigger, Obj("Note", "BD1", X + 0.62f + 0.087f));
        Run(0.5f);
        Assert.Equal(15, CompletedScore.Acumm);
        Assert.Equal(1, Count("plusTen(Clone)"));

        Enter(trigger, Obj("Note", "BD2", X + 0.62f + 0.093f));
        Run(0.5f);
        Assert.Equal(25, CompletedScore.Acumm);
        Assert.Equal(1, Count("V(Clone)"));
    }

    [Theory]
    [InlineData(typeof(KickTrigger), "BassDrum", "BassDrum")]
    [InlineData(typeof(KickTriggerForSingles), "BD1", "BD2")]
    [InlineData(typeof(SnareTrigger), "Snare", "Snare")]
    [InlineData(typeof(SnareTriggerForSingles), "BD1", "BD2")]
    [InlineData(typeof(HiHatTrigger), "HiHat", "OpenHH")]
    [InlineData(typeof(HiHatTriggerDrums), "OpenHH", "HiHat")]
    [InlineData(typeof(HiHatTriggerForSingles), "HH1", "OpenHH1")]
    public void TwoPendingHitsEachScoreWithTheirOwnDelayAndPlace(Type hitTrigger, string farTag, string nearTag)
    {
        // No scene is loaded. This local player shadows the field and has only two sources.
        GameObject player = Obj("Player", "Player");
        Sources(player, 2);
        trigger = Trigger(hitTrigger, player.transform);
        Hud(10);
        Frame();
        // One note goes 3 units ahead of the trigger and one 3 units behind it. Each pending hit
        // is scored on its own.
        Enter(trigger, Obj("Note", farTag, 3));
        Enter(trigger, Obj("Note", nearTag, -3));
        Run(2);
        // The trigger types do not all credit the same counter, so both counters are summed: 10 +
        // 15 = 25. The V mark lands at the far note and plusTen at the near one.
        Assert.Equal(25, CompletedScore.Acumm + ScoreManager.score);
        Assert.True(GameObject.Find("V(Clone)").transform.position.x > 0);
        Assert.True(GameObject.Find("plusTen(Clone)").transform.position.x < 0);
    }

    [Fact]
    public void AGroupTagClearsAllItsNotesAndCountsOnce()
    {
        Level("L1HH", typeof(PlayerManagerForHH), typeof(HiHatTriggerForSingles));
        GameObject first = Obj("Note", "OpenHH2", 3);
        GameObject second = Obj("Note", "OpenHH2", 5);
        GameObject other = Obj("Note", "HH1", 7);
        Frame();
        // Both OpenHH2 notes clear from a single trigger entry. The HH1 note stays, and the hit
        // counter rises by only one.
        Enter(trigger, first);
        Frame();
        Assert.True(first == null && second == null && other != null);
        Assert.Equal(1, HiHatTriggerForSingles.BDcounter);
        Assert.Equal(2, Count("VDoneOpenHH(Clone)"));
    }

    [Theory]
    [InlineData(typeof(PlayerManagerForKick), "kick", KeyCode.DownArrow)]
    [InlineData(typeof(PlayerManagerForHH), "high", KeyCode.UpArrow)]
    [InlineData(typeof(PlayerManagerForSnare), "punch", KeyCode.RightArrow)]
    public void ATouchHitsAndTheCooldownIgnoresASecondPress(Type manager, string flag, KeyCode key)
    {
        // The kick trigger serves every manager here, since only input handling is tested.
        Level("L1Kick", manager, typeof(KickTriggerForSingles));
        Hud(1);
        Frame();
        Input.BeginTouch();
        Frame();
        Assert.True((bool)manager.GetField(flag).GetValue(null));

        // Clears the flag so that any later press that sets it again shows up.
        manager.GetField(flag).SetValue(null, false);
        Run(0.2f);
        // A press 0.2 s after the touch is ignored, but one 0.4 s after it is accepted. So the
        // cooldown ends somewhere between the two.
        Press(key);
        Assert.False((bool)manager.GetField(flag).GetValue(null));

        Run(0.2f);
        Input.PressKey(key);
        Frame();
        Assert.True((bool)manager.GetField(flag).GetValue(null));
    }

    [Fact]
    public void HiHatContactsWithSpikesAndCoins()
    {
        Level("L1HH", typeof(PlayerManagerForHH), typeof(HiHatTriggerForSingles));
        Hud(6);
        // Seeded before the first frame. The spike then takes 50 of these 100 points and one life.
        PlayerPrefs.SetInt("PlayerScore", 100);
        Frame();
        Collide(player, Obj("Spike", "SP"));
        Assert.Equal((2, 50), (LivesManager.lives, ScoreManager.score));

        // The coin raises PlayerScore to 250, sets the Animator State to 7 and shows the next
        // canvas.
        Collide(player, Obj("coin (1)"));
        Assert.Equal(250, PlayerPrefs.GetInt("PlayerScore"));
        Assert.Equal(7, player.GetComponent<Animator>().GetInteger("State"));
        Assert.True(Shown(player, "nextCanvas"));
    }

    [Theory]
    [InlineData("coin")]
    [InlineData("coin (1)")]
    public void ADeadSnarePlayerDoesNotWinOnACoin(string coin)
    {
        Level("L1Snare", typeof(PlayerManagerForSnare), typeof(SnareTriggerForSingles));
        Hud(7);
        Frame();
        LivesManager.lives = 0;
        // Gives the manager 0.1 s to notice the death before the coin arrives.
        Run(0.1f);
        Collide(player, Obj(coin));
        Assert.False(Shown(player, "nextCanvas"));
        Assert.Equal(0, ScoreManager.score);
    }

    [Fact]
    public void TheHudShowsAndChangesItsFigures()
    {
        // Seeded before the first frame so the HUD texts start at 120.
        PlayerPrefs.SetInt("PlayerScore", 120);
        Slider bar = Hud(40);
        Text percent = Add<Text>(Obj("Percent"));
        Add<CompletedBar>(percent.gameObject);
        ScoreManagerNoBar noBar = Hud<ScoreManagerNoBar>("ScoreNoBar");
        LivesManagerBass bassLives = Hud<LivesManagerBass>("BassLives");
        Frame();
        Assert.Equal("120", ScoreManager.text.text);
        Assert.Equal("120", CompletedScore.text.text);
        Assert.Equal("3", GameObject.Find("Lives").GetComponent<Text>().text);
        Assert.Equal("1", bassLives.GetComponent<Text>().text);
        Assert.Equal("0%", percent.text);

        // The three hit counters sum to 18 of the 40 notes from Hud(40). That gives 0.45, shown as
        // 45%.
        KickTriggerForSingles.BDcounter = 9;
        HiHatTriggerForSingles.BDcounter = 8;
        SnareTriggerForSingles.BDcounter = 1;
        ScoreManager.AddPoints(5);
        CompletedScore.AddPoints(10);
        ScoreManagerNoBar.AddPoints(7);
        LivesManagerBass.AddLives(1);
        Frame();
        Assert.Equal(0.45f, bar.value);
        Assert.Equal("45%", percent.text);
        Assert.Equal("125", ScoreManager.text.text);
        Assert.Equal("127", CompletedScore.text.text);
        // CompletedScore's points go to the Acumm key, separate from PlayerScore.
        Assert.Equal(10, PlayerPrefs.GetInt("Acumm"));
        Assert.Equal("127", ScoreManagerNoBar.text.text);
        Assert.True(noBar.GetComponent<Animator>().GetBool("ScaleGreen"));
        Assert.Equal("2", bassLives.GetComponent<Text>().text);
        Assert.True(bassLives.GetComponent<Animator>().GetBool("ScaleGreen"));

        // Losing points plays the Scale animation; gaining them plays ScaleGreen.
        ScoreManagerNoBar.LosePoints(7);
        Assert.True(noBar.GetComponent<Animator>().GetBool("Scale"));
    }

    [Fact]
    public void LivesAndScoresGoBelowZeroAsTheCodeAllows()
    {
        Hud(1);
        Frame();
        // Neither lives nor scores stop at zero, and PlayerPrefs holds the negative score totals
        // as they are.
        LivesManager.lives = 1;
        LivesManager.LoseLives(2);
        LivesManager.LoseLives(1);
        Assert.Equal(-1, LivesManager.lives);
        LivesManagerBass.lives = 1;
        LivesManagerBass.LoseLives(3);
        Assert.Equal(-2, LivesManagerBass.lives);

        CompletedScore.LosePoints(20);
        ScoreManager.LosePoints(30);
        Assert.Equal((-20, -20), (CompletedScore.Acumm, PlayerPrefs.GetInt("Acumm")));
        Assert.Equal((-30, -30), (ScoreManager.score, PlayerPrefs.GetInt("PlayerScore")));
    }
}
