using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using GooglePlayGames;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A start of the game through host/, as a player runs it, in a fresh data folder (or the one given,
/// for a second start). The game's statics start as they do in a new process.
/// </summary>
public sealed class Session : IDisposable
{
    static readonly TextWriter Original = Console.Out;
    readonly StringWriter output = new StringWriter();
    public readonly string DataPath;

    public Session(string dataPath = null, bool intro = false)
    {
        Engine.Reset();
        ResetStatics();
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        Console.SetOut(output);
        Player.Start();
        if (!intro) Do("tap HeadphonesButton", "wait 0.05");
    }

    static void ResetStatics()
    {
        foreach (Type t in typeof(MenuPanel).Assembly.GetTypes().Where(t => t.Namespace != "CielaSpike" && !t.Name.StartsWith("<")))
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            if (t.TypeInitializer == null) continue;
            // Runs the static field initializers again; reflection's Invoke skips a type already initialized.
            var rerun = new DynamicMethod("Reinitialize" + t.Name, null, Type.EmptyTypes, t.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
        Advertisement.Reset();
        PlayGamesPlatform.Instance.Reset();
        AndroidNotificationCenter.Scheduled.Clear();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string c in commands) Player.Execute(c);
        return output.GetStringBuilder().ToString(start, output.GetStringBuilder().Length - start);
    }

    public string Output => output.ToString();

    /// <summary>The text of the active Text of that name, or null when none shows.</summary>
    public string Text(string name) => UnityEngine.Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == name)?.text;

    public bool CanTap(string name) => UnityEngine.Object.FindObjectsOfType<Button>().Any(b => b.name == name && b.interactable);

    public string Trigger(string panel) => UnityEngine.Object.FindObjectsOfType<Animator>().First(a => a.name == panel).lastTrigger;

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public GameObject Car => Find<CarBrain>()?.gameObject;

    /// <summary>
    /// Starts a run and drops the car: it heads past the top column toward a crystal. The steering hint
    /// shows, and is closed, only when nothing is pressed while falling.
    /// </summary>
    public void Drop(params string[] whileFalling)
    {
        Do("tap StartButton", "wait 2", "tap DropButton");
        Do(whileFalling);
        Do("wait 1.1");
        if (whileFalling.Length == 0) Do("tap TutorialDoneButton");
    }

    public void Dispose()
    {
        Console.SetOut(Original);
        Exception[] errors = Engine.Errors.ToArray();
        Engine.Reset();
        Assert.Empty(errors);
    }
}
