using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with no objects and nothing saved, and reads what is logged.</summary>
public abstract class HostTest
{
    readonly StringWriter log = new();

    protected HostTest()
    {
        System.Console.SetOut(log);
        Engine.Objects.ForEach(Object.Destroy);
        Engine.Frame();
        UIData._Instance = null;
        PlayerPrefs.DeleteAll();
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

    protected int Logged(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    /// <summary>A first launch, then the main menu.</summary>
    protected static void StartMenu()
    {
        Program.Start("PreLoadLevel");
        Engine.Frame();
        Program.Start("MainMenu");
        Engine.Frame();
    }
}
