// Test helper: a fresh game scene for each test, built and driven as the example host does it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly TextWriter output = Console.Out;
    readonly TextWriter errorOutput = Console.Error;
    protected readonly StringWriter Printed = new StringWriter();
    protected readonly StringWriter Errors = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Printed);
        Console.SetError(Errors);
        Host.QuitRequested = false;
        Host.PointerOverUI = false;
        Time.timeScale = 1;
        Notifications.MessCount = 0;
        Notifications.MoveDown = 0;
        // The last test's scene goes, and so does the AudioManager that it kept.
        SceneManager.LoadScene("");
        if (AudioManager.instance != null)
        {
            UnityEngine.Object.Destroy(AudioManager.instance.gameObject);
            Host.RunFrame(0);
        }
        Host.RegisterScene("Game", GameScene.Build);
        SceneManager.LoadScene("Game");
        Host.RunFrame(Commands.Step);
        Logic = Script<GameLogic>();
        Printed.GetStringBuilder().Clear();
    }

    protected GameLogic Logic { get; }

    public void Dispose()
    {
        Console.SetOut(output);
        Console.SetError(errorOutput);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Execute(command);
        }
    }

    protected static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Commands.Step)
        {
            Host.RunFrame(Commands.Step);
        }
    }

    protected static T Script<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static GameObject[] Ships(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag);
    }

    /// <summary>
    /// The texts of the notices on screen, oldest first; child 0 is the template.
    /// </summary>
    protected static string[] Notices()
    {
        Transform list = GameObject.Find("Notifications").transform;
        return Enumerable.Range(1, list.childCount - 1).Select(i => list.GetChild(i).GetComponent<NotifMesage>().Masage.text).ToArray();
    }
}
