// The example does the engine's part: it starts the game at the intro (or at the scene named on the
// command line) and runs the commands read from standard input, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // With no argument the game starts at Intro. A name with no registered builder is only
        // reported, and later commands then run against an empty object list.
        Engine.Load(args.Length > 0 ? args[0] : "Intro");
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        // Text after the first # is dropped and runs of spaces count as one. So "  wait  1 #
        // pause" gives the words wait and 1, and a blank or comment-only line does nothing.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // last is the final word: the value for wait, key and axis. The axis name is every word in
        // between, so "axis Mouse X 45" sets "Mouse X" to 45. A line that fits no pattern,
        // including one with the wrong word count, is echoed as unreadable.
        string command = words[0], last = words[^1];
        // Numbers use the invariant culture, so 0.5 parses the same on any machine. "wait 0.5"
        // then runs Math.Round(0.5 * 50) = 25 frames.
        if (command == "wait" && words.Length == 2 && float.TryParse(last, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            Engine.Run(seconds);
        else if (command == "key" && words.Length == 3 && Enum.TryParse<KeyCode>(words[1], out var key) && (last == "down" || last == "up"))
            Input.SetKey(key, last == "down");
        else if (command == "axis" && words.Length > 2 && float.TryParse(last, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            Input.SetAxis(string.Join(" ", words[1..^1]), value);
        else if (command == "click" && words.Length == 1)
            Click();
        else if ((command == "enter" || command == "exit") && words.Length == 3)
            Touch(words[1], words[2], command == "enter");
        else if (command == "show" && words.Length == 1)
            Show();
        else if (command == "show" && words.Length == 2)
            Show(words[1]);
        else
            Console.WriteLine("can't read: " + line);
    }

    // The title's UI button: its OnClick calls ButtonScript.button.
    static void Click()
    {
        // Picks the first ButtonScript that is enabled on an active object, in the order the
        // objects were created.
        var button = Engine.objects.Select(o => o.GetComponent<ButtonScript>()).FirstOrDefault(b => b != null && b.isActiveAndEnabled);
        if (button == null)
            Console.WriteLine("no button to click");
        else
            button.button();
    }

    static GameObject Find(string name)
    {
        var found = Engine.Find(name);
        if (found == null)
            Console.WriteLine("no object named " + name);
        return found;
    }

    static void Touch(string a, string b, bool touching)
    {
        GameObject first = Find(a), second = Find(b);
        // Names that were not found are already reported by Find. So this prints only when Touch
        // refuses: a missing collider, an inactive object, or no change.
        if (first != null && second != null && !Engine.Touch(first, second, touching))
            Console.WriteLine($"{a} and {b} {(touching ? "can't start touching" : "were not touching")}");
    }

    static void Show()
    {
        Console.WriteLine($"scene: {Engine.scene}, cursor visible: {Cursor.visible}, lockState: {Cursor.lockState}");
        foreach (var o in Engine.objects)
            Console.WriteLine($"{o.name} active={o.activeSelf} tag={o.tag}" + (o.transform.parent == null ? "" : " in " + o.transform.parent.name));
    }

    static void Show(string name)
    {
        var o = Find(name);
        if (o == null)
            return;
        Console.WriteLine($"{o.name} active={o.activeSelf} tag={o.tag}");
        foreach (var component in o.GetComponents<Component>())
        {
            var type = component.GetType();
            // Public instance fields and properties are read by reflection. Properties declared on
            // Component or Object, such as gameObject, transform, name and tag, are left out.
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(component)));
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object))
                .Select(p => p.Name + "=" + Format(p.GetValue(component)));
            Console.WriteLine($"  {type.Name}: {string.Join(", ", fields.Concat(properties))}");
        }
    }

    /// <summary>
    /// The cases are tried in order. A Unity object prints its name, and string comes before
    /// IEnumerable because a string is itself enumerable. Floats keep up to three decimals, so
    /// 1.23456 prints 1.235; a dictionary such as AudioSource.played prints its pairs, as [step,
    /// 2].
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o.name,
        string s => "\"" + s + "\"",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        _ => value.ToString(),
    };
}
