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
