using System;

// Loads the directory named on the command line and prints what it holds.
class Program
{
    static int Main(string[] args)
    {
        string directoryFile = args.Length > 0 ? args[0] : "data/sample.dir";
        using (AddrManager manager = new AddrManager(directoryFile))
        {
            AddrManager.DrqDirectoryInfo info = manager.DirectoryInfo;
            Console.WriteLine("Release {0}, expiry {1}, software expiry {2}", info.Release, info.Expiry, info.SoftwareExpiry);
            Console.WriteLine("Modification number: {0}", manager.GetModificationNumber());
            Console.WriteLine("Provinces: {0}", string.Join(" ", manager.GetCanadianProvinces()));
            foreach (CPCDirectoryEntry entry in manager.GetEntriesForPostalCode("K1A 0B1"))
            {
                Console.WriteLine("K1A 0B1: {0}-{1} {2} {3} {4}, {5} {6}", entry.StreetNumberLow, entry.StreetNumberHigh,
                    entry.StreetName, entry.StreetType, entry.StreetOddEven, entry.Municipality, entry.Province);
            }
        }

        return 0;
    }
}
