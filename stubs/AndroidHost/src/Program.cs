// Stand-in for the Android device and its user: the console program. Launches the app and feeds each
// line of standard input to the Device (see Device.cs for the commands) until quit or end of input.
using System;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var device = new Device();
            device.Launch();
            string line;
            while (!device.Quit && (line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }

                device.Do(line);
            }
        }
    }
}
