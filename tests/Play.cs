using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example does: a new scene from Scene.Build, its save in a folder of the
/// test's own, and the player's actions through Host.Run.
/// </summary>
public static class Play
{
    public static string NewSaveFolder()
    {
        return Directory.CreateTempSubdirectory("racing-test").FullName;
    }

    /// <summary>
    /// A new run of the game on the given save folder (a new one when none is given).
    /// </summary>
    public static void Start(string saveFolder = null)
    {
        EngineHost.Clear();
        // The game's static events outlive a scene; the old scene's handlers go with it.
        foreach (FieldInfo field in typeof(GameController).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly && !f.IsLiteral))
            field.SetValue(null, null);
        PlayerPrefs.Folder = saveFolder ?? NewSaveFolder();
        Scene.Build();
        Host.Frame();
    }

    /// <summary>
    /// A new game with the tutorial already over.
    /// </summary>
    public static void StartWithoutTutorial()
    {
        Start();
        TutorialController.Instance.showTutorial = false;
        TutorialController.Instance.tutorialPanel.SetActive(false);
    }

    /// <summary>
    /// Carries out the player's actions and returns what they printed.
    /// </summary>
    public static string Do(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines)
            Host.Run(line, output);
        return output.ToString();
    }

    /// <summary>
    /// Carries out the player's actions and returns what the game printed meanwhile (the SDK
    /// stand-ins print there).
    /// </summary>
    public static string Printed(params string[] lines)
    {
        StringWriter printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try { Do(lines); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>
    /// Rewrites a stored save slot, as if it had been written at another time or rate.
    /// </summary>
    public static void EditSave(string slot, Action<SaveClass> edit)
    {
        SaveClass sc = JsonUtility.FromJson<SaveClass>(PlayerPrefs.GetString(slot.EncryptDecrypt()).EncryptDecrypt());
        edit(sc);
        PlayerPrefs.SetString(slot.EncryptDecrypt(), JsonUtility.ToJson(sc).EncryptDecrypt());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The text the player sees on the named object, or null when it isn't shown.
    /// </summary>
    public static string Shown(string name)
    {
        string line = Do("screen").Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
        return line?.Substring(name.Length + 2).TrimEnd('\r');
    }
}
