/*
 * Checks AddrManager.AddressCorrect against the sample directory: each test corrects one or more
 * records, then reads the return code and what the manager exposes afterwards. That means the
 * fixed address fields, messages, error code, word types, merge-purge code and run counters. Run
 * builds a three-field record and hands it to Correct, which fills an Args with defaults, lets the
 * test change some, and passes them on by position. xUnit makes a new instance, and so a new
 * AddrManager, for each test and disposes it afterwards, while counters and accents persist across
 * calls within one test. Tests in the assembly run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using RC = AddrManager.rc;
using Cpc = AddrManager.CPCBuffer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CorrectionTests : IDisposable
{
    /// <summary>
    /// Field 2 values shared by many tests. Each carries a municipality, a province and a spaced
    /// postal code, which Recognition_TagsEachWord shows splitting into two postal code words.
    /// </summary>
    const string Elgin = "OTTAWA ON K1P 5G6", Manotick = "MANOTICK ON K0A 1A0", Montreal = "MONTRÉAL QC H2X 1Y4";
    /// <summary>
    /// Built from SampleData.DirectoryFile for each test instance and released by Dispose, so
    /// counters such as ForeignRecs start at zero in each test.
    /// </summary>
    readonly AddrManager m = new AddrManager(SampleData.DirectoryFile);

    public void Dispose() => m.Dispose();

    // AddressCorrect's other 18 arguments, named as its parameters, at the tests' defaults.
    class Args
    {
        /// <summary>
        /// These are the defaults every test starts from; a test overrides some of them through Set
        /// or a lambda before Correct passes them on.
        /// </summary>
        public int Accent_Field = 3;
        public string AccentFieldValue = "F", AccentUse = "Y", DefaultSuiteKeyword = "", OptimalQCCode = "", OptimizeOther = "Y", RunType = "C";
        public bool keep_misc_street = false, keep_misc_ssr = false, keep_misc_box = false, keep_misc_route = false, keep_misc_gd = false, LowerCaseTranslations = false;
        public bool OptimizeProvince = true, OptimizeCity = true, OptimizeStn = true, ruralLvr_Correction = true, AddToRunStatistics = true;
    }

    /// <summary>
    /// Set finds the field by name at run time, so the name must match an Args field exactly.
    /// GetField returns null for an unknown name, and SetValue then throws NullReferenceException;
    /// a value of the wrong type, such as a string for a bool field, throws ArgumentException.
    /// </summary>
    static Action<Args> Set(string name, object value) => a => typeof(Args).GetField(name).SetValue(a, value);

    /// <summary>
    /// Each (field, code) pair becomes one InputLineDescription, in the order given.
    /// </summary>
    static InputLineDescriptions Lines(params (int field, string code)[] lines) =>
        new InputLineDescriptions(lines.Select(l => new InputLineDescription(l.field, l.code)).ToArray());

    /// <summary>
    /// Defaults are set first and set is applied second, so set only overrides and a null set keeps
    /// every default. The arguments must stay in AddressCorrect's parameter order, since they are
    /// passed by position.
    /// </summary>
    RC Correct(DRQFields record, InputLineDescriptions ils, Action<Args> set = null)
    {
        Args a = new Args();
        set?.Invoke(a);
        return m.AddressCorrect(record, ils, a.Accent_Field, a.AccentFieldValue, a.AccentUse, a.keep_misc_street, a.keep_misc_ssr,
            a.keep_misc_box, a.keep_misc_route, a.keep_misc_gd, a.DefaultSuiteKeyword, a.OptimalQCCode, a.LowerCaseTranslations,
            a.OptimizeProvince, a.OptimizeCity, a.OptimizeStn, a.OptimizeOther, a.RunType, a.ruralLvr_Correction, a.AddToRunStatistics);
    }

    // Field 1 the address line (code 1), field 2 "CITY PROV POSTALCODE" (code 5), field 3 the language.
    RC Run(string address, string city, Action<Args> set = null, string lang = "F") =>
        Correct(new DRQFields(new[] { "ADDR", "CITY", "LANG" }, new[] { address, city, lang }), Lines((1, "1"), (2, "5")), set);

    /// <summary>
    /// Calls get with first, first+1 and so on until one returns "", so the first empty value ends
    /// the list, and each kept value is fetched twice. With one message, get_message(0) returns it
    /// and get_message(1) returns "", giving a one-item list.
    /// </summary>
    static List<string> Read(Func<int, string> get, int first)
    {
        List<string> list = new List<string>();
        for (int i = first; get(i) != ""; i++) list.Add(get(i));
        return list;
    }

    List<string> Messages() => Read(m.get_message, 0); // 0-based

    /// <summary>
    /// Reads a CPCBuffer field by name. An unknown name throws NullReferenceException, and a field
    /// that is not a string throws InvalidCastException.
    /// </summary>
    static string Field(Cpc b, string name) => (string)typeof(Cpc).GetField(name).GetValue(b);

    // ---- the jobs ----

    [Fact]
    public void MatchingRecord_IsValid_WithTheRecordsFields()
    {
        Assert.Equal(RC.valid, Run("202 ELGIN ST", Elgin));
        Cpc f = m.FixedAddressInfo;
        Assert.Equal(new[] { "1", "202", "ELGIN", "ST", "K1P5G6" }, new[] { f.RecordType, f.StreetNumber, f.StreetName, f.StreetType, f.PostalCode });
        // Error code "0" goes with a valid record, and no message is produced.
        Assert.Equal("0", m.ErrorCode());
        Assert.Empty(Messages());
    }

    [Fact]
    public void WrongPostalCode_IsCorrected_WithMessageAndErrorCode()
    {
        Assert.Equal(RC.corrected, Run("202 ELGIN ST", "OTTAWA ON K1P 5G9"));
        Assert.Equal("K1P5G6", m.FixedAddressInfo.PostalCode);
        Assert.Equal("Postal code corrected: K1P5G9 -> K1P5G6", m.get_message(0));
        Assert.Equal("3", m.ErrorCode()); // validate_postal_code: same first three characters
    }

    [Fact]
    public void MissingStreetTypeAndMisspeltMunicipality_AreCorrected()
    {
        Assert.Equal(RC.corrected, Run("202 ELGIN", "OTTWA ON K1P 5G6"));
        // The messages come in this order: the street type addition before the municipality
        // correction.
        Assert.Equal(new[] { "Street type added: ST", "Municipality corrected: OTTWA -> OTTAWA" }, Messages());
        Assert.Equal(("ST", "OTTAWA"), (m.FixedAddressInfo.StreetType, m.FixedAddressInfo.MunicipalityName));
    }

    [Theory]
    [InlineData("999 ELGIN ST")] // civic number outside every range
    [InlineData("10 NOWHERE ST")] // street the directory lacks
    public void NoRecordFits_IsUncorrectable(string address) => Assert.Equal(RC.uncorrectable, Run(address, Elgin));

    [Theory]
    [InlineData("PO BOX 250", Manotick, true, RC.valid, "K0A1A0|250||")]
    [InlineData("PO BOX 900", Manotick, true, RC.uncorrectable, "K0A1A0|900||")] // CheckPoBox: outside 1-500
    [InlineData("RR 1", Manotick, true, RC.corrected, "K0A1B0||RR|1")]
    [InlineData("RR 1", Manotick, false, RC.uncorrectable, "K0A1A0||RR|1")] // ruralLvr_Correction false
    [InlineData("GD", "MANOTICK ON", true, RC.corrected, "K0A1C0|||")]
    public void BoxRouteAndDelivery_MatchTheirRecords(string address, string city, bool rural, RC expected, string pcBoxRoute)
    {
        // rural goes to ruralLvr_Correction. With false, the RR 1 row stays uncorrectable and
        // keeps the input's K0A1A0.
        Assert.Equal(expected, Run(address, city, Set("ruralLvr_Correction", rural)));
        Cpc f = m.FixedAddressInfo;
        // Fields are joined with '|', so an empty field shows as adjacent bars: "K0A1B0||RR|1" has
        // no box number, route keyword RR and route number 1.
        Assert.Equal(pcBoxRoute, $"{f.PostalCode}|{f.BoxNumber}|{f.RouteKeyword}|{f.RouteNumber}");
    }

    [Fact]
    public void FixedLineOver40_IsValidOversized()
    {
        // "APARTMENT 1400 200 ELGIN ST" plus the kept "REAR ENTRANCE BUILDING": 50 characters.
        Assert.Equal(RC.valid_oversized, Run("APT 1400 200 ELGIN ST REAR ENTRANCE BUILDING", "OTTAWA ON K1P 5G4",
            a => { a.DefaultSuiteKeyword = "APARTMENT"; a.keep_misc_ssr = true; }));
    }

    [Fact]
    public void ZipCode_IsUsRecord_AndCountsAsForeign()
    {
        Assert.Equal(RC.us_record, Run("123 MAIN ST", "BUFFALO NY 14201"));
        // A fresh manager starts at zero, so this one record makes ForeignRecs 1.
        Assert.Equal(1, m.ForeignRecs());
    }

    [Fact]
    public void NoAddressLine_IsNotValidated() => Assert.Equal(RC.not_validated, Run("", Elgin));

    [Fact]
    public void NullOrEmptyDescriptions_OrFieldOutsideRecord_AreInvalidParameters()
    {
        DRQFields record = new DRQFields(new[] { "ADDR", "CITY" }, new[] { "202 ELGIN ST", Elgin });
        // This corrected run leaves a postal code, error code and message behind, so the next
        // assertions show that the refused call releases them.
        Run("202 ELGIN ST", "OTTAWA ON K1P 5G9");
        Assert.Equal(RC.invalid_parameters, Correct(record, null));
        Assert.Equal(("", "99", ""), (m.FixedAddressInfo.PostalCode, m.ErrorCode(), m.get_message(0))); // the previous record's results are released
        // An empty description list is refused just as null is.
        Assert.Equal(RC.invalid_parameters, Correct(record, new InputLineDescriptions()));
        // The record has only two fields, so field 3 lies outside it.
        Assert.Equal(RC.invalid_parameters, Correct(record, Lines((1, "1"), (3, "5"))));
    }

    [Fact]
    public void MergePurgeCode_AndWordTypes()
    {
        Run("202 ELGIN ST", Elgin);
        // The expected code joins postal code K1P5G6, civic number 202 and ELGI, the first four
        // letters of ELGIN.
        Assert.Equal("K1P5G6202ELGI", m.MergePurgeCode);
        // Word types are read from index 1 and the first three compared: 1 for 202, 4 for ELGIN
        // and 5 for ST.
        Assert.Equal(new[] { "1", "4", "5" }, Read(m.get_WordTypeUsage, 1).Take(3)); // civic, name, type
    }

    [Fact]
    public void SetAccents_GivesProperCaseWithAccents_AndSurvivesClear()
    {
        // Both strings list the same six accents in the same order, lower case first.
        m.SetAccents("éèêàçô", "ÉÈÊÀÇÔ");
        Assert.Equal(RC.valid, Run("150 RUE SAINT-DENIS", Montreal, Set("LowerCaseTranslations", true)));
        Assert.Equal(("Montréal", "Saint-Denis"), (m.FixedAddressInfo.MunicipalityName, m.FixedAddressInfo.StreetName));
        // Clear does not undo SetAccents: after it, the same run still yields proper case with the
        // accent.
        m.Clear();
        Run("150 RUE SAINT-DENIS", Montreal, Set("LowerCaseTranslations", true));
        Assert.Equal("Montréal", m.FixedAddressInfo.MunicipalityName);
    }

    /// <summary>
    /// lang fills field 3 and is compared with AccentFieldValue, which stays "F"; use sets
    /// AccentUse. "N" gives Montreal without the accent, "F" with a matching field keeps MONTRÉAL,
    /// and "F" with "E" drops the accent.
    /// </summary>
    [Theory]
    [InlineData("Y", "F", true, "MontrÉal")] // no SetAccents: the accented capital stays
    [InlineData("N", "F", true, "Montreal")]
    [InlineData("F", "F", false, "MONTRÉAL")] // field 3 equals AccentFieldValue
    [InlineData("F", "E", false, "MONTREAL")]
    public void AccentUse_AndAccentField(string use, string lang, bool lower, string municipality)
    {
        Run("150 RUE SAINT-DENIS", Montreal, a => { a.AccentUse = use; a.LowerCaseTranslations = lower; }, lang);
        Assert.Equal(municipality, m.FixedAddressInfo.MunicipalityName);
    }

    [Theory]
    [InlineData("keep_misc_street", "ATTN JOHN 200 8 AVE SW", "CALGARY AB T2P 1J9", "JOHN")]
    [InlineData("keep_misc_ssr", "APT 12 200 ELGIN ST SIDE", "OTTAWA ON K1P5G4", "SIDE")]
    [InlineData("keep_misc_box", "PO BOX 250 SIDE", Manotick, "SIDE")]
    [InlineData("keep_misc_route", "RR 1 SIDE", "MANOTICK ON K0A 1B0", "SIDE")]
    [InlineData("keep_misc_gd", "GD SIDE", "MANOTICK ON K0A 1C0", "SIDE")]
    public void KeepMiscFlag_KeepsUnknownWords(string flag, string address, string city, string word)
    {
        // Each case runs twice on the same manager: first with defaults, which drop the word, then
        // with the one flag set, which keeps it.
        Run(address, city);
        Assert.Contains("Word dropped: " + word, Messages());
        Run(address, city, Set(flag, true));
        Assert.Contains("Word kept: " + word, Messages());
    }

    /// <summary>
    /// value is typed object so each row can pass a string or a bool; it must match the Args
    /// field's type or Set throws. The first run uses defaults and gives before, and the second
    /// sets one option and gives after.
    /// </summary>
    [Theory]
    [InlineData("DefaultSuiteKeyword", "APARTMENT", "APT 12 200 ELGIN ST", "OTTAWA ON K1P5G4", "SuiteNumber", "12", "APARTMENT 12")]
    [InlineData("OptimalQCCode", "PQ", "150 RUE SAINT-DENIS", Montreal, "ProvinceCode", "QC", "PQ")]
    [InlineData("OptimizeProvince", false, "202 ELGIN ST", "OTTAWA QC K1P 5G6", "ProvinceCode", "ON", "QC")]
    [InlineData("OptimizeCity", false, "202 ELGIN ST", "OTTWA ON K1P 5G6", "MunicipalityName", "OTTAWA", "OTTWA")]
    [InlineData("OptimizeStn", false, "PO BOX 250", Manotick, "StationName", "MANOTICK", "")]
    [InlineData("OptimizeOther", "N", "202 ELGIN AVE", Elgin, "StreetType", "ST", "AVE")] // input type kept
    [InlineData("OptimizeOther", "N", "202 ELGIN", Elgin, "StreetType", "ST", "")] // no "Street type added"
    [InlineData("RunType", "V", "202 ELGIN ST", "OTTAWA ON K1P 5G9", "PostalCode", "K1P5G6", "K1P5G9")]
    public void Option_ChangesOneFixedField(string option, object value, string address, string city, string field, string before, string after)
    {
        Run(address, city);
        Assert.Equal(before, Field(m.FixedAddressInfo, field));
        Run(address, city, Set(option, value));
        Assert.Equal(after, Field(m.FixedAddressInfo, field));
    }

    [Fact]
    public void AddToRunStatisticsFalse_LeavesCountersUnchanged()
    {
        Run("202 ELGIN ST", Elgin);
        Run("999 ELGIN ST", Elgin, Set("AddToRunStatistics", false));
        Run("123 MAIN ST", "BUFFALO NY 14201", Set("AddToRunStatistics", false));
        // Only the first record counts. One valid record out of one gives 1.0 for both accuracies,
        // and the US record adds no foreign count.
        Assert.Equal((1.0, 1.0, 0), (m.CurrentAccuracy(), m.BeforeAccuracy(), m.ForeignRecs()));
    }

    [Fact]
    public void Clear_EmptiesTheResults_AndTheNextRecordStartsClean()
    {
        Run("202 ELGIN", "OTTWA ON K1P 5G9");
        m.Clear();
        // A second Clear on already emptied results must still succeed.
        m.Clear();
        Assert.Empty(Messages());
        // Every public field of CPCBuffer must read "" after Clear, so a non-string field added
        // there would fail this check.
        Assert.All(typeof(Cpc).GetFields(), fi => Assert.Equal("", fi.GetValue(m.FixedAddressInfo)));
        // ErrorCode reads "99" when no record is held, as it does after invalid_parameters.
        Assert.Equal("99", m.ErrorCode());
        Assert.Equal(RC.valid, Run("202 ELGIN ST", Elgin));
        Assert.Equal(("0", "ST"), (m.ErrorCode(), m.FixedAddressInfo.StreetType));
        Assert.Empty(Messages());
    }

    [Fact]
    public void Counters_CountTheRun()
    {
        Run("202 ELGIN ST", Elgin);
        Run("202 ELGIN ST", "OTTAWA ON K1P 5G9");
        Run("999 ELGIN ST", Elgin);
        // Three records are run: valid, corrected and uncorrectable. After correction two of the
        // three are good, giving 2/3; before it only the first was, giving 1/3. The last argument
        // compares to 10 decimal places.
        Assert.Equal(2 / 3.0, m.CurrentAccuracy(), 10);
        Assert.Equal(1 / 3.0, m.BeforeAccuracy(), 10);
    }

    [Fact]
    public void AllInOneLine_IsValid()
    {
        DRQFields record = new DRQFields(new[] { "ALL" }, new[] { "202 ELGIN ST OTTAWA ON K1P 5G6" });
        // With one field under code 7, the whole line is split into address, municipality,
        // province and postal code, and the municipality still comes out as OTTAWA.
        Assert.Equal(RC.valid, Correct(record, Lines((1, "7"))));
        Assert.Equal("OTTAWA", m.FixedAddressInfo.MunicipalityName);
    }

    // ---- the rules the engine rests on ----

    [Theory]
    [InlineData("OTTAWA ON K2P 5G6", "2", "corrected: K2P5G6 ->")] // one character off
    [InlineData("OTTAWA ON K0P 5G6", "1", "corrected: K0P5G6 ->")] // rural 0 for urban 1
    [InlineData("OTTAWA ON X9X 9X9", "6", "corrected: X9X9X9 ->")] // unrelated
    [InlineData("OTTAWA ON", "5", "added:")] // none given
    public void PostalCodeCheck_GivesTheErrorCode(string city, string code, string change)
    {
        // The expected message is built from the row: for K2P 5G6 it is "Postal code corrected:
        // K2P5G6 -> K1P5G6", and with no code given it is "Postal code added: K1P5G6". The row's
        // code is the error code checked alongside it.
        Assert.Equal(RC.corrected, Run("202 ELGIN ST", city));
        Assert.Equal((code, "Postal code " + change + " K1P5G6"), (m.ErrorCode(), m.get_message(0)));
    }

    /// <summary>
    /// Each row sends one address through a matching rule and checks the return code and the postal
    /// code chosen. The APT 2000 row stays uncorrectable but keeps the input's K1P5G4.
    /// </summary>
    [Theory]
    [InlineData("203 ELGIN ST", Elgin, RC.corrected, "K1P5G5")] // odd number: the odd range's record
    [InlineData("202 ELGEN ST", Elgin, RC.corrected, "K1P5G6")] // street name spelling
    [InlineData("APT 2000 200 ELGIN ST", "OTTAWA ON K1P 5G4", RC.uncorrectable, "K1P5G4")] // suite outside 1-1500
    [InlineData("50 MAPLE AVE", "OTTAWA ON K1A 0B2", RC.corrected, "K1A0B2")] // direction N added
    [InlineData("150 RUE SAINT-DENIS", "MONTRÉAL PQ H2X 1Y4", RC.valid, "H2X1Y4")] // PQ stands for QC
    [InlineData("12-200 ELGIN ST", "OTTAWA ON K1P 5G4", RC.valid, "K1P5G4")] // suite-civic form
    public void Matching_Rules(string address, string city, RC expected, string postalCode)
    {
        Assert.Equal(expected, Run(address, city));
        Assert.Equal(postalCode, m.FixedAddressInfo.PostalCode);
    }

    [Theory]
    [InlineData("12 ALPINE LANE", "WHISTLER BC V0N 1C0", "|ALPINE|LANE")] // a type only the directory holds
    [InlineData("12 HIGHWAY 99", "WHISTLER BC V0N 1C1", "|HIGHWAY 99|")] // a street with no type
    [InlineData("SS 2", "WHISTLER BC V0N 1C2", "SS||")] // the route keyword from the record
    [InlineData("151 HOMER ST ATTN DESK", "VANCOUVER BC V6B 2W1", "|HOMER|ST")] // deletable words after the address
    public void DirectoryOfOnesOwn_IsValid(string address, string city, string routeNameType)
    {
        Assert.Equal(RC.valid, Run(address, city));
        Cpc f = m.FixedAddressInfo;
        Assert.Equal(routeNameType, $"{f.RouteKeyword}|{f.StreetName}|{f.StreetType}");
        // No street type is added or corrected for these directory-only forms.
        Assert.DoesNotContain(Messages(), s => s.StartsWith("Street type"));
    }

    [Fact]
    public void ProperCase_KeepsAnAccentedCapitalAtTheStartOfAWord()
    {
        m.SetAccents("éèêàçôî", "ÉÈÊÀÇÔÎ");
        Run("12 RUE DES ÉRABLES", "LAC-BEAUPORT QC G0A 1C0", Set("LowerCaseTranslations", true));
        // The É at the start of ÉRABLES stays a capital while the rest is lowered, giving Des
        // Érables.
        Assert.Equal("Des Érables", m.FixedAddressInfo.StreetName);
    }

    // Codes: 1 civic, 2 suite, 3 direction, 4 street name, 5 street type, 6 suite keyword, 8 unknown,
    // 11 postal code, 14 city, 15 box, 16 province, 17 general delivery, 20 route, 26 deletable.
    [Theory]
    [InlineData("APT 12 200 ELGIN ST", "OTTAWA ON K1P5G4", "6 2 1 4 5 14 16 11")]
    [InlineData("ATTN JOHN 200 8 AVE SW", "CALGARY AB T2P 1J9", "26 8 1 4 5 3 14 16 11 11")]
    [InlineData("150 RUE SAINT-DENIS", Montreal, "1 5 4 14 16 11 11")]
    [InlineData("PO BOX 250", Manotick, "15 15 15 14 16 11 11")]
    [InlineData("RR 1", Manotick, "20 20 14 16 11 11")]
    [InlineData("GD", "MANOTICK ON", "17 14 16")]
    [InlineData("123 MAIN ST", "BUFFALO NY 14201", "1 4 5 14 14 23")]
    public void Recognition_TagsEachWord(string address, string city, string types)
    {
        // For "APT 12 200 ELGIN ST" with "OTTAWA ON K1P5G4" the words map in order: APT 6, 12 2,
        // 200 1, ELGIN 4, ST 5, OTTAWA 14, ON 16, K1P5G4 11. A spaced postal code such as K1P 5G6
        // is two words and gives 11 11.
        Run(address, city);
        Assert.Equal(types, string.Join(" ", Read(m.get_WordTypeUsage, 1))); // 1-based
    }
}
