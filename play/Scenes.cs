// The host's part: the game's scenes and prefabs, built from the game's classes with the fields the Unity editor would set.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The static constructor runs on first use, the Scenes.Load call at start-up, so every prefab and
/// scene builder is registered before any scene is built.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Explosion and the five obstacle prefabs, by name; Obstacle&lt;T&gt; adds each obstacle as it
    /// builds it.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    static Scenes()
    {
        Prefabs["Explosion"] = Engine.Prefab(Make("Explosion"));
        Prefabs["Explosion"].AddComponent<ParticleSystem>();
        var snow = Engine.Prefab(Make("SnowParticle"));
        snow.AddComponent<ParticleSystem>();
        // Stored under the path that Resources.Load looks up in Engine.Assets.
        Engine.Assets["Prefab\\ParticleSystems\\SnowParticle"] = snow;

        var plane = Engine.Prefab(Make("BasePlane"));
        // The 10 by 10 box scaled by 3 gives bounds of 30 by 0 by 30: a flat tile 30 units wide
        // with no thickness.
        plane.transform.localScale = new Vector3(3, 1, 3);
        plane.AddComponent<Collider>().size = new Vector3(10, 0, 10);
        plane.AddComponent<Renderer>().size = new Vector3(10, 0, 10);
        plane.AddComponent<TriggerPlane>();
        // Each Obstacle<T> call also stores its prefab in Prefabs, which is why the Squirrel entry
        // exists on the next line.
        plane.AddComponent<TerrainObjectGeneration>().objects = new[]
        {
            Obstacle<Rock>("Rock", "Rock"), Obstacle<Tree>("Tree", "Tree"), Obstacle<SnowMan>("SnowMan", "Snowman"),
            Obstacle<Santa>("Santa", "Santa"), Obstacle<Squirrel>("Squirrel", "Squirrel")
        };
        Prefabs["Squirrel"].AddComponent<FixedJoint>();

        // Tilted so that the planes ahead, at -forward, lie downhill; its first plane lies at (0, 0) under the ball.
        var controller = Make("PlaneController");
        // A pitch of -15 degrees gives a forward of about (0, 0.26, 0.97), so one unit along
        // -forward drops about 0.26.
        controller.transform.eulerAngles = new Vector3(-15, 0, 0);
        controller.AddComponent<PlaneController>().terrainTemplate = plane;
        // Instantiate appends "(Clone)", so the name is set back; the tile becomes a child before
        // the controller is registered, so copies made of the controller carry it along.
        var first = (GameObject)Object.Instantiate(plane, Vector3.zero, controller.transform.rotation);
        first.name = plane.name;
        first.transform.parent = controller.transform;
        Engine.Assets["Prefab\\Terrain\\PlaneController"] = Engine.Prefab(controller);

        // Each name maps to the method that builds that scene's objects; these are the names Load
        // accepts.
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["Game"] = Game;
        Engine.Scenes["EndingScene"] = EndingScene;
    }

    // A fresh start in the named scene, with the generator seeded.
    public static void Load(string scene)
    {
        Engine.Reset();
        // Reseeding after the reset makes each load draw the same random sequence, whatever ran
        // before.
        Random.InitState(1);
        Engine.Load(scene);
    }

    public static void Run(int frames, params string[] held)
    {
        // The named buttons stay held for every frame of this run and are released after it; the
        // run stops early once the game quits.
        Engine.Held.UnionWith(held);
        for (int i = 0; i < frames && !Engine.Quitting; i++)
        {
            Engine.Frame();
        }
        Engine.Held.Clear();
    }

    static void MainMenu()
    {
        AddAudioManager();
        var canvas = Make("Canvas").transform;
        Make("MainMenu", canvas).AddComponent<MainMenuController>();
        foreach (var panel in new[] { "OptionsPanel", "CreditsPanel", "ExitPanel" })
        {
            // Each panel carries only an Animator, whose SlideIn flag ShowUI prints.
            Make(panel, canvas).AddComponent<Animator>();
        }
    }

    static void Game()
    {
        var sun = Make("Sun");
        var ball = Make("Snowball", null, "Player");
        // One unit above the first terrain tile, which lies at the origin.
        ball.transform.position = new Vector3(0, 1, 0);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>().size = Vector3.one;
        ball.AddComponent<Renderer>().size = Vector3.one;
        var snowball = ball.AddComponent<Snowball>();
        snowball.deathExplosion = Prefabs["Explosion"];
        snowball.Sun = sun.transform;
        var input = ball.AddComponent<pInput>();
        ball.AddComponent<PurityControl>().PurityMaterial = new Material();
        // Needed only so that Show can print whether the ball is grounded.
        ball.AddComponent<GroundProbe>();

        // The MainCamera tag is what Camera.main looks for.
        var camera = Make("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 30, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<myCamera>().Focus = snowball;
        AddAudioManager();

        var canvas = Make("Canvas").transform;
        var intro = Make("Introduction", canvas).AddComponent<IntroductionHandler>();
        var hud = Make("PlayerUI", canvas);
        var score = hud.AddComponent<ScoreGiver>();
        score.Player = snowball;
        score.ScoreText = Make("Score", hud.transform).AddComponent<Text>();
        score.SpeedMultiplierText = Make("SpeedMultiplier", hud.transform).AddComponent<Text>();
        score.PurityMultiplierText = Make("PurityMultiplier", hud.transform).AddComponent<Text>();
        score.SizeMultiplierText = Make("SizeMultiplier", hud.transform).AddComponent<Text>();
        // The HUD starts inactive, so Find and Show skip it until it is activated.
        hud.SetActive(false);
        Set(intro, "m_PlayerUI", hud);
        Set(intro, "m_MainMusic", new AudioClip { name = "MainMusic" });

        var pause = Make("PauseMenu", canvas);
        var main = Make("MainPanel", pause.transform);
        var options = Make("OptionsPanel", pause.transform);
        var sliders = options.AddComponent<InGameOptions>();
        var music = Make("MusicSlider", options.transform).AddComponent<Slider>();
        var effects = Make("SFXSlider", options.transform).AddComponent<Slider>();
        // Both volume sliders start full, at 1.
        music.value = effects.value = 1;
        Set(sliders, "m_MusicSlider", music);
        Set(sliders, "m_SFXSlider", effects);
        var menu = pause.AddComponent<PauseMenu>();
        Set(menu, "m_MainPanel", main);
        Set(menu, "m_OptionsPanel", options);
        options.SetActive(false);
        // The options panel and the whole pause menu start hidden.
        pause.SetActive(false);
        Set(input, "m_PauseMenu", pause);
    }

    static void EndingScene()
    {
        var canvas = Make("Canvas").transform;
        var text = Make("EndText", canvas);
        var flashing = text.AddComponent<FlashingText>();
        flashing.EndText = text.AddComponent<Text>();
        flashing.EndMusic = new AudioClip { name = "EndMusic" };
        Make("EndingScreen", canvas).AddComponent<EndingScreenController>();
        var squirrel = Make("DancingSquirrel").AddComponent<DancingSquirrel>();
        squirrel.Amplitude = new Vector3(0, 0, 10);
        squirrel.JumpAmplitude = 0.1f;
    }

    // The music plays on a child, so that the manager's own sources are its effect channels.
    static void AddAudioManager()
    {
        var manager = Make("AudioManager").AddComponent<AudioManager>();
        // The child named Music is the AudioSource that Show reports.
        Set(manager, "m_MusicSource", Make("Music", manager.transform).AddComponent<AudioSource>());
    }

    static GameObject Obstacle<T>(string name, string tag) where T : Obstacle, new()
    {
        var prefab = Engine.Prefab(Make(name, null, tag));
        var collider = prefab.AddComponent<Collider>();
        collider.size = new Vector3(2, 2, 2);
        // A trigger, so the ball passes through an obstacle and both get OnTriggerEnter instead of
        // the ball being pushed out.
        collider.isTrigger = true;
        prefab.AddComponent<Renderer>().size = collider.size;
        var obstacle = prefab.AddComponent<T>();
        obstacle.Explosion = Prefabs["Explosion"];
        // Sounds are named after the prefab, as RockHit1 and RockHit2 for the rock.
        obstacle.DeathSounds = new[] { new AudioClip { name = name + "Hit1" }, new AudioClip { name = name + "Hit2" } };
        obstacle.Density = 1;
        // The assignment both registers the prefab and returns it.
        return Prefabs[name] = prefab;
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        return g;
    }

    // Sets a private [SerializeField] field, as Unity's loader does.
    static void Set(object target, string field, object value)
    {
        // The field name must match exactly: a wrong one makes GetField return null, and SetValue
        // then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
