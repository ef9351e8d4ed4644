/*
 * Corrects records against the sample directory and checks the text reports that PrintReports
 * writes into a temporary folder, which Dispose deletes. Run corrects each record with fixed
 * settings and returns the manager with its accumulated results. Print writes the reports with a
 * fixed sender block and returns one file's text, or null if that file was not written. The tests
 * vary the break field, page limit, sampling dividend and the four report flags.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class ReportTests : IDisposable
{
    // Records as address line | city line | group (field 3) | tag (field 4).
    const string Valid = "200 ELGIN ST|OTTAWA ON K1P 5G4|G1|T1", Fixable = "200 ELGIN|OTTAWA ON K1P 5G4|G1|T2";
    const string Bad = "999 NOWHERE RD|OTTAWA ON K1P 5G4|G2|T3", Us = "12 MAIN ST|BUFFALO NY 14201|G2|T4";
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    static AddrManager Run(params string[] records) => Run(true, records);

    static AddrManager Run(bool optimizeProvinceAndCity, params string[] records)
    {
        AddrManager m = new AddrManager(SampleData.DirectoryFile);
        InputLineDescriptions ils = new InputLineDescriptions(new[] { new InputLineDescription(1, "1"), new InputLineDescription(2, "5") });
        foreach (string r in records)
        {
            // The field names A, B, G and T match the four parts of each record. Only the two
            // optimization flags vary, following the caller's choice.
            m.AddressCorrect(new DRQFields(new[] { "A", "B", "G", "T" }, r.Split('|')), ils, 0, "", "Y",
                false, false, false, false, false, "", "", false, optimizeProvinceAndCity, optimizeProvinceAndCity, true, "Y", "C", true);
            // Clear runs after every record, yet the reports still count each one. For example,
            // three inputs give "Records counted: 3".
            m.Clear();
        }
        return m;
    }

    string Print(AddrManager m, string file, int breakField = 0, int pages = 0, int dividend = 1, bool crr = true, bool ucr = true, bool sum = true, bool soa = true)
    {
        m.PrintReports(dir, breakField, pages, dividend, "March mailing", "march.txt", "ACME LTD", "1 MAIN ST", "",
            "OTTAWA", "ON", "K1P 5G4", "CANADA", 4, 0, crr, ucr, sum, soa);
        string path = Path.Combine(dir, file);
        // Null means the flags or settings left that report unwritten.
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    [Fact]
    public void FlagsSelectTheReportsWritten()
    {
        AddrManager m = Run(Valid, Fixable, Bad);
        Print(m, "", crr: true, ucr: false, sum: true, soa: false);
        // crr produces corrected.txt and sum produces summary.txt.
        Assert.Equal(new[] { "corrected.txt", "summary.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
        // The folder is deleted so the call with every flag off can be shown to write nothing.
        Directory.Delete(dir, true);
        Print(m, "", crr: false, ucr: false, sum: false, soa: false);
        Assert.True(!Directory.Exists(dir) || Directory.GetFiles(dir).Length == 0);
    }

    [Fact]
    public void EachReportHeadsWithCompanyInputFileDateTitleAndPage()
    {
        string[] lines = Print(Run(Fixable, Bad), "uncorrectable.txt").Split('\n');
        // The sender's city, province and postal code are joined into one line, followed by the
        // input title and file, today's date, and the report title with its page.
        Assert.Equal(new[] { "ACME LTD", "1 MAIN ST", "OTTAWA ON K1P 5G4", "CANADA", "Input file: March mailing (march.txt)",
            "Date: " + DateTime.Today.ToString("yyyy-MM-dd"), "UNCORRECTABLE RECORDS REPORT    Page 1" }, lines.Take(7));
    }

    [Fact]
    public void ListingsBreakOnTheFieldAndTakeEveryNthRecord()
    {
        AddrManager m = Run(Fixable, Valid, Bad, "150 WELLINGTON|OTTAWA ON|G2|T5", "201 ELGIN ST|OTTAWA ON K1P 5G4|G2|T6");
        string crr = Print(m, "corrected.txt", breakField: 3);
        // Records keep their input numbers, so Fixable stays Record 1 under the G1 break.
        Assert.Contains("Break field 3: G1\n\nRecord 1\n  Input: 200 ELGIN, OTTAWA ON K1P 5G4\n  Fixed: 200 ELGIN ST", crr);
        Assert.Contains("  Field 4: T2", crr);
        Assert.Single(crr.Split("Break field 3: G2").Skip(1));
        Assert.DoesNotContain("NOWHERE", crr);
        // Bad stays out of the corrected listing and appears as Record 3 in the uncorrectable one.
        Assert.Contains("Record 3\n  Input: 999 NOWHERE RD", File.ReadAllText(Path.Combine(dir, "uncorrectable.txt")));

        // The asserts fit a corrected list of T2, T5 and T6 from which only every second record,
        // T5, is kept.
        crr = Print(m, "corrected.txt", dividend: 2);
        Assert.Contains("Field 4: T5", crr);
        Assert.DoesNotContain("Field 4: T2", crr);
        Assert.DoesNotContain("Field 4: T6", crr);
    }

    [Fact]
    public void MaxPagesLimitsTheListing()
    {
        // Twelve corrected records fill more than one page, so a limit of 1 drops Page 2.
        AddrManager m = Run(Enumerable.Repeat(Fixable, 12).ToArray());
        Assert.Contains("Page 2", Print(m, "corrected.txt"));
        string one = Print(m, "corrected.txt", pages: 1);
        Assert.Contains("Page 1", one);
        Assert.DoesNotContain("Page 2", one);
    }

    [Fact]
    public void SummaryAndStatementGiveFiguresAndRunSettings()
    {
        AddrManager m = Run(Valid, Fixable, Bad, Us);
        foreach (string text in new[] { Print(m, "summary.txt"), Print(m, "accuracy.txt") })
        {
            // The US record is left out of the accuracy base. One of the three Canadian records is
            // valid as given (33.33%), and two of three are valid after correction (66.67%).
            Assert.Contains("Accuracy                              33.33%    66.67%", text);
            Assert.Contains("Foreign (US) records: 1", text);
            Assert.Contains("Run type: C (correct)", text);
            Assert.Contains("Rural/LVR correction: Y (corrected)", text);
            Assert.Contains("Optimization: 2 (province, city and station)", text);
        }

        // Turning off province and city optimization leaves only the station.
        Assert.Contains("Optimization: 2 (station)", Print(Run(false, Valid), "summary.txt"));
    }

    [Fact]
    public void PrintReportSummariesWritesTheRunSummary()
    {
        AddrManager m = Run(Valid, Fixable, Us);
        // Console output is captured and restored in finally so later output is not lost.
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { m.PrintReportSummaries(); } finally { Console.SetOut(old); }
        Assert.Contains("Records counted: 3", output.ToString());
        // With one US record set aside, one of two records is valid as given (50.00%) and both are
        // valid after correction (100.00%). Records counted still includes the US record.
        Assert.Contains("Accuracy                              50.00%   100.00%", output.ToString());
        Assert.Contains("Foreign (US) records: 1", output.ToString());
    }
}
