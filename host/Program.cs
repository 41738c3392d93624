// The start: loads the menu, then runs typed commands from standard input until quit or its end.
using System;
using UnityEngine;

public static class Program
{
    // An optional argument names the folder of the saves (Application.persistentDataPath).
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Application.persistentDataPath = args[0];
        }
        Scenes.Register();
        EngineHost.LoadScene("menu");
        Commands.Frames(1);
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line, Console.Out))
        {
        }
    }
}
