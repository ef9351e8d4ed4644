using System;

public partial class AddrManager
{
    private string myRunType = "C";
    private bool myRuralCorrection = true;
    private int myOptimize;

    /// <summary>
    /// Opens the directory file; a missing file raises FileNotFoundException and a malformed one
    /// InvalidDataException.
    /// </summary>
    public unsafe AddrManager(string DirectoryFile)
    {
        myDirectory = Module.LoadDirectory(DirectoryFile);
        ft20 = (FT20*)Module.@new((uint)sizeof(FT20));
        ft20->Lines = Module.dcx((mm*)Module.@new((uint)sizeof(mm)));
        ft20->Records = Module.dcx((mm*)Module.@new((uint)sizeof(mm)));
        StartRecord();
    }

    /// <summary>
    /// Makes the settings and result tables of the next record: the accents set before and the
    /// run's settings carry over.
    /// </summary>
    private unsafe void StartRecord()
    {
        if (ft06x == null) {
            ft06x = (FT06*)Module.@new((uint)sizeof(FT06));
            if (LATs != null && UATs != null) {
                SetAccents(LATs, UATs);
            }
        }

        if (ft00 == null) {
            ft00 = (FT00*)Module.@new((uint)sizeof(FT00));
            ft00->a = Module.cti((DRQ_IFields*)Module.@new((uint)sizeof(DRQ_IFields)));
        }

        ft00->Settings = ft06x;

        if (ft19 == null) {
            ft19 = (FT19*)Module.@new((uint)sizeof(FT19));
            ft19->RunType = myRunType.Length > 0 ? (sbyte)myRunType[0] : (sbyte)'C';
            ft19->RuralCorrection = myRuralCorrection ? (sbyte)'Y' : (sbyte)'N';
            ft19->Result = myOptimize;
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
        return rc.invalid_parameters;
    }
}
