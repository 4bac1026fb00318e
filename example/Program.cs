/*
 * Runs the scene with its save folder taken from the first argument, or "save", and feeds it each
 * console line until input ends.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Scene.Start(args.Length > 0 ? args[0] : "save");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Scene.Enter(line);
        }
    }
}
