using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part: starts the intro scene, runs the frames and passes a player's commands.
/// </summary>
public static class Player
{
    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene("Intro");
        Engine.Frame();
    }

    /// <summary>Runs one command: tap, hold, release, slide, wait, screen, leave, return or quit.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "tap":
                Button button = Find<Button>(arg);
                if (button != null) button.onClick.Invoke();
                break;
            case "hold":
            case "release":
                if (Find<Button>(arg) != null) Scenes.Holds[arg](words[0] == "hold");
                break;
            case "slide":
                Slider slider = Find<Slider>(arg);
                if (slider != null) slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return;
            case "screen":
                Screen();
                return;
            case "leave":
                Engine.SendToAll("OnApplicationFocus", false);
                Engine.SendToAll("OnApplicationPause", true);
                return;
            case "return":
                Engine.SendToAll("OnApplicationPause", false);
                Engine.SendToAll("OnApplicationFocus", true);
                break;
            case "quit":
                Engine.SendToAll("OnApplicationQuit");
                return;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                return;
        }
        Engine.Frame();
    }

    /// <summary>The active control of that name that can be used, or null after saying why not.</summary>
    static T Find<T>(string name) where T : Selectable
    {
        T control = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
        if (control == null)
        {
            Console.WriteLine(name + " is not on the screen");
        }
        else if (!control.interactable)
        {
            Console.WriteLine(name + " cannot be tapped");
            return null;
        }
        return control;
    }

    /// <summary>Prints what the player sees: active texts, active buttons, the animators' last triggers.</summary>
    public static void Screen()
    {
        Console.WriteLine("== screen (" + Engine.ActiveScene + ") ==");
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text.Length > 0))
        {
            Console.WriteLine("text    " + text.name + ": " + text.text);
        }
        Console.WriteLine("buttons " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name + (b.interactable ? "" : " (off)"))));
        Console.WriteLine("panels  " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Animator>().Where(a => a.lastTrigger.Length > 0).Select(a => a.name + ": " + a.lastTrigger)));
    }
}
