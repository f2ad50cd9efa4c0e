// The host program: loads the scene through the engine stand-in, runs the first frame, then reads
// one command a line from standard input and turns it into frames, touches, clicks and slides.
using System;
using System.Globalization;
using System.Linq;
using AlteRix.ShapeShift;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extension methods may only live in a non-generic static class, which is why IsChildOf is
/// declared here.
/// </summary>
static class Program
{
    /// <summary>
    /// Numbers are parsed and printed with a dot, whatever the machine's culture, so "wait 0.5" and
    /// "slide Music 0.25" read the same everywhere.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    /// <summary>
    /// Kept from Scene.Build so that Show can limit its listing to elements under the screens.
    /// </summary>
    static Transform canvas;

    static void Main()
    {
        canvas = Scene.Build();
        EngineHost.Load();
        EngineHost.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces make no blank words, and a blank line
            // gives no words and is skipped without an echo.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            // The words after the command are joined with single spaces, so a name with a space
            // still matches: "click  Rate   Us" looks up "Rate Us".
            string rest = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "wait":
                    // Exactly one number is taken. For example, "wait 3" covers the three
                    // one-second steps of the countdown before the controls are given back.
                    if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, Invariant, out float seconds))
                        EngineHost.Run(seconds);
                    else
                        Console.WriteLine("usage: wait SECONDS");
                    break;
                case "click":
                    Click(rest);
                    break;
                case "swipe":
                    Swipe(words);
                    break;
                case "slide":
                    Slide(words);
                    break;
                case "show":
                    Show();
                    break;
                case "inspect":
                    Inspect(rest);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0] + " (wait, click, swipe, slide, show, inspect)");
                    break;
            }
        }
    }

    /// <summary>
    /// The component of that type on an object of that name, an active one first.
    /// </summary>
    static T FindUi<T>(string name) where T : Component
    {
        // Several screens reuse names such as "Close", "Music", "SFX", "Help" and "Next", so every
        // match is collected first.
        var found = EngineHost.Objects.Where(go => go.name == name).Select(go => go.GetComponent<T>()).Where(c => c != null).ToList();
        // An active match wins, so "click Close" presses the open screen's Close. Otherwise a
        // hidden match is returned, so callers can report it as hidden rather than missing; null
        // if there is none.
        return found.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? found.FirstOrDefault();
    }

    static void Click(string name)
    {
        Button button = FindUi<Button>(name);
        // The checks run in this order: missing, then hidden, then refused by Click. Only a press
        // that succeeds is followed by a frame.
        if (button == null)
            Console.WriteLine("no button named " + name);
        else if (!button.gameObject.activeInHierarchy)
            Console.WriteLine(name + " is hidden");
        else if (!button.Click())
            Console.WriteLine(name + " can't be pressed now");
        else
            EngineHost.Frame();
    }

    static void Swipe(string[] words)
    {
        // The default distance stays 200 unless a third word is given and parses.
        float pixels = 200f;
        var directions = new[] { ("left", new Vector3(-1f, 0f, 0f)), ("right", new Vector3(1f, 0f, 0f)), ("up", Vector3.up), ("down", Vector3.down) };
        // With no match, or no direction word, FirstOrDefault yields a tuple whose Item1 is null,
        // which the next check reports as a usage error.
        var direction = directions.FirstOrDefault(d => words.Length > 1 && d.Item1 == words[1]);
        if (direction.Item1 == null || words.Length > 3 || (words.Length == 3 && !float.TryParse(words[2], NumberStyles.Float, Invariant, out pixels)))
        {
            Console.WriteLine("usage: swipe left|right|up|down [PIXELS]");
            return;
        }
        // The touch starts at the screen centre. For "swipe right 300" both the Moved and the
        // Ended points lie 300 pixels right of it.
        var middle = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Input.Feed(TouchPhase.Began, middle);
        Input.Feed(TouchPhase.Moved, middle + direction.Item2 * pixels);
        Input.Feed(TouchPhase.Ended, middle + direction.Item2 * pixels);
        for (int i = 0; i < 3; i++)
            EngineHost.Frame();
    }

    static void Slide(string[] words)
    {
        // The name is every word between the command and the last word, so "slide Music 0.5" gives
        // "Music". With only two words the name is empty, but the length check reports usage
        // first.
        string name = string.Join(" ", words.Skip(1).Take(words.Length - 2));
        Slider slider = FindUi<Slider>(name);
        if (words.Length < 3 || !float.TryParse(words[words.Length - 1], NumberStyles.Float, Invariant, out float value))
            Console.WriteLine("usage: slide NAME VALUE");
        else if (slider == null)
            Console.WriteLine("no slider named " + name);
        else if (!slider.gameObject.activeInHierarchy)
            Console.WriteLine(name + " is hidden");
        else
        {
            // Setting value raises onValueChanged in UnityEngine.UI, so the listener wired by
            // Scene stores the volume.
            slider.value = value;
            EngineHost.Frame();
        }
    }

    /// <summary>
    /// A line for each active screen element, then one for the player.
    /// </summary>
    static void Show()
    {
        // Only objects whose parent is the canvas or lies under it are listed. This leaves out the
        // canvas itself, the player and the track.
        foreach (GameObject go in EngineHost.Objects.Where(go => go.activeInHierarchy && go.transform.parent != null && go.transform.parent.IsChildOf(canvas)))
        {
            // Each component type is tested on its own, so an object with several of them prints
            // several lines.
            if (go.GetComponent<Text>() is Text text)
                Console.WriteLine("text " + go.name + ": " + text.text);
            if (go.GetComponent<Slider>() is Slider slider)
                Console.WriteLine("slider " + go.name + ": " + slider.value.ToString("0.00", Invariant));
            if (go.GetComponent<Button>() is Button button)
                Console.WriteLine("button " + go.name + (button.interactable ? "" : " (can't be pressed)"));
            if (go.GetComponent<Image>() is Image image)
                Console.WriteLine("image " + go.name + (image.sprite != null ? ": " + image.sprite.name : ""));
        }
        InputHandler input = InputHandler._instance;
        ObjectHandler player = ObjectHandler._instance;
        Console.WriteLine(string.Format(Invariant, "player: lane {0}, shape {1}, z {2:0.0}, speed {3:0.0} (to {4:0}), score {5}",
            input.currentLane, player.objectType, player.transform.position.z, input.currentSpeed, input.requiredSpeed, player.score));
    }

    static void Inspect(string name)
    {
        // Every GameObject has a Transform, so this finds any object by name, preferring an active
        // one.
        GameObject go = FindUi<Transform>(name)?.gameObject;
        if (go == null)
        {
            Console.WriteLine("no object named " + name);
            return;
        }
        Transform t = go.transform;
        // There are three states: active in the hierarchy; its own flag on but a parent off; or
        // its own flag off.
        string line = string.Format("{0}: {1}, position {2}, scale {3}, rotation {4}", name,
            go.activeInHierarchy ? "active" : go.activeSelf ? "inactive (a parent is off)" : "inactive", t.position, t.localScale, t.eulerAngles);
        if (go.GetComponent<Image>() is Image image)
            line += ", colour " + image.color;
        if (go.GetComponent<Renderer>() is Renderer renderer)
            line += ", material colour " + renderer.material.color + ", renderer " + (renderer.enabled ? "on" : "off");
        if (go.GetComponent<Animator>() is Animator animator)
            line += ", animator " + animator;
        Console.WriteLine(line);
    }

    static bool IsChildOf(this Transform t, Transform ancestor)
    {
        // The check is true for the ancestor itself as well. Show applies it to an object's
        // parent, so the screens, which are direct children of the canvas, are listed too.
        return t == ancestor || (t.parent != null && t.parent.IsChildOf(ancestor));
    }
}
