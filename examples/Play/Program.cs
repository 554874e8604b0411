using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the menu and the first kick level on the stand-in: builds each scene's
/// objects when it loads, runs frames at 60 per second, presses the down arrow at the given times
/// and delivers the contacts. Every figure printed is computed by the game's scripts.
/// </summary>
public class Program
{
    const float FrameTime = 1f / 60;
    // A note touches the player's body once its impact point (0.62 before its centre) reaches the
    // player, and a kick reaches a note up to 2 units ahead.
    const float BodyReach = 0.62f;
    const float KickReach = 2f;

    static MoveToL1 startButton;
    static Button levelButton;
    static PlayerManagerForKick player;
    static KickTriggerForSingles kickTrigger;
    static List<GameObject> notes;
    static GameObject deathCanvas;
    static GameObject nextCanvas;
    static Dictionary<GameObject, MainMenu> menuButtons;
    static float levelStart;

    public static void Main(string[] args)
    {
        Queue<float> kicks = new Queue<float>(args.Select(a => float.Parse(a, CultureInfo.InvariantCulture)).OrderBy(t => t));
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene("Splash");
        Step(3);
        Console.WriteLine("Main menu: the L1HH button is " + (levelButton.interactable ? "unlocked" : "locked"));

        startButton.OnClick();
        Step(2);
        Console.WriteLine("L1Kick: kicks at " + (kicks.Count > 0 ? string.Join(", ", kicks) + " s" : "no time"));
        Play(kicks);

        GameObject shown = nextCanvas.activeSelf ? nextCanvas : deathCanvas;
        if (shown == nextCanvas)
        {
            Step(240);
            Console.WriteLine("Won: key \"3\" saved as " + PlayerPrefs.GetInt("3") + ", PlayerScore after the count-up " + PlayerPrefs.GetInt("PlayerScore"));
        }
        else
            Console.WriteLine(deathCanvas.activeSelf ? "Dead: the death canvas is shown" : "The level did not end");

        menuButtons[shown].OnClick();
        Step(2);
        Console.WriteLine("Main menu: the L1HH button is " + (levelButton.interactable ? "unlocked" : "locked"));
    }

    static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
            FrameLoop.RunFrame(FrameTime);
    }

    /// <summary>Runs the level until a canvas ends it, pressing the down arrow for one frame at each
    /// time and reporting every change of score or lives.</summary>
    static void Play(Queue<float> kicks)
    {
        HashSet<GameObject> kicked = new HashSet<GameObject>();
        HashSet<GameObject> touched = new HashSet<GameObject>();
        int score = CompletedScore.Acumm;
        int lives = LivesManager.lives;
        while (!deathCanvas.activeSelf && !nextCanvas.activeSelf && Time.time - levelStart < 20)
        {
            float now = Time.time - levelStart;
            bool press = kicks.Count > 0 && kicks.Peek() <= now;
            if (press)
            {
                kicks.Dequeue();
                Input.PressKey(KeyCode.DownArrow);
            }
            Step(1);
            Input.ReleaseKey(KeyCode.DownArrow);
            foreach (GameObject note in notes.Where(n => n != null))
            {
                float gap = note.transform.position.x - player.transform.position.x;
                if (PlayerManagerForKick.kick && gap <= KickReach && kicked.Add(note))
                    kickTrigger.gameObject.SendMessage("OnTriggerEnter", note.GetComponent<Collider>());
                if (gap <= BodyReach && touched.Add(note))
                    player.gameObject.SendMessage("OnTriggerEnter", note.GetComponent<Collider>());
            }
            if (CompletedScore.Acumm != score || LivesManager.lives != lives)
            {
                string what = LivesManager.lives < lives ? "miss" : "hit ";
                Console.WriteLine($"{now,5:F2} s  {what}  score {CompletedScore.Acumm,4}  lives {LivesManager.lives}");
                score = CompletedScore.Acumm;
                lives = LivesManager.lives;
            }
        }
    }

    static void Build(Scene scene)
    {
        if (scene.name == "Splash")
            new GameObject("Loader").AddComponent<LoadMenu>();
        else if (scene.name == "MainMenu")
            BuildMenu();
        else if (scene.name == "L1Kick")
            BuildLevel();
    }

    static void BuildMenu()
    {
        startButton = new GameObject("StartButton").AddComponent<MoveToL1>();
        GameObject l1hh = new GameObject("T1L2Button");
        l1hh.AddComponent<Image>();
        levelButton = l1hh.AddComponent<Button>();
        T1L2Button script = l1hh.AddComponent<T1L2Button>();
        script.locked = new Sprite();
        script.unlocked = new Sprite();
    }

    static void BuildLevel()
    {
        levelStart = Time.time;
        menuButtons = new Dictionary<GameObject, MainMenu>();
        GameObject body = new GameObject("Player") { tag = "Player" };
        body.AddComponent<Animator>();
        body.AddComponent<Rigidbody>();
        body.AddComponent<BoxCollider>();
        body.AddComponent<BoxCollider>();
        for (int i = 0; i < 4; i++)
            body.AddComponent<AudioSource>();
        player = body.AddComponent<PlayerManagerForKick>();
        player.X = Mark("X");
        player.pauseMenu = Canvas("PauseCanvas", false);
        deathCanvas = player.mySecondCanvas = Canvas("DeathCanvas", true);
        nextCanvas = player.nextCanvas = Canvas("NextCanvas", true);

        GameObject trigger = new GameObject("KickTrigger");
        trigger.transform.SetParent(body.transform);
        kickTrigger = trigger.AddComponent<KickTriggerForSingles>();
        kickTrigger.myPlayer = body;
        kickTrigger.V = Mark("V");
        kickTrigger.VDone = Mark("VDone");
        kickTrigger.plusTen = Mark("plusTen");

        notes = new List<GameObject>();
        for (int i = 1; i <= 4; i++)
        {
            GameObject note = new GameObject("BassDrum") { tag = "BD" + i };
            note.transform.position = new Vector3(2 + 4 * i, 0, 0);
            note.AddComponent<BoxCollider>();
            notes.Add(note);
        }

        GameObject bar = new GameObject("CompleteBar");
        Slider slider = bar.AddComponent<Slider>();
        ScoreManager scoreManager = Text("Score").AddComponent<ScoreManager>();
        scoreManager.completeBar = slider;
        scoreManager.numOfBD = 4;
        Text("CompletedScore").AddComponent<CompletedScore>();
        Text("Lives").AddComponent<LivesManager>();
    }

    static GameObject Mark(string name)
    {
        GameObject mark = new GameObject(name);
        mark.AddComponent<Animator>();
        return mark;
    }

    /// <summary>An inactive canvas; the death and next canvases hold a main-menu button.</summary>
    static GameObject Canvas(string name, bool menuButton)
    {
        GameObject canvas = new GameObject(name);
        canvas.SetActive(false);
        if (menuButton)
        {
            GameObject button = new GameObject("MainMenuButton");
            button.transform.SetParent(canvas.transform);
            menuButtons[canvas] = button.AddComponent<MainMenu>();
        }
        return canvas;
    }

    static GameObject Text(string name)
    {
        GameObject text = new GameObject(name);
        text.AddComponent<Text>();
        text.AddComponent<Animator>();
        return text;
    }
}
