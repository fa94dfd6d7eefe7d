// The example: the host's part of the game. It registers the scene builders and prefabs, starts
// in the Map scene and runs typed commands, one a line, until the end of standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// After registration, the Map scene is loaded and one frame is run before the first command is
    /// read.
    /// </summary>
    public static void Main(string[] args)
    {
        // All builders are registered before the first scene is loaded.
        Register();
        Host.LoadScene("Map");
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
            Commands.Run(line, Console.Out);
    }

    // Every scene name that the code loads, and the prefabs that it loads from Resources.
    public static void Register()
    {
        MapScene.Register();
        MapExtras.Register();
        RestaurantScene.Register();
        RestaurantPopups.Register();
        InteriorScene.Register();
    }
}

public static class Commands
{
    // Runs one command, then one frame so that its effects settle, as the next frame would.
    public static void Run(string line, TextWriter output)
    {
        // Runs of spaces are dropped, so extra spacing does no harm; a blank line or one starting
        // with # does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        // The second word is looked up as a path for every command, including wait and prefs,
        // which do not use it as one.
        GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;
        switch (words[0])
        {
            case "scene":
                Host.LoadScene(words[1]);
                break;
            case "click":
                if (!Host.Click(target))
                    output.WriteLine("no active button at " + words[1]);
                break;
            case "tap":
                if (!Host.Tap(target))
                    output.WriteLine("nothing to tap at " + words[1]);
                break;
            case "slide":
                // VALUE is parsed with the invariant culture, so 0.5 works whatever the machine's
                // locale.
                target.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "wait":
                // Wait, show, prefs and the help text return early, so only scene, click, tap and
                // slide are followed by the frame at the end.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "show":
                // Prints only objects active in the hierarchy; Show then descends only into
                // children that are active themselves.
                if (target == null || !target.activeInHierarchy)
                    output.WriteLine("nothing active at " + words[1]);
                else
                    Show(target.transform, "", output);
                return;
            case "prefs":
                for (int i = 1; i < words.Length; i++)
                    output.WriteLine(words[i] + " = " + Pref(words[i]));
                return;
            default:
                output.WriteLine("commands: scene NAME, click PATH, tap PATH, slide PATH VALUE, wait SECONDS, show PATH, prefs KEY...");
                return;
        }
        Host.Frame();
    }

    static void Show(Transform node, string indent, TextWriter output)
    {
        string line = indent + node.name;
        var text = node.GetComponent<Text>();
        if (text != null)
            line += " \"" + text.text + "\"";
        var image = node.GetComponent<Image>();
        // A fill is printed only below 1, with at most two decimals: 0.25 prints fill=0.25 and 0
        // prints fill=0.
        if (image != null && image.fillAmount < 1f)
            line += " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
        var slider = node.GetComponent<Slider>();
        if (slider != null)
            line += " value=" + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
        output.WriteLine(line);
        foreach (Transform child in node)
            if (child.gameObject.activeSelf)
                Show(child, indent + "  ", output);
    }

    static string Pref(string key)
    {
        // Types are tried in the order string, float, int; the null and NaN defaults tell whether
        // a getter found a value of its type.
        if (!PlayerPrefs.HasKey(key))
            return "(none)";
        string text = PlayerPrefs.GetString(key, null);
        if (text != null)
            return text;
        float number = PlayerPrefs.GetFloat(key, float.NaN);
        return float.IsNaN(number) ? PlayerPrefs.GetInt(key).ToString() : number.ToString(CultureInfo.InvariantCulture);
    }
}
