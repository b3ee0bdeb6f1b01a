// Stand-in for the maker's upgrader (upgrade.exe): records the arguments it was started
// with in upgrade-args.txt beside itself, one per line, and exits. It upgrades nothing.
using System;
using System.IO;

namespace Upgrade
{
    class Program
    {
        static void Main(string[] args)
        {
            // The program starts it by a Windows path (folder\upgrade.exe); under Mono the folder
            // is then found only with the '\' read as a separator.
            string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/'));
            string file = Path.Combine(dir, "upgrade-args.txt");
            File.WriteAllLines(file, args);
        }
    }
}
