using System;

namespace PullPanel
{
    /// <summary>
    /// PullPanel.exe [port]: an ST-VR041EM panel stand-in on 127.0.0.1 (port 4370 by default). Lines
    /// on standard input: "swipe CARD DOOR" presents a card at a door's reader; "quit" ends it.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var panel = new PanelServer(args.Length > 0 ? int.Parse(args[0]) : 4370))
            {
                Console.WriteLine($"ST-VR041EM panel on 127.0.0.1:{panel.Port}");
                string line;
                while ((line = Console.ReadLine()) != null && line != "quit")
                {
                    var parts = line.Split(' ');
                    if (parts.Length == 3 && parts[0] == "swipe")
                    {
                        panel.Swipe(parts[1], int.Parse(parts[2]));
                        Console.WriteLine($"card {parts[1]} at door {parts[2]}");
                    }
                }

                if (line == null)
                {
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }
        }
    }
}
