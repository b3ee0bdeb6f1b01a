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
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "upgrade-args.txt");
            File.WriteAllLines(file, args);
        }
    }
}
