using System;
using System.IO;

namespace BlockyHockey.Host
{
    // The start: Blocky Hockey as a phone would run it, played by typing commands (see Commands.Help).
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("BLOCKY_DATA");
            string seedSetting = Environment.GetEnvironmentVariable("BLOCKY_SEED");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--seed") seedSetting = args[i + 1];
            }
            if (string.IsNullOrEmpty(data))
            {
                data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BlockyHockey");
            }
            int seed = string.IsNullOrEmpty(seedSetting) ? Environment.TickCount : int.Parse(seedSetting);

            Console.WriteLine("Blocky Hockey. Save folder: " + data + ", seed " + seed + ". " + Commands.Help);
            Game.Boot(data, seed);
            string line;
            while ((line = Console.ReadLine()) != null && Commands.Execute(line))
            {
            }
            Game.Quit();
            return 0;
        }
    }
}
