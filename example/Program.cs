/*
 * Drives the game from typed text. Run registers the three scene builders, loads scene 0 and runs
 * one frame, then passes each input line to Command until the input ends or Application.Quit
 * raises quitting. Command maps a verb to a host action: it clicks a button, sets the single
 * touch, collides two objects, runs frames or prints an object. Show and Format render an object's
 * components by reflection.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It loads the main menu, runs its first frame, then reads
/// typed commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        bool quit = false;
        // The lambda captures the local quit, so a quit inside a command stops the loop before
        // another line is read. The finally unhooks it, so a later Run keeps no stale handler.
        Action stop = () => quit = true;
        Application.quitting += stop;
        // With the invariant culture, "touch 960.5 540" parses with a dot on any machine, and
        // printed numbers use dots.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            Scenes.Register();
            Application.LoadLevel(0);
            // One frame before the first command, so the menu's active scripts have had Start
            // called.
            EngineHost.Frame();
            string line;
            while (!quit && (line = input.ReadLine()) != null)
            {
                Command(line);
            }
        }
        finally
        {
            Application.quitting -= stop;
        }
    }

    /// <summary>Carries out one typed command.</summary>
    public static void Command(string line)
    {
        // Only the first space splits. For example, "hit Bomb Wall1" gives rest "Bomb Wall1" and
        // pair [Bomb, Wall1], so click and show accept names with spaces, while hit and enter
        // cannot. A blank line reaches case null.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var rest = words.Length > 1 ? words[1] : "";
        var pair = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                var button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("no active button " + rest);
                }
                button?.Click();
                break;
            // A missing or unparsable number fails the guard, and the line falls to default, which
            // prints the command list.
            case "touch" when pair.Length == 2 && float.TryParse(pair[0], out var x) && float.TryParse(pair[1], out var y):
                Input.SetTouch(new Vector2(x, y));
                // The finger is set first, so touchCount is already 1 while the pointer-down
                // handlers run. Release clears it before pointer-up in the same way.
                Panel(true);
                break;
            case "release":
                Input.SetTouch(null);
                Panel(false);
                break;
            case "hit" when pair.Length == 2:
                if (!EngineHost.Collide(GameObject.Find(pair[0]), GameObject.Find(pair[1])))
                {
                    Console.WriteLine("no contact");
                }
                break;
            case "enter" when pair.Length == 2:
                if (!EngineHost.TriggerEnter(GameObject.Find(pair[0]), GameObject.Find(pair[1])))
                {
                    Console.WriteLine("no contact");
                }
                break;
            // Runs Math.Round(seconds / deltaTime) frames. At 60 a second, wait 0.5 runs 30 frames
            // and wait 0.001 runs none.
            case "wait" when float.TryParse(rest, out var seconds):
                EngineHost.Wait(seconds);
                break;
            case "show":
                Show(GameObject.Find(rest));
                break;
            default:
                Console.WriteLine("commands: click NAME, touch X Y, release, hit A B, enter A B, wait S, show NAME");
                break;
        }
    }

    /// <summary>The touch panel takes the finger while it is shown.</summary>
    static void Panel(bool down)
    {
        var panel = GameObject.Find("TouchPanel");
        if (panel != null)
        {
            EngineHost.Pointer(panel, down);
        }
    }

    static void Show(GameObject go)
    {
        if (go == null)
        {
            Console.WriteLine("no active object");
            return;
        }
        Console.WriteLine($"{EngineHost.Path(go)} position {go.transform.position} rotation {go.transform.eulerAngles} active {go.activeSelf}");
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var type = c.GetType();
            var state = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, value: f.GetValue(c)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object))
                    .Select(p => (p.Name, value: p.GetValue(c))))
                .Where(m => !(m.value is Delegate));
            Console.WriteLine("  " + type.Name + string.Concat(state.Select(m => " " + m.Name + "=" + Format(m.value))));
        }
    }

    /// <summary>
    /// A string is IEnumerable, so it must match before the collection case or it would print as
    /// characters. A list holding null and "a" prints [null, a].
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o.name,
        string s => s,
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        _ => value.ToString(),
    };
}
