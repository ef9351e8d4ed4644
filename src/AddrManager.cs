/*
 * Wraps the native correction core. The constructor loads the directory and sets up the run's
 * statistics table (ft20), and StartRecord sets up the per-record tables (ft06x settings, ft00
 * input lines) and the run settings (ft19). AddressCorrect checks its parameters, stores the run
 * settings, rebuilds ft19, fills the settings and input lines, and passes them to
 * Module.CorrectAddress, which writes the results into six new field lists. Those results stay
 * until the next call or Clear. When counting is asked for, CountRecord adds the record to ft20's
 * counters and its list of report lines.
 */
using System;
using System.Text;

public partial class AddrManager
{
    /// <summary>
    /// Only the first character reaches ft19; an empty string becomes 'C' there.
    /// </summary>
    private string myRunType = "C";
    private bool myRuralCorrection = true;
    private int myOptimize;
    /// <summary>
    /// These flags are copied into ft06x on every StartRecord, so they carry over to the settings
    /// of later records.
    /// </summary>
    private bool myOptimizeProvince, myOptimizeCity, myOptimizeStn;

    /// <summary>
    /// Opens the directory file; a missing file raises FileNotFoundException and a malformed one
    /// InvalidDataException.
    /// </summary>
    public unsafe AddrManager(string DirectoryFile)
    {
        // The directory is loaded before anything is allocated, so a failed load leaves nothing to
        // free.
        myDirectory = Module.LoadDirectory(DirectoryFile);
        ft20 = (FT20*)Module.@new((uint)sizeof(FT20));
        ft20->Lines = Module.dcx((mm*)Module.@new((uint)sizeof(mm)));
        ft20->Records = Module.dcx((mm*)Module.@new((uint)sizeof(mm)));
        // Makes the settings tables now, so SetAccents and the first AddressCorrect already have
        // them.
        StartRecord();
    }

    /// <summary>
    /// Makes the settings and result tables of the next record: the accents set before and the
    /// run's settings carry over.
    /// </summary>
    private unsafe void StartRecord()
    {
        // Each table is made only when it is null, so repeated calls keep existing tables;
        // AddressCorrect frees and nulls ft19 first to force it to be rebuilt with new settings.
        if (ft06x == null) {
            ft06x = (FT06*)Module.@new((uint)sizeof(FT06));
            if (LATs != null && UATs != null) {
                SetAccents(LATs, UATs);
            }
        }

        if (ft00 == null) {
            ft00 = (FT00*)Module.@new((uint)sizeof(FT00));
            ft00->InputLines = Module.cti((DRQ_IFields*)Module.@new((uint)sizeof(DRQ_IFields)));
        }

        // These are set even when the tables already exist, so settings stored by AddressCorrect
        // reach the current record.
        ft00->Settings = ft06x;
        ft06x->OptimizeProvince = myOptimizeProvince;
        ft06x->OptimizeCity = myOptimizeCity;
        ft06x->OptimizeStation = myOptimizeStn;

        if (ft19 == null) {
            ft19 = (FT19*)Module.@new((uint)sizeof(FT19));
            ft19->RunType = myRunType.Length > 0 ? (sbyte)myRunType[0] : (sbyte)'C';
            ft19->RuralCorrection = myRuralCorrection ? (sbyte)'Y' : (sbyte)'N';
            ft19->Optimization = myOptimize;
        }
    }

    /// <summary>
    /// Corrects one record; AddToRunStatistics false leaves the run's counters and reports as
    /// they were.
    /// </summary>
    public unsafe AddrManager.rc AddressCorrect(DRQFields input_record, InputLineDescriptions ils,
        int Accent_Field, string AccentFieldValue, string AccentUse,
        bool keep_misc_street, bool keep_misc_ssr, bool keep_misc_box, bool keep_misc_route,
        bool keep_misc_gd, string DefaultSuiteKeyword, string OptimalQCCode,
        bool LowerCaseTranslations, bool OptimizeProvince, bool OptimizeCity, bool OptimizeStn,
        string OptimizeOther, string RunType, bool ruralLvr_Correction, bool AddToRunStatistics)
    {
        // Results of a previous record are released before new ones are made.
        if (CPC_buffer != null) {
            Clear();
        }

        int count;
        // A null record, null descriptions, or a Count that throws gives 0 lines and so
        // invalid_parameters.
        try {
            count = input_record == null || ils == null ? 0 : ils.Count;
        } catch (NullReferenceException) {
            count = 0;
        }

        if (count == 0) {
            return rc.invalid_parameters;
        }

        // Every line is checked before any state changes: its field number must lie in
        // 1..record.Count and its code must be an integer 1..7, so field 5 of a 4-field record is
        // rejected.
        for (int i = 1; i <= count; i++) {
            int code;
            if (ils[i] < 1 || ils[i] > input_record.Count || !int.TryParse(ils.get_contents(i), out code) || code < 1 || code > 7) {
                return rc.invalid_parameters;
            }
        }

        // A null run type becomes "", which StartRecord turns into 'C'.
        myRunType = RunType ?? "";
        myRuralCorrection = ruralLvr_Correction;
        // The optimization level: 1 province or city from the directory, 4 the station too.
        myOptimize = (OptimizeProvince || OptimizeCity ? 1 : 0) | (OptimizeStn ? 4 : 0);
        myOptimizeProvince = OptimizeProvince;
        myOptimizeCity = OptimizeCity;
        myOptimizeStn = OptimizeStn;
        // ft19 is freed and nulled so that StartRecord makes a fresh one from the settings just
        // stored.
        Module.crn(ft19, 1u);
        ft19 = null;
        StartRecord();

        // With AccentUse "F", accents are kept only when the accent field equals AccentFieldValue;
        // "Y" always keeps them.
        ft06x->KeepAccents = AccentUse == "Y" || AccentUse == "F" && input_record[Accent_Field] == AccentFieldValue;
        ft06x->KeepMiscStreet = keep_misc_street;
        ft06x->KeepMiscSuite = keep_misc_ssr;
        ft06x->KeepMiscBox = keep_misc_box;
        ft06x->KeepMiscRoute = keep_misc_route;
        ft06x->KeepMiscDelivery = keep_misc_gd;
        ft06x->LowerCase = LowerCaseTranslations;
        // Any value except exactly "N", null included, turns this on.
        ft06x->OptimizeOther = OptimizeOther != "N";
        // The settings table lives across records, so the old strings are freed before they are
        // replaced.
        Module.delete(ft06x->SuiteKeyword);
        ft06x->SuiteKeyword = Module.GetCharfromString(DefaultSuiteKeyword);
        Module.delete(ft06x->QCCode);
        ft06x->QCCode = Module.GetCharfromString(OptimalQCCode);

        StringBuilder input = new StringBuilder();
        // A null field counts as empty, and ", " is added only between non-empty lines: "12 Main
        // St" and "Ottawa ON" give "12 Main St, Ottawa ON".
        for (int i = 1; i <= count; i++) {
            string line = input_record[ils[i]] ?? "";
            Module.AddField(ft00->InputLines, line, int.Parse(ils.get_contents(i)));
            input.Append(input.Length > 0 && line.Length > 0 ? ", " : "").Append(line);
        }

        // Each call gets a new word list and new result lists for CorrectAddress to fill.
        ft02 = (FT02*)Module.@new((uint)sizeof(FT02));
        CPC_buffer = NewFields();
        messages_buffer = NewFields();
        error_code = NewFields();
        merge_purge_buffer = NewFields();
        identification_buffer = NewFields();
        location_buffer = NewFields();
        rc result = Module.CorrectAddress(myDirectory, ft00, ft02, ft19, CPC_buffer, messages_buffer, error_code, merge_purge_buffer, identification_buffer, location_buffer);
        if (error_code->b == 0) {
            Module.crh(error_code, 1);
            error_code = null;
        }

        current_return_code = (int)result;
        if (AddToRunStatistics) {
            CountRecord(result, input.ToString(), input_record);
        }

        return result;
    }

    /// <summary>
    /// Copies the text, cut to fit, into a fixed buffer of size bytes.
    /// </summary>
    private static unsafe void CopyText(sbyte* target, int size, string text)
    {
        // At most size - 1 bytes are copied, leaving room for the terminator: 200 bytes in a
        // 128-byte buffer keep 127 bytes and then 0.
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        int length = Math.Min(bytes.Length, size - 1);
        for (int i = 0; i < length; i++) {
            target[i] = (sbyte)bytes[i];
        }

        target[length] = 0;
    }

    private unsafe DRQ_IFields* NewFields()
    {
        return Module.cti((DRQ_IFields*)Module.@new((uint)sizeof(DRQ_IFields)));
    }

    /// <summary>
    /// Counts the record in the run's figures (before and after correction) and keeps its line
    /// for the reports.
    /// </summary>
    private unsafe void CountRecord(rc result, string input, DRQFields record)
    {
        // Each result adds to exactly one of five groups; the oversized variants count with their
        // base result and also in Oversized.
        if (result == rc.valid || result == rc.valid_oversized) {
            ft20->ValidBefore++;
            ft20->ValidAfter++;
        } else if (result == rc.corrected || result == rc.corrected_oversized) {
            ft20->NeedingCorrection++;
            ft20->Corrected++;
        } else if (result == rc.uncorrectable || result == rc.uncorrectable_oversized) {
            ft20->UncorrectableBefore++;
            ft20->UncorrectableAfter++;
        } else if (result == rc.us_record) {
            ft20->Foreign++;
        } else {
            ft20->NotValidated++;
        }

        if (result == rc.valid_oversized || result == rc.corrected_oversized || result == rc.uncorrectable_oversized) {
            ft20->Oversized++;
        }

        columns* line = (columns*)Module.@new((uint)sizeof(columns));
        line->Result = (int)result;
        // The five group counters add up to the number of records counted so far, including this
        // one, so the third counted record gets number 3.
        line->Number = ft20->ValidBefore + ft20->NeedingCorrection + ft20->UncorrectableBefore + ft20->Foreign + ft20->NotValidated;
        CopyText(line->Input, 128, input);
        // The first two location fields are the fixed address line and the city, province and
        // postal code line that CorrectAddress writes.
        CopyText(line->Fixed, 128, new string(Module.GetField((cz*)location_buffer, 0)->a) + ", " + new string(Module.GetField((cz*)location_buffer, 1)->a));
        string[] fields = new string[record.Count];
        for (int i = 1; i <= record.Count; i++) {
            fields[i - 1] = record[i] ?? "";
        }

        // The record's fields are joined with tabs, with null fields as empty, and cut to fit 256
        // bytes.
        CopyText(line->Fields, 256, string.Join("\t", fields));
        Module.ListAppend(ft20->Records, line, 520, 528);
    }

}
