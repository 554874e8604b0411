/*
 * Drives the bass, key and parts scenes and the camera, sound-trigger, scrolling-arrow and scenery
 * scripts through the World helpers. Asserts cover positions, rigidbody state, colliders, audio
 * playback, animator values, static flags and PlayerPrefs. A level test loads the scene, creates
 * the player manager with its sources, adds swipe, platform, wall and HUD objects and runs a
 * frame. It then sends trigger entries and collisions in the order a run would meet them. Static
 * mode flags such as MoveToBassSceneL1.bass and MoveToKeySceneL1.key are also set directly to
 * switch the player or camera into a mode.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The bass (J11), key (J12) and parts (J15) scenes, the camera (J19), the sound triggers
/// (J20) and the scenery (J21).</summary>
public class SceneTests : World
{
    [Fact]
    public void ABassLevelFallsStepsLanesLosesItsLifeOnAWallAndWinsOnAwake()
    {
        Load("L2Bass");
        PlayerManagerForBass bass = Player<PlayerManagerForBass>(4);
        SwipeTestForBass swipe = Add<SwipeTestForBass>(Obj("Swipe"));
        swipe.player = bass.transform;
        MoveToBassSceneL1 platform = Add<MoveToBassSceneL1>(Obj("Platform"));
        WallBehavior wall = Add<WallBehavior>(Obj("Wall", "Wall", 4, -6));
        // The wall is given the object from Mark, and one X(Clone) is counted after the wall is
        // hit.
        wall.X = Mark("X");
        Hud(1);
        Hud<LivesManagerBass>("BassLives");
        Frame();

        // The start trigger and the platform collision turn on bass mode. A second later the
        // player has dropped to about y = -5.9, with gravity and its second box collider off.
        Enter(bass, Obj("StartTrigger"));
        Collide(platform, bass.gameObject);
        Run(1);
        Assert.True(MoveToBassSceneL1.bass);
        Assert.False(bass.GetComponent<Rigidbody>().useGravity || bass.GetComponents<BoxCollider>()[1].enabled);
        Assert.Equal(-5.9f, bass.transform.position.y, 1);

        float lane = PlayerManagerForBass.fallPosX;
        // One right step adds 2 and leaves the identity rotation; one left step returns to the
        // lane facing 253 degrees.
        Press(KeyCode.RightArrow);
        Run(0.1f);
        Assert.Equal(lane + 2, bass.transform.position.x, 3);
        Assert.Equal(new Quaternion(0, 0, 0, 1), bass.transform.localRotation);
        Press(KeyCode.LeftArrow);
        Run(0.1f);
        Assert.Equal(lane, bass.transform.position.x, 3);
        Assert.Equal(Quaternion.Euler(0, 253, 0), bass.transform.localRotation);

        AudioSource[] tracks = bass.GetComponents<AudioSource>();
        // Entering Awake plays tracks 1 and 2 and sets State 7; within 0.6 s nextCanvas shows and
        // key 12 is saved.
        Enter(bass, Obj("Awake", "Awake"));
        Assert.True(tracks[1].isPlaying && tracks[2].isPlaying);
        Assert.Equal(7, bass.GetComponent<Animator>().GetInteger("State"));
        Run(0.6f);
        Assert.True(Shown(bass, "nextCanvas"));
        Assert.Equal(1, PlayerPrefs.GetInt("12"));

        // The wall sees the player and the player sees the wall. WallBehavior.wall is set, the
        // wall is destroyed, one X marker spawns and the single bass life is lost.
        Enter(wall, bass.gameObject);
        Enter(bass, wall.gameObject);
        Frame();
        Assert.True(WallBehavior.wall && wall == null);
        Assert.Equal(1, Count("X(Clone)"));
        Assert.Equal(0, LivesManagerBass.lives);
        Assert.True(PlayerManagerForBass.dead && Shown(bass, "mySecondCanvas"));
    }

    [Fact]
    public void TheLaneBoundsAllowOneStepEachWayFromFallPosX()
    {
        Load("PartsL3");
        Instruments();
        PlayerManager player = Player<PlayerManager>(3, 10);
        SwipeTest swipe = Add<SwipeTest>(Obj("Swipe"));
        swipe.player = player.transform;
        Hud(1);
        Frame();
        Enter(player, Obj("StartTrigger"));
        // Both flags are set by hand so the PlayerManager takes lane steps after the start
        // trigger.
        PlayerManager.triggerAwake = true;
        MoveToBassSceneL1.bass = true;
        Frame();
        float x = PlayerManager.fallPosX;

        // Steps are 2 wide, with one step allowed each way from fallPosX. Two lefts land at x - 2,
        // two rights then reach x + 2, and a third right is refused.
        swipe.TurnLeft();
        Run(0.1f);
        swipe.TurnLeft();
        Run(0.1f);
        Assert.Equal(x - 2, player.transform.position.x, 3);
        swipe.TurnRight();
        Run(0.1f);
        Assert.Equal(x, player.transform.position.x, 3);
        swipe.TurnRight();
        Run(0.1f);
        Assert.Equal(x + 2, player.transform.position.x, 3);
        swipe.TurnRight();
        Run(0.1f);
        Assert.Equal(x + 2, player.transform.position.x, 3);
    }

    PlayerManagerForKey key;
    GameObject box;
    StarterDo starter;
    Light spotlight;

    void KeyLevel()
    {
        Load("L1KeyNew");
        key = Player<PlayerManagerForKey>(4);
        // The second box collider starts disabled so the later asserts can see the level switch it
        // on.
        key.GetComponents<BoxCollider>()[1].enabled = false;
        Instruments();
        Hud(1);
        Hud<LivesManagerBass>("BassLives");
        // The note box starts at volume 0.5 with a renderer and a collider that stay hidden until
        // StarterDo is triggered; the spotlight is its child.
        box = Obj("KeyBox");
        Add<AudioSource>(box).volume = 0.5f;
        Add<MeshRenderer>(box);
        Add<BoxCollider>(box);
        starter = Add<StarterDo>(Obj("Starter"));
        starter.transform.SetParent(box.transform);
        GameObject light = Obj("Spotlight");
        light.transform.SetParent(box.transform);
        spotlight = Add<Light>(light);
        Add<Spotlight>(light);
        Frame();
    }

    [Fact]
    public void AKeyLevelWalksOnArrowsRevealsANoteBoxAndWinsOnACoin()
    {
        KeyLevel();
        Assert.False(box.GetComponent<MeshRenderer>().enabled || box.GetComponent<Collider>().enabled || spotlight.enabled);
        AudioSource[] tracks = key.GetComponents<AudioSource>();
        // Awake sets key mode and plays tracks 1 and 2. At 0.5 s gravity is on and collider 1 is
        // still off; by 1.1 s collider 1 is on and collider 0 is off.
        Enter(key, Obj("Awake", "Awake"));
        Assert.True(MoveToKeySceneL1.key && tracks[1].isPlaying && tracks[2].isPlaying);
        Run(0.5f);
        Assert.True(key.GetComponent<Rigidbody>().useGravity);
        Assert.False(key.GetComponents<BoxCollider>()[1].enabled);
        Run(0.6f);
        Assert.True(key.GetComponents<BoxCollider>()[1].enabled);
        Assert.False(key.GetComponents<BoxCollider>()[0].enabled);

        // Holding the right arrow gives an x velocity of 4, and releasing it gives 0 and State 10.
        // MoveLeft gives -4 facing 253 degrees, and MoveRight after Stop faces 87.
        Input.PressKey(KeyCode.RightArrow);
        Run(0.1f);
        Assert.Equal(4, key.GetComponent<Rigidbody>().velocity.x);
        Input.ReleaseKey(KeyCode.RightArrow);
        Run(0.1f);
        Assert.Equal(0, key.GetComponent<Rigidbody>().velocity.x);
        Assert.Equal(10, key.GetComponent<Animator>().GetInteger("State"));
        key.MoveLeft();
        Run(0.1f);
        Assert.Equal(-4, key.GetComponent<Rigidbody>().velocity.x);
        Assert.Equal(Quaternion.Euler(0, 253, 0), key.transform.localRotation);
        key.Stop();
        key.MoveRight();
        Assert.Equal(Quaternion.Euler(0, 87, 0), key.transform.localRotation);

        // StarterDo reveals the box and light and adds 10. The coin adds 100 for 110 and wins
        // within 0.6 s, saving key 7, and PlayerScore holds 110 later.
        Enter(starter, key.gameObject);
        Frame();
        Assert.True(box.GetComponent<MeshRenderer>().enabled && box.GetComponent<Collider>().enabled && spotlight.enabled);
        Assert.Equal(10, CompletedScore.Acumm);

        Collide(key, Obj("coin"));
        Assert.Equal(110, CompletedScore.Acumm);
        Run(0.6f);
        Assert.True(Shown(key, "nextCanvas"));
        Assert.Equal(1, PlayerPrefs.GetInt("7"));
        Run(5);
        Assert.Equal(110, PlayerPrefs.GetInt("PlayerScore"));
    }

    [Fact]
    public void StarterDoScoresOnceAndOnlyForThePlayer()
    {
        KeyLevel();
        // A drum entering is ignored. The player counts only once: two entries give 10 and raise
        // the box volume to 0.85, and a later entry after the volume is reset to 1 adds nothing.
        Enter(starter, Obj("Drum", "BD1"));
        Assert.False(box.GetComponent<MeshRenderer>().enabled);
        Enter(starter, key.gameObject);
        Enter(starter, key.gameObject);
        Assert.Equal(10, CompletedScore.Acumm);
        Assert.Equal(0.85f, box.GetComponent<AudioSource>().volume);

        box.GetComponent<AudioSource>().volume = 1;
        Enter(starter, key.gameObject);
        Assert.Equal(10, CompletedScore.Acumm);
    }

    [Theory]
    [InlineData("L1KeyNew", typeof(PlayerManagerForKey), "Sword", -50)]
    [InlineData("L1KeyNew", typeof(PlayerManagerForKey), "Wall", 0)]
    [InlineData("L1KeyNew", typeof(PlayerManagerForKey), "Snare", 0)]
    [InlineData("L1Bass", typeof(PlayerManagerForBass), "SP", -50)]
    [InlineData("L1Bass", typeof(PlayerManagerForBass), "Snare", 0)]
    public void EachHurtTakesTheSingleKeyOrBassLifeAndEndsTheRun(string scene, Type manager, string hurt, int score)
    {
        // Sword and SP also take 50 from ScoreManager.score, while Wall and Snare leave it at 0.
        MonoBehaviour player = Started(scene, manager, 4);
        GameObject hurting = Obj(hurt, hurt);
        // Each manager takes a hurt either as a collision or as a trigger and ignores the other.
        Collide(player, hurting);
        Enter(player, hurting);
        Run(0.1f);
        Assert.Equal((0, score), (LivesManagerBass.lives, ScoreManager.score));
        Assert.True((bool)manager.GetField("dead").GetValue(null) && Shown(player, "mySecondCanvas"));
        // After the death a coin neither adds points nor shows nextCanvas.
        Collide(player, Obj("coin"));
        Run(1);
        Assert.Equal(0, CompletedScore.Acumm);
        Assert.False(Shown(player, "nextCanvas"));
    }

    [Theory]
    [InlineData("coin")]
    [InlineData("coin (1)")]
    public void TheL4KeyCoinWinsOnlyWhileAlive(string coin)
    {
        Load("L4Key");
        PlayerManagerForKeyL4 l4 = Player<PlayerManagerForKeyL4>(4);
        Instruments();
        Hud(1);
        Frame();
        // A sword collision costs one life here, leaving 2. With lives then forced to 0, neither
        // coin name wins.
        Collide(l4, Obj("Sword", "Sword"));
        Assert.Equal(2, LivesManager.lives);
        LivesManager.lives = 0;
        Run(0.1f);
        Collide(l4, Obj(coin));
        Run(1);
        Assert.Equal(0, CompletedScore.Acumm);
        Assert.False(Shown(l4, "nextCanvas"));
    }

    PlayerManager parts;
    AudioSource[] kit;

    void PartsScene()
    {
        Load("PartsL2Test");
        // PlayerLives is saved as 3 before the player is created; setting it to 0 later is what
        // ends the run.
        PlayerPrefs.SetInt("PlayerLives", 3);
        kit = Instruments();
        parts = Player<PlayerManager>(3);
        Add<SwipeTest>(Obj("Swipe")).player = parts.transform;
        Hud(1);
        Frame();
    }

    [Fact]
    public void APartsSceneSlidesToTheStartAndCountsItsContacts()
    {
        PartsScene();
        Run(1);
        // In its first second the player slides to about x = 2.17. The start trigger then fixes
        // fallPosX at the current x and stops the slide.
        Assert.Equal(2.17f, parts.transform.position.x, 1);
        Enter(parts, Obj("StartTrigger"));
        float x = parts.transform.position.x;
        Run(0.5f);
        Assert.Equal(x, PlayerManager.fallPosX);
        Assert.Equal(x, parts.transform.position.x);

        // kick and punch follow the held keys: both are true while the keys are down and both
        // false after release.
        Input.PressKey(KeyCode.DownArrow);
        Input.PressKey(KeyCode.RightArrow);
        Frame();
        Assert.True(PlayerManager.kick && PlayerManager.punch);
        Input.ReleaseKey(KeyCode.DownArrow);
        Input.ReleaseKey(KeyCode.RightArrow);
        Frame();
        Assert.False(PlayerManager.kick || PlayerManager.punch);

        // A HiHat drum entry, a wall entry and a spike collision together take all three lives and
        // leave the score at -120. With lives set back to 2, a coin brings the score to 80 and
        // shows nextCanvas.
        Enter(parts, Obj("Drum", "HiHat"));
        Enter(parts, Obj("Wall", "Wall"));
        Collide(parts, Obj("Spike", "SP"));
        Assert.Equal((0, -120), (LivesManager.lives, ScoreManager.score));
        LivesManager.lives = 2;
        Collide(parts, Obj("coin"));
        Assert.Equal(80, ScoreManager.score);
        Assert.True(Shown(parts, "nextCanvas"));

        AudioSource[] tracks = parts.GetComponents<AudioSource>();
        // Awake plus the key zone set triggerAwake and key mode and play tracks 1 and 2; MoveLeft
        // then leaves the x velocity at 0.
        Enter(parts, Obj("Awake", "Awake"));
        Enter(Add<MoveToKeySceneL1>(Obj("KeyZone")), parts.gameObject);
        Assert.True(PlayerManager.triggerAwake && MoveToKeySceneL1.key && tracks[1].isPlaying && tracks[2].isPlaying);
        parts.MoveLeft();
        Frame();
        Assert.Equal(0, parts.GetComponent<Rigidbody>().velocity.x);

        // A saved PlayerLives of 0 is enough for the next frame to set State 1 and show
        // mySecondCanvas.
        PlayerPrefs.SetInt("PlayerLives", 0);
        Frame();
        Assert.Equal(1, parts.GetComponent<Animator>().GetInteger("State"));
        Assert.True(Shown(parts, "mySecondCanvas"));
    }

    [Fact]
    public void ADrumCollisionKillsAndStopsThePlayback()
    {
        PartsScene();
        foreach (AudioSource source in kit)
            source.Play();
        // Colliding with a drum plays the player's first source, stops the three kit sources and
        // shows mySecondCanvas. It also stops the player's x motion.
        Collide(parts, Obj("Drum", "Snare"));
        Assert.True(parts.GetComponents<AudioSource>()[0].isPlaying);
        Assert.False(kit[0].isPlaying || kit[1].isPlaying || kit[2].isPlaying);
        Assert.True(Shown(parts, "mySecondCanvas"));
        float x = parts.transform.position.x;
        Run(0.5f);
        Assert.Equal(x, parts.transform.position.x);
    }

    [Fact]
    public void TheCameraFollowsAtItsStartOffsetAndZooms()
    {
        GameObject player = Obj("Player", "Player", 2);
        // The camera at x 2, y 5 over a player at x 2 gives a follow offset of (0, 5, 0).
        GameObject cam = Obj("Camera", "Untagged", 2, 5);
        Camera camera = Add<Camera>(cam);
        Add<CompleteCameraController>(cam).player = player;
        CameraZoom zoom = Add<CameraZoom>(cam);
        zoom.fovSpeed = 3;
        zoom.maxCamFOV = 70;
        ZoomTrigger trigger = Add<ZoomTrigger>(Obj("ZoomTrigger"));
        // The camera is held at the rotation set before the first frame; the later turn to 90
        // degrees is undone on the next frame.
        cam.transform.rotation = Quaternion.Euler(10, 0, 0);
        Add<Camera_Drums>(cam);
        Frame();

        player.transform.position = new Vector3(6, 1, 0);
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        Frame();
        // The player at (6, 1, 0) plus the (0, 5, 0) offset puts the camera at (6, 6, 0).
        Assert.Equal(new Vector3(6, 6, 0), cam.transform.position);
        Assert.Equal(Quaternion.Euler(10, 0, 0), cam.transform.rotation);

        // The zoom trigger raises the field of view toward maxCamFOV: 69 after 0.05 s, then capped
        // at 70 a frame later.
        Enter(trigger, player);
        Run(0.05f);
        Assert.Equal(69, camera.fieldOfView);
        Frame();
        Assert.Equal(70, camera.fieldOfView);
    }

    [Fact]
    public void TheCameraHoldsXInBassModeAndMeasuresTheOffsetAgainOnceInKeyMode()
    {
        GameObject player = Obj("Player", "Player");
        GameObject cam = Obj("Camera", "Untagged", 0, 5);
        Add<CompleteCameraController>(cam).player = player;
        Frame();

        // Bass mode keeps the camera's x at 0 while y still follows: -4 + 5 = 1.
        MoveToBassSceneL1.bass = true;
        player.transform.position = new Vector3(3, -4, 0);
        Frame();
        Assert.Equal(new Vector3(0, 1, 0), cam.transform.position);

        MoveToBassSceneL1.bass = false;
        // On entering key mode the offset is measured again from the current positions: camera (0,
        // 1, 0) minus player (3, -6, 0) gives (-3, 7, 0). Moving the player to (5, -6, 0) then
        // puts the camera at (2, 1, 0).
        MoveToKeySceneL1.key = true;
        player.transform.position = new Vector3(3, -6, 0);
        Frame();
        Assert.Equal(new Vector3(0, 1, 0), cam.transform.position);
        player.transform.position = new Vector3(5, -6, 0);
        Frame();
        Assert.Equal(new Vector3(2, 1, 0), cam.transform.position);
    }

    [Fact]
    public void SoundTriggersPlayOnThePlayerAndStopOnDeath()
    {
        GameObject player = Obj("Player", "Player");
        Animator anim = Add<Animator>(player);
        AudioSource[] kit = Instruments();
        GameObject all = Obj("PlayAll");
        AudioSource full = Add<AudioSource>(all);
        Add<PlayAll>(all).player = player;
        GameObject crash = Obj("Crash");
        AudioSource[] crashSounds = Sources(crash, 2);
        Add<Crash>(crash);
        GameObject note = Obj("VNote");
        AudioSource noteSound = Add<AudioSource>(note);
        Add<VCompleted>(note);
        GameObject hat = Obj("HiHatModel");
        Animator hatAnim = Add<Animator>(hat);
        GameObject hatTrigger = Obj("HHTrigger");
        hatTrigger.transform.SetParent(hat.transform);
        HHTrigger hh = Add<HHTrigger>(hatTrigger);
        Frame();

        // Each sound target is entered first by a drum, which must not set it off, and then by the
        // player, which must.
        foreach (Component target in new Component[] { kit[0], kit[1], kit[2], full, noteSound, hh })
        {
            Enter(target, Obj("Drum", "BD1"));
            Enter(target, player);
        }
        // The crash ignores KickTrigger and plays both of its sounds on PunchTrigger. The
        // HHTrigger sets the bool on its parent hi-hat model's animator.
        Enter(crash.GetComponent<Crash>(), Obj("KickTrigger"));
        Assert.False(crashSounds[0].isPlaying);
        Enter(crash.GetComponent<Crash>(), Obj("PunchTrigger"));
        Assert.True(kit[0].isPlaying && kit[1].isPlaying && kit[2].isPlaying && full.isPlaying && noteSound.isPlaying);
        Assert.True(crashSounds[0].isPlaying && crashSounds[1].isPlaying && hatAnim.GetBool("HHTrigger"));

        // PlayerManagerForBass.dead stops only the third kit source. The HH death flag together
        // with State 1 then stops the first two kit sources and the PlayAll source.
        PlayerManagerForBass.dead = true;
        Frame();
        Assert.True(kit[0].isPlaying && kit[1].isPlaying);
        Assert.False(kit[2].isPlaying);
        PlayerManagerForHH.dead = true;
        anim.SetInteger("State", 1);
        Frame();
        Assert.False(kit[0].isPlaying || kit[1].isPlaying || full.isPlaying);
    }

    [Fact]
    public void ScrollingArrowsHideAndShowAroundTheirBoundaries()
    {
        GameObject rect = Obj("Rect");
        GameObject upArrow = Obj("ArrowUp");
        SpriteRenderer up = Add<SpriteRenderer>(upArrow);
        Add<ScrollingArrowUp>(upArrow).rect = rect;
        GameObject downArrow = Obj("Arrow");
        SpriteRenderer down = Add<SpriteRenderer>(downArrow);
        Add<ScrollongArrow>(downArrow).rect = rect;

        // The order matters. Up shows from y = -25 upward. Down hides at 20, stays hidden at 19.8
        // on the way back, and shows again by 19.
        foreach (var (y, upShown, downShown) in new[] { (-26f, false, true), (-25.5f, false, true), (-25f, true, true), (19.8f, true, true), (20f, true, false), (19.8f, true, false), (19f, true, true) })
        {
            rect.transform.position = new Vector3(0, y, 0);
            Frame();
            Assert.Equal((upShown, downShown), (up.enabled, down.enabled));
        }
    }

    [Fact]
    public void SceneryMarksNotesAndKeepsTheScoreCanvasAcrossALoad()
    {
        Load("L1Snare");
        GameObject sd = Obj("SD", "Snare");
        Add<SDbehavior>(sd);
        GameObject hh = Obj("HH", "HiHat");
        Add<HHbehavior>(hh);
        GameObject canvas = Obj("ScoreCanvas");
        Add<ScoreCanvas>(canvas);
        GameObject text = Obj("ScoreText");
        text.transform.SetParent(canvas.transform);
        GameObject crash = Obj("Crash");
        Sources(crash, 2);
        Add<Crash>(crash);
        GameObject other = Obj("Other");
        GameObject button = Obj("Button");
        button.transform.SetParent(other.transform);
        Frame();

        // After DestroyHH the hi-hat is gone within 39.9 s, while the snare marker lasts until
        // between 39.9 and 40.1 s.
        hh.SendMessage("DestroyHH", null);
        Run(39.9f);
        Assert.True(sd != null && hh == null);
        Run(0.2f);
        Assert.True(sd == null);

        // Loading L1Bass keeps the score canvas with its child and the crash object, while the
        // other object and its child are removed; L1Bass is build index 5.
        SceneManager.LoadScene("L1Bass");
        Frame();
        Assert.True(canvas != null && text != null && crash != null && other == null && button == null);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
    }
}
