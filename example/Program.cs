// The example host: it does Unity's part for the game in src/, on the stand-in in stubs/. It builds
// the scene "Game", runs its first frame, then reads commands from standard input (README.md).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Host.RegisterScene("Game", GameScene.Build);
        SceneManager.LoadScene("Game");
        Host.RunFrame(Commands.Step);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Execute(line);
        }
    }
}
