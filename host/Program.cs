using System;

/// <summary>
/// The start: boots the game and reads one command a line until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine(GameHost.Usage);
        GameHost.Start();
        string line;
        while ((line = Console.ReadLine()) != null && GameHost.Execute(line))
        {
        }
    }
}
