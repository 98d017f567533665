// Starts the game in the lobby scene and runs it from commands read one a line: see the README.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Input.acceleration = new Vector3(0, 0, -1);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame(Commands.Step);
        Console.WriteLine("Ready: wait, click, tilt, tap, seed, join, remote, show, quit");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Console.WriteLine(Commands.Run(line));
        }
    }
}
