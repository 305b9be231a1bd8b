// Starts the game as the engine would (the Init scene, whose AppManager is the program's start) and
// reads typed commands from standard input until quit or the end of input.
using System;
using System.Globalization;
using System.Text;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        var host = new GameHost(args.Length > 0 ? args[0] : "playerprefs.txt");
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!host.Run(line)) return 0;
        }
        host.Quit();
        return 0;
    }
}
