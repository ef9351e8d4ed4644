/*
 * Opens an address directory, prints its release data and the entries for one postal code, then
 * corrects each line of an input file with one AddrManager and prints each record's fixed address,
 * messages and merge/purge key. The manager is reused for every record: each record's results are
 * read right after its AddressCorrect call and released with Clear before the next line. Accuracy
 * figures and reports are taken only after all lines are done, and the using block disposes the
 * manager at the end.
 */
using System;
using System.IO;
using System.Linq;

// Loads the directory named on the command line, prints what it holds, corrects the records of
// an input file (address|city province postal code|name|language per line), prints each result
// and writes the run's reports into a folder.
class Program
{
    static int Main(string[] args)
    {
        // Each path falls back to its default when fewer arguments are given, so a single argument
        // changes only the directory.
        string directoryFile = args.Length > 0 ? args[0] : "data/sample.dir";
        string inputFile = args.Length > 1 ? args[1] : "data/sample-input.txt";
        string reportFolder = args.Length > 2 ? args[2] : "reports";

        using (AddrManager manager = new AddrManager(directoryFile))
        {
            AddrManager.DrqDirectoryInfo info = manager.DirectoryInfo;
            Console.WriteLine("Release {0}, expiry {1}, software expiry {2}", info.Release, info.Expiry, info.SoftwareExpiry);
            Console.WriteLine("Modification number: {0}", manager.GetModificationNumber());
            Console.WriteLine("Provinces: {0}", string.Join(" ", manager.GetCanadianProvinces()));
            foreach (CPCDirectoryEntry entry in manager.GetEntriesForPostalCode("K1A 0B1"))
            {
                Console.WriteLine("K1A 0B1: {0}-{1} {2} {3} ({4}), {5} {6}", entry.StreetNumberLow, entry.StreetNumberHigh,
                    entry.StreetName, entry.StreetType, entry.StreetOddEven, entry.Municipality, entry.Province);
            }

            // The accents are set once before the loop; StartRecord applies them again whenever it
            // makes a new settings table, so every record uses them.
            manager.SetAccents("éèêàçô", "ÉÈÊÀÇÔ");
            // Each description pairs a record field number (1-based) with a line code: field 1
            // (Address) is the address line and field 2 (City) holds city, province and postal
            // code.
            InputLineDescriptions lines = new InputLineDescriptions(new[] {
                new InputLineDescription(1, InputLineDescription.inp_address_only),
                new InputLineDescription(2, InputLineDescription.inp_city_province_postal_code) });
            string[] names = { "Address", "City", "Name", "Language" };
            foreach (string line in File.ReadAllLines(inputFile))
            {
                // Splitting on '|' gives the fields in the same order as names, so record[1] and
                // record[2] below are the Address and City values.
                DRQFields record = new DRQFields(names, line.Split('|'));
                AddrManager.rc result = manager.AddressCorrect(record, lines, 4, "F", "F", false, false, false, false, false,
                    "APT", "", true, true, true, true, "Y", "C", true);
                // FixedAddressInfo, ErrorCode, get_message and MergePurgeCode all describe the
                // record just corrected, so they must be read before Clear.
                AddrManager.CPCBuffer fixedAddress = manager.FixedAddressInfo;
                Console.WriteLine();
                Console.WriteLine("{0} / {1}: {2} (error code {3})", record[1], record[2], result, manager.ErrorCode());
                // Only non-empty parts are joined, so a missing suite, box or route leaves no
                // double spaces, and "box " is added only when there is a box number.
                string street = string.Join(" ", new[] { fixedAddress.SuiteNumber, fixedAddress.StreetNumber + fixedAddress.StreetSuffix,
                    fixedAddress.StreetName, fixedAddress.StreetType, fixedAddress.StreetDirection,
                    fixedAddress.BoxNumber.Length > 0 ? "box " + fixedAddress.BoxNumber : "",
                    fixedAddress.RouteKeyword, fixedAddress.RouteNumber }.Where(part => part.Length > 0));
                Console.WriteLine("  {0}, {1} {2} {3}", street, fixedAddress.MunicipalityName, fixedAddress.ProvinceCode, fixedAddress.PostalCode);
                // Messages are read by index until the first empty one, which is the loop's only
                // stop.
                for (int i = 0; manager.get_message(i).Length > 0; i++)
                {
                    Console.WriteLine("  {0}", manager.get_message(i));
                }

                Console.WriteLine("  merge/purge key {0}", manager.MergePurgeCode);
                // Frees this record's results; AddressCorrect would also do this itself when
                // results are still held.
                manager.Clear();
            }

            Console.WriteLine();
            // P0 prints each fraction as a whole percentage, for example 0.75 as 75%.
            Console.WriteLine("Accuracy before {0:P0}, after {1:P0}, foreign records {2}", manager.BeforeAccuracy(),
                manager.CurrentAccuracy(), manager.ForeignRecs());
            // The folder is created first because PrintReports writes into it; an existing folder
            // is reused.
            Directory.CreateDirectory(reportFolder);
            manager.PrintReports(reportFolder, 4, 0, 1, "Sample customers", inputFile, "Example Co.", "1 Example St",
                "", "Ottawa", "ON", "K1A 0B1", "Canada", 3, 4, true, true, true, true);
            manager.PrintReportSummaries();
            Console.WriteLine("Reports written to {0}", reportFolder);
        }

        return 0;
    }
}
