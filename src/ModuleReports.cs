using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

// The native core's reports: the corrected and uncorrectable record listings, the correction
// summary and the statement of accuracy, written as text files into the report directory.
internal partial class Module
{
    /// <summary>Lines on one report page, its heading included.</summary>
    public const int ReportPageLength = 50;

    public unsafe static void PrintReports(FT20* l, FT00* ft00, int optimize, sbyte runtype, sbyte rural)
    {
        FT06* s = ft00->Settings;
        List<string> settings = RunSettings(optimize, runtype, rural, s);

        if (s->PrintCorrected) {
            l->CorrectedReport = ReplaceReport(l->CorrectedReport, s, "corrected.txt");
            WriteRecordListing(l, l->CorrectedReport, s, "CORRECTED RECORDS REPORT", (int)AddrManager.rc.corrected, (int)AddrManager.rc.corrected_oversized);
        }

        if (s->PrintUncorrectable) {
            l->UncorrectableReport = ReplaceReport(l->UncorrectableReport, s, "uncorrectable.txt");
            WriteRecordListing(l, l->UncorrectableReport, s, "UNCORRECTABLE RECORDS REPORT", (int)AddrManager.rc.uncorrectable, (int)AddrManager.rc.uncorrectable_oversized);
        }

        if (s->PrintSummary) {
            l->SummaryReport = ReplaceReport(l->SummaryReport, s, "summary.txt");
            List<string> lines = RunFigures(l);
            lines.Add("");
            lines.AddRange(settings);
            WriteReportLines(l->SummaryReport, s, "CORRECTION SUMMARY", lines);
        }

        if (s->PrintAccuracy) {
            l->AccuracyReport = ReplaceReport(l->AccuracyReport, s, "accuracy.txt");
            List<string> lines = new List<string> {
                "The addresses of the input file were checked against the postal directory.",
                "Their accuracy before and after correction was as follows.", "" };
            lines.AddRange(RunFigures(l));
            lines.Add("");
            lines.AddRange(settings);
            WriteReportLines(l->AccuracyReport, s, "STATEMENT OF ACCURACY", lines);
        }
    }

    public unsafe static void PrintRunSummary(FT20* l, FT00* ft00)
    {
        System.Console.Out.WriteLine("RUN SUMMARY");
        foreach (string line in RunFigures(l)) {
            System.Console.Out.WriteLine(line);
        }
    }

    /// <summary>
    /// Destructor: closes the report's file and releases its stream.
    /// </summary>
    public unsafe static void dce(report* l)
    {
        std.ofstream* stream = (std.ofstream*)l->Stream;
        if (stream != null) {
            Module.dhb(stream);
            Module.delete(stream);
            l->Stream = null;
        }
    }

    /// <summary>
    /// A report writing to directory/name (the directory is made when missing); null when the
    /// file cannot be opened.
    /// </summary>
    public unsafe static report* OpenReport(sbyte* directory, string name)
    {
        string folder = directory == null ? "" : Marshal.PtrToStringUTF8((nint)directory);
        try {
            if (folder.Length > 0) {
                System.IO.Directory.CreateDirectory(folder);
            }
        } catch (System.Exception) {
            return null;
        }

        // The settings' PathSeparator is a Windows one; here '/' joins directory and file name.
        string path = folder.Length == 0 ? name : folder.TrimEnd('/') + "/" + name;
        report* r = (report*)Module.@new((uint)sizeof(report));
        std.ofstream* stream = (std.ofstream*)Module.@new((uint)sizeof(std.ofstream));
        sbyte* text = GetCharfromString(path);
        Module.open(stream, text, 2, 64, 1);
        Module.delete(text);
        r->Stream = (std.ostream*)stream;
        if (!Module.is_open(stream)) {
            Module.dci(r, 1u);
            return null;
        }

        return r;
    }

    /// <summary>
    /// Releases the previous report of a slot and opens its new file.
    /// </summary>
    private unsafe static report* ReplaceReport(report* previous, FT06* s, string name)
    {
        if (previous != null) {
            Module.dci(previous, 1u);
        }

        return OpenReport(s->ReportDirectory, name);
    }

    private unsafe static void WriteReportLine(report* r, string text)
    {
        sbyte* line = GetCharfromString(text);
        Module.WriteLine(r, line);
        Module.delete(line);
    }

    /// <summary>
    /// Makes room for n lines: a full page (or none yet) starts a new one with its heading, and
    /// the open break section repeated. False once MaxPages pages are written.
    /// </summary>
    private unsafe static bool ReportRoom(report* r, FT06* s, string title, string section, int n)
    {
        if (r->Page > 0 && r->Lines + n <= ReportPageLength) {
            return true;
        }

        if (s->MaxPages > 0 && r->Page >= s->MaxPages) {
            return false;
        }

        r->Page += 1;
        r->Lines = 0;
        List<string> heading = new List<string>();
        foreach (string company in new[] { Text(s->CompanyName), Text(s->CompanyAddress1), Text(s->CompanyAddress2),
            string.Join(" ", new[] { Text(s->CompanyCity), Text(s->CompanyProvince), Text(s->CompanyPostalCode) }.Where(t => t.Trim().Length > 0)), Text(s->CompanyCountry) }) {
            if (company.Trim().Length > 0) {
                heading.Add(company);
            }
        }

        heading.Add("Input file: " + Text(s->InputFileDescription) + " (" + Text(s->InputFileName) + ")");
        heading.Add("Date: " + System.DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        heading.Add(title + "    Page " + r->Page);
        heading.Add("");
        if (section != null) {
            heading.Add(section + " (continued)");
        }

        // Pages after the first start with a form feed.
        heading[0] = (r->Page > 1 ? "\f" : "") + heading[0];
        foreach (string line in heading) {
            WriteReportLine(r, line);
        }

        return true;
    }

    /// <summary>
    /// Lists the records whose result is first or second: every n-th one (the report dividend),
    /// a section per value of the break field, pages up to MaxPages.
    /// </summary>
    private unsafe static void WriteRecordListing(FT20* l, report* r, FT06* s, string title, int first, int second)
    {
        if (r == null || !ReportRoom(r, s, title, null, 1)) {
            return;
        }

        int dividend = s->ReportDividend > 0 ? s->ReportDividend : 1;
        int selected = 0;
        int listed = 0;
        string section = null;
        columns* c = l->Records != null ? *(columns**)l->Records : null;
        for (; c != null; c = c->Next) {
            if (c->Result != first && c->Result != second) {
                continue;
            }

            selected += 1;
            if (selected % dividend != 0) {
                continue;
            }

            string[] fields = Marshal.PtrToStringUTF8((nint)c->Fields).Split('\t');
            List<string> block = new List<string>();
            bool change = false;
            if (s->BreakField > 0) {
                string heading = "Break field " + s->BreakField + ": " + Field(fields, s->BreakField);
                change = heading != section;
                if (change) {
                    section = heading;
                    block.Add(heading);
                    block.Add("");
                }
            }

            block.Add("Record " + c->Number);
            block.Add("  Input: " + Marshal.PtrToStringUTF8((nint)c->Input));
            block.Add("  Fixed: " + Marshal.PtrToStringUTF8((nint)c->Fixed));
            if (s->NonAddressField1 > 0 || s->NonAddressField2 > 0) {
                string other = s->NonAddressField1 > 0 ? "Field " + s->NonAddressField1 + ": " + Field(fields, s->NonAddressField1) : "";
                other += s->NonAddressField2 > 0 ? (other.Length > 0 ? "    " : "") + "Field " + s->NonAddressField2 + ": " + Field(fields, s->NonAddressField2) : "";
                block.Add("  " + other);
            }

            block.Add("");
            if (!ReportRoom(r, s, title, change ? null : section, block.Count)) {
                break;
            }

            foreach (string line in block) {
                WriteReportLine(r, line);
            }

            listed += 1;
        }

        if (listed == 0 && r->Page == 1) {
            WriteReportLine(r, "No records.");
        }

        Module.dce(r);
    }

    /// <summary>
    /// Writes lines under the report's page headings, then closes its file.
    /// </summary>
    private unsafe static void WriteReportLines(report* r, FT06* s, string title, List<string> lines)
    {
        if (r == null) {
            return;
        }

        foreach (string line in lines) {
            if (!ReportRoom(r, s, title, null, 1)) {
                break;
            }

            WriteReportLine(r, line);
        }

        Module.dce(r);
    }

    /// <summary>
    /// The run's counts and accuracy before and after correction, and its foreign records.
    /// </summary>
    private unsafe static List<string> RunFigures(FT20* l)
    {
        int before = l->ValidBefore + l->NeedingCorrection + l->UncorrectableBefore;
        int after = l->ValidAfter + l->Corrected + l->UncorrectableAfter;
        return new List<string> {
            "Records counted: " + (before + l->Foreign + l->NotValidated),
            string.Format(CultureInfo.InvariantCulture, "{0,-34}{1,10}{2,10}", "", "Before", "After"),
            Row("Valid", l->ValidBefore.ToString(), l->ValidAfter.ToString()),
            Row("Needing correction / corrected", l->NeedingCorrection.ToString(), l->Corrected.ToString()),
            Row("Uncorrectable", l->UncorrectableBefore.ToString(), l->UncorrectableAfter.ToString()),
            Row("Accuracy", Percent(l->ValidBefore, before), Percent(l->ValidAfter + l->Corrected, after)),
            "Foreign (US) records: " + l->Foreign,
            "Not validated: " + l->NotValidated,
            "Oversized: " + l->Oversized };
    }

    /// <summary>
    /// The three run values from FT19, each with its meaning; the optimization's from the settings
    /// that were on.
    /// </summary>
    private unsafe static List<string> RunSettings(int optimize, sbyte runtype, sbyte rural, FT06* s)
    {
        string[] on = new[] { s->OptimizeProvince ? "province" : "", s->OptimizeCity ? "city" : "", s->OptimizeStation ? "station" : "" }.Where(w => w.Length > 0).ToArray();
        string level = on.Length == 0 ? "none" : on.Length == 1 ? on[0] : string.Join(", ", on.Take(on.Length - 1)) + " and " + on.Last();
        string run = runtype == 'C' ? "correct" : runtype == 'V' ? "validate only" : "unknown";
        string lvr = rural == 'Y' ? "corrected" : rural == 'N' ? "not corrected" : "unknown";
        return new List<string> {
            "Optimization: " + optimize + " (" + level + ")",
            "Run type: " + (char)runtype + " (" + run + ")",
            "Rural/LVR correction: " + (char)rural + " (" + lvr + ")" };
    }

    private static string Row(string label, string before, string after)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0,-34}{1,10}{2,10}", label, before, after);
    }

    /// <summary>n of total as a percentage; no records give 0.00%.</summary>
    private static string Percent(int n, int total)
    {
        return (total == 0 ? 0.0 : 100.0 * n / total).ToString("0.00", CultureInfo.InvariantCulture) + "%";
    }

    /// <summary>Field n (from 1) of a record's fields; empty past the last.</summary>
    private static string Field(string[] fields, int n)
    {
        return n >= 1 && n <= fields.Length ? fields[n - 1].Trim() : "";
    }
}
