using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene with fresh engine state, its own PlayerPrefs file and web folder, and drives it
/// with the example's commands. The player log (standard error) is kept for the test to read.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected const string SheetsURL = "https://spreadsheets.google.com/feeds/cells/YOUR_SPREADSHEET_ID/";
    protected readonly string folder = Directory.CreateTempSubdirectory("quiz").FullName;
    protected readonly StringWriter log = new StringWriter();
    private readonly TextWriter standardError = Console.Error;

    protected SceneTest()
    {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "web")))
        {
            root = Path.GetDirectoryName(root);
        }
        Environment.SetEnvironmentVariable("WEB_FOLDER", Path.Combine(root, "stubs", "web"));
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(folder, "prefs.json"));
        Console.SetError(log);
    }

    /// <summary>
    /// Starts the game; savedPrefs, when given, is the PlayerPrefs file the test writes first, and
    /// extraTopicsOwned has the billing stand-in hold a paid purchase of the extra topics.
    /// </summary>
    protected void Start(string savedPrefs = null, bool extraTopicsOwned = false)
    {
        if (savedPrefs != null)
        {
            File.WriteAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"), savedPrefs);
        }
        Engine.Reset();
        if (extraTopicsOwned)
        {
            GoogleIAB.MarkOwnedByTest("extra_topics");
        }
        SerialKey.OnQuerySuccess = null;
        SerialKey.OnQueryFailed = null;
        SerialKey.unlocks = -1;
        IAPContentManager.extraTopicsUnlocked = false;
        GlobalVars.players = Players.Youngs;
        Scene.Build();
        Engine.Start();
    }

    /// <summary>Quits, which saves PlayerPrefs, and starts again.</summary>
    protected void Restart()
    {
        Application.Quit();
        Start();
    }

    /// <summary>Uses a web folder of the test's own, holding the given sheets by worksheet number.</summary>
    protected void Web(params (int sheet, string cells)[] sheets)
    {
        string web = Path.Combine(folder, "web");
        foreach (var (sheet, cells) in sheets)
        {
            string file = Path.Combine(web, "spreadsheets.google.com/feeds/cells/YOUR_SPREADSHEET_ID", sheet.ToString(), "public/values");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, cells);
        }
        Environment.SetEnvironmentVariable("WEB_FOLDER", web);
    }

    protected string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands)
        {
            Commands.Run(command, output);
        }
        return output.ToString();
    }

    protected string Screen()
    {
        return Run("show");
    }

    /// <summary>Past the splash, chooses the Finnish sheet and opens the round settings.</summary>
    protected string ToSettings()
    {
        return Run("wait 501", "click Flag1", "click BeginButton", "wait 1", "show");
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public void Dispose()
    {
        Console.SetError(standardError);
        Directory.Delete(folder, true);
    }
}
