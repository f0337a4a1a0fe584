// Stand-in for the Unity player: registers the scene builders and runs the engine loop on the scene named
// on the command line (default "Login"), with typed input on stdin.
using System;
using UnityEngine;

public static class Program
{
    static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Run(args.Length > 0 ? args[0] : "Login", Console.In);
    }
}
