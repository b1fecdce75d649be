// The start: plays the game on the stand-in engine with the commands typed on standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Only a "--editor" argument on the command line makes Application.isEditor true.
Application.isEditor = args.Contains("--editor");
// Scenes.Load resets the engine and seeds the generator with 1, so the same typed commands replay
// the same game.
Scenes.Load("MainMenu");
Show();
string line;
// Ends at the end of standard input or once Application.Quit has set Engine.Quitting.
while (!Engine.Quitting && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        // A leading number runs that many frames with the other words held as buttons or keys, so
        // "50 A B" runs 50 frames holding A and B, and a lone number holds nothing.
        if (words.Length > 0 && int.TryParse(words[0], out int frames))
        {
            Scenes.Run(frames, words[1..]);
        }
        else if (words.Length is 3 or 4 && words[0] == "click")
        {
            // "click Object Method" calls a method that takes no parameters; an optional fourth
            // word becomes its single argument through Argument.
            Click(words[1], words[2], words.Length == 4 ? words[3] : null);
        }
        else if (words.Length == 3 && words[0] == "slide" && GameObject.Find(words[1])?.GetComponent<Slider>() is Slider slider)
        {
            // Parsed with the invariant culture, so the decimal point is always a dot; text that
            // doesn't parse throws and is reported below.
            slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
        }
        else
        {
            Console.WriteLine("no such command, object or slider: " + line);
        }
    }
    catch (Exception e)
    {
        // A method called through reflection throws TargetInvocationException, so the inner
        // exception carries the useful message.
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
    Show();
}

// What a UI button does: calls a public method of a behaviour on the named active object.
static void Click(string name, string method, string text)
{
    // A missing or inactive object gives an empty array, so the loop is skipped and the message at
    // the end is printed.
    foreach (var b in GameObject.Find(name)?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0])
    {
        // With no text only methods without parameters match; with text only those with exactly
        // one.
        foreach (var m in b.GetType().GetMethods().Where(m => m.Name == method && m.GetParameters().Length == (text == null ? 0 : 1)))
        {
            object arg = text == null ? null : Argument(m.GetParameters()[0].ParameterType, text);
            // A null argument means the text didn't fit this parameter type, so the next method or
            // behaviour is tried; only the first that fits is called.
            if (text == null || arg != null)
            {
                m.Invoke(b, text == null ? null : new[] { arg });
                return;
            }
        }
    }
    Console.WriteLine("no active object " + name + " with a method " + method + " that takes " + (text ?? "nothing"));
}

// A GameObject or a component of the type found by that name, else a number, else the text itself.
static object Argument(Type type, string text)
{
    // float is the only type read as a number; text that doesn't parse gives null, which makes
    // Click skip the method.
    if (type == typeof(float))
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : null;
    }
    var found = GameObject.Find(text);
    // A string parameter gets the text unchanged, a GameObject parameter the active object of that
    // name, and any other type the first component on that object that is an instance of it, or
    // null.
    return type == typeof(string) ? text : type == typeof(GameObject) ? found : found?.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
}

// What the screen would show.
static void Show()
{
    Console.WriteLine($"[{Engine.Scene}] frame {Time.frameCount}, timeScale {Time.timeScale}");
    var music = GameObject.Find("Music")?.GetComponent<AudioSource>();
    Console.WriteLine(music == null ? "music: none" : $"music: {(music.isPlaying ? music.clip.name : "none")}, volume {music.volume}");
    if (GameObject.Find("Canvas") is GameObject canvas)
    {
        ShowUI(canvas.transform, "  ");
    }
    if (GameObject.Find("Snowball")?.GetComponent<Snowball>() is Snowball ball)
    {
        var purity = ball.GetComponent<PurityControl>();
        var body = ball.GetComponent<Rigidbody>();
        Console.WriteLine($"snowball at {ball.transform.position}, size {ball.transform.localScale.x:0.00}, speed {(body == null ? 0 : body.velocity.magnitude):0.0}, grounded {GroundProbe.Grounded}, dirt {purity.GetDirtVal():0.00}, pee {purity.GetPeeVal():0.00}");
        Console.WriteLine($"planes {UnityEngine.Object.FindObjectsOfType<TriggerPlane>().Length}, obstacles {UnityEngine.Object.FindObjectsOfType<Obstacle>().Length}");
    }
}

static void ShowUI(Transform parent, string indent)
{
    foreach (Transform child in parent)
    {
        var g = child.gameObject;
        // An inactive object is skipped together with its whole subtree.
        if (g.activeInHierarchy)
        {
            var text = g.GetComponent<Text>();
            var slider = g.GetComponent<Slider>();
            var animator = g.GetComponent<Animator>();
            // Line breaks in a text become "|" so each object keeps one output line; its children
            // follow, indented two more spaces.
            Console.WriteLine(indent + g.name + (text == null ? "" : $" \"{text.text.Replace("\n", "|")}\"") + (slider == null ? "" : $" slider {slider.value}") + (animator == null ? "" : $" SlideIn {animator.GetBool("SlideIn")}"));
            ShowUI(child, indent + "  ");
        }
    }
}

// The host's display aid: notes in Update, before LateUpdate clears it, whether the ball is grounded.
public class GroundProbe : MonoBehaviour
{
    public static bool Grounded;

    /// <summary>
    /// Needs a Snowball on the same object; the value is static so that Show can read it without
    /// finding the probe.
    /// </summary>
    void Update() => Grounded = GetComponent<Snowball>().IsGrounded();
}
