using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and builds the objects a scene would hold, the way the
/// scripts expect them.
/// </summary>
public abstract class World
{
    protected const float Tick = 1f / 60;

    protected World()
    {
        FrameLoop.Reset();
        PlayerPrefs.DeleteAll();
        foreach (Type type in typeof(LoadMenu).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
    }

    protected static void Frame() => FrameLoop.RunFrame(Tick);

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds - Tick / 2; t += Tick)
            Frame();
    }

    /// <summary>Makes the scene active, as its load would, before its objects are built.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frame();
    }

    protected static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    protected static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    protected static MonoBehaviour Add(GameObject go, Type script) => (MonoBehaviour)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(go, null);

    protected static AudioSource[] Sources(GameObject go, int count)
    {
        AudioSource[] sources = new AudioSource[count];
        for (int i = 0; i < count; i++)
            sources[i] = Add<AudioSource>(go);
        return sources;
    }

    /// <summary>An inactive canvas, as the pause, death and next canvases start.</summary>
    protected static GameObject Hidden(string name)
    {
        GameObject go = Obj(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>A mark prefab (X, V, VDone, plusTen) with the Animator its clones fade with.</summary>
    protected static GameObject Mark(string name)
    {
        GameObject go = Obj(name);
        Add<Animator>(go);
        return go;
    }

    /// <summary>The player tagged Player: Animator, Rigidbody, the horizontal and vertical boxes and
    /// the given number of AudioSources, then the manager with its canvases and X mark.</summary>
    protected static T Player<T>(int sources, float x = 0) where T : MonoBehaviour, new() => (T)Player(typeof(T), sources, x);

    protected static MonoBehaviour Player(Type script, int sources, float x = 0)
    {
        GameObject go = Obj("Player", "Player", x);
        Add<Animator>(go);
        Add<Rigidbody>(go);
        Add<BoxCollider>(go);
        Add<BoxCollider>(go);
        Sources(go, sources);
        MonoBehaviour manager = Add(go, script);
        Set(manager, "pauseMenu", Hidden("PauseMenu"));
        Set(manager, "mySecondCanvas", Hidden("DeathCanvas"));
        Set(manager, "nextCanvas", Hidden("NextCanvas"));
        Set(manager, "X", Mark("X"));
        Set(manager, "speedXKey", 4f);
        return manager;
    }

    /// <summary>A level's player with the penta instruments, the HUD and the bass lives, started.</summary>
    protected static MonoBehaviour Started(string scene, Type manager, int sources)
    {
        Load(scene);
        MonoBehaviour player = Player(manager, sources);
        Instruments();
        Hud(10);
        Hud<LivesManagerBass>("BassLives");
        Frame();
        return player;
    }

    /// <summary>A hit trigger under the player, with its player and its marks.</summary>
    protected static T Trigger<T>(Component player) where T : MonoBehaviour, new() => (T)Trigger(typeof(T), player);

    protected static MonoBehaviour Trigger(Type script, Component player)
    {
        GameObject go = Obj(script.Name);
        go.transform.SetParent(player.transform);
        MonoBehaviour trigger = Add(go, script);
        Set(trigger, "myPlayer", player.gameObject);
        foreach (string mark in new[] { "V", "VDone", "VDoneOpenHH", "plusTen" })
            Set(trigger, mark, Mark(mark));
        return trigger;
    }

    /// <summary>The HUD: ScoreManager with its bar, CompletedScore and LivesManager.</summary>
    protected static Slider Hud(float notes)
    {
        Slider bar = Add<Slider>(Obj("CompleteBar"));
        ScoreManager score = Hud<ScoreManager>("Score");
        score.completeBar = bar;
        score.numOfBD = notes;
        Hud<CompletedScore>("CompletedScore");
        Hud<LivesManager>("Lives");
        return bar;
    }

    protected static int Count(string name) => GameObject.FindGameObjectsWithTag("Untagged").Count(go => go.name == name);

    /// <summary>The PlayKick, PlayHH and PlaySnare sources and the five spheres, as a penta scene
    /// holds them.</summary>
    protected static AudioSource[] Instruments()
    {
        Type[] scripts = { typeof(PlayKick), typeof(PlayHH), typeof(PlaySnare), typeof(Sphere), typeof(Sphere1), typeof(Sphere2), typeof(Sphere3), typeof(Sphere4) };
        return scripts.Select(script =>
        {
            GameObject go = Obj(script.Name);
            AudioSource source = Add<AudioSource>(go);
            Add(go, script);
            return source;
        }).ToArray();
    }

    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field)?.SetValue(target, value);
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field).GetValue(target);
    }

    /// <summary>A text with an Animator, the way the HUD figures are built.</summary>
    protected static T Hud<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject go = Obj(name);
        Add<Text>(go);
        Add<Animator>(go);
        return Add<T>(go);
    }

    protected static void Enter(Component target, GameObject other) => target.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>());

    protected static void Collide(Component target, GameObject other) => target.gameObject.SendMessage("OnCollisionEnter", new Collision(other));

    protected static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Frame();
        Input.ReleaseKey(key);
    }

    protected static bool Shown(Component manager, string canvas) => Get<GameObject>(manager, canvas).activeSelf;
}
