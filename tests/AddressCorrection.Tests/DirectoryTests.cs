/*
 * Tests the directory reader and writer against a sample directory file that SampleData finds on
 * disk. AddrManager opens that file, answers postal-code lookups and header queries, and is then
 * disposed. VBManager rewrites a copy with a new expiry date, and a second AddrManager reads the
 * copy back. Describe flattens an entry so that results from two lookups or two files can be
 * compared whole. DRQFields is tested on its own.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Finds data/sample.dir by walking up from the test's output folder.</summary>
public static class SampleData
{
    public static string DirectoryFile { get; } = Find();

    private static string Find()
    {
        // Climbs from the build output folder one parent at a time until the root, whose Parent is
        // null, so the data folder is found however deep the output path sits.
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string path = Path.Combine(dir.FullName, "data", "sample.dir");
            if (File.Exists(path)) return path;
        }
        // Because this runs in a static initializer, the exception reaches the first test that
        // touches DirectoryFile wrapped in a TypeInitializationException.
        throw new FileNotFoundException("data/sample.dir not found above " + AppContext.BaseDirectory);
    }
}

public class DirectoryTests
{
    // Every public string property of an entry, so two lookups can be compared field by field.
    private static string Describe(CPCDirectoryEntry e) =>
        string.Join("|", typeof(CPCDirectoryEntry).GetProperties()
            .Where(p => p.PropertyType == typeof(string))
            .Select(p => p.Name + "=" + p.GetValue(e)));

    [Fact]
    public void GetEntriesForPostalCode_ReturnsEveryRecordTrimmed_AnyCase_OrEmpty()
    {
        using (AddrManager am = new AddrManager(SampleData.DirectoryFile))
        {
            CPCDirectoryEntry[] entries = am.GetEntriesForPostalCode("K1A 0B1");
            Assert.Equal(2, entries.Length);
            Assert.All(entries, e =>
            {
                Assert.Equal("WELLINGTON", e.StreetName);
                Assert.Equal("ST", e.StreetType);
                Assert.Equal("OTTAWA", e.Municipality);
                Assert.Equal("ON", e.Province);
            });
            // The order of the entries is not asserted, so each field is sorted before comparing.
            // The two records share street data and differ only in number range and odd/even code.
            Assert.Equal(new[] { "100", "101" }, entries.Select(e => e.StreetNumberLow).OrderBy(s => s));
            Assert.Equal(new[] { "198", "199" }, entries.Select(e => e.StreetNumberHigh).OrderBy(s => s));
            Assert.Equal(new[] { "1", "2" }, entries.Select(e => e.StreetOddEven).OrderBy(s => s));

            // A lowercase code with no space must return the same records as "K1A 0B1", compared
            // field by field.
            Assert.Equal(entries.Select(Describe), am.GetEntriesForPostalCode("k1a0b1").Select(Describe));
            // An unknown code yields an empty collection rather than an exception.
            Assert.Empty(am.GetEntriesForPostalCode("X9X9X9"));
        }
    }

    [Fact]
    public void Header_GivesModificationNumberProvincesAndDates()
    {
        using (AddrManager am = new AddrManager(SampleData.DirectoryFile))
        {
            Assert.Equal("0042", am.GetModificationNumber());
            Assert.Equal(new[] { "AB", "BC", "ON", "QC" }, am.GetCanadianProvinces());
            AddrManager.DrqDirectoryInfo info = am.DirectoryInfo;
            // Header dates are read back in yyyy-MM-dd form.
            Assert.Equal("2026-11-01", info.Release);
            Assert.Equal("2027-12-31", info.Expiry);
            Assert.Equal("2028-12-31", info.SoftwareExpiry);
        }
    }

    [Fact]
    public void Dispose_Twice_DoesNothingTheSecondTime()
    {
        // Disposal is explicit here so the second call can be tested. The test passes as long as
        // neither call throws.
        AddrManager am = new AddrManager(SampleData.DirectoryFile);
        am.Dispose();
        am.Dispose();
    }

    [Fact]
    public void VBManager_Write_CopiesDirectoryWithNewExpiry()
    {
        // The unique temporary name keeps runs apart, and the finally block removes the copy even
        // when an assertion fails.
        string copy = Path.Combine(Path.GetTempPath(), "drq-copy-" + Guid.NewGuid().ToString("N") + ".dir");
        try
        {
            VBManager vb = new VBManager(SampleData.DirectoryFile);
            // The expiry is given as yyyyMMdd but is expected back as 2030-12-31.
            vb.ExpiryDate = "20301231";
            vb.Write(copy);

            using (AddrManager original = new AddrManager(SampleData.DirectoryFile))
            using (AddrManager written = new AddrManager(copy))
            {
                Assert.Equal("2030-12-31", written.DirectoryInfo.Expiry);
                // The release date and modification number must come through the rewrite
                // unchanged.
                Assert.Equal("2026-11-01", written.DirectoryInfo.Release);
                Assert.Equal("0042", written.GetModificationNumber());
                foreach (string pc in new[] { "K1A0B1", "G1R4P6", "T0L1A0" })
                {
                    string[] expected = original.GetEntriesForPostalCode(pc).Select(Describe).ToArray();
                    // Each code must exist in the original, so the comparison below cannot pass on
                    // two empty results.
                    Assert.NotEmpty(expected);
                    Assert.Equal(expected, written.GetEntriesForPostalCode(pc).Select(Describe));
                }
            }
        }
        finally
        {
            File.Delete(copy);
        }
    }

    [Fact]
    public void Load_MissingOrMalformedFile_Throws()
    {
        string missing = Path.Combine(Path.GetTempPath(), "drq-missing-" + Guid.NewGuid().ToString("N") + ".dir");
        // A missing file and a file without the directory format fail with different exception
        // types.
        Assert.Throws<FileNotFoundException>(() => new AddrManager(missing));

        string junk = Path.Combine(Path.GetTempPath(), "drq-junk-" + Guid.NewGuid().ToString("N") + ".dir");
        try
        {
            File.WriteAllText(junk, "this is not a directory\n");
            Assert.Throws<InvalidDataException>(() => new AddrManager(junk));
        }
        finally
        {
            File.Delete(junk);
        }
    }

    [Fact]
    public void DRQFields_OneBasedFields_EmptyPastEnd_WriteGrows()
    {
        string[] contents = { "a", "b", "c" };
        DRQFields fields = new DRQFields(new[] { "N1", "N2", "N3" }, contents);
        // Indexes are one-based: field 1 is contents[0]. Past the end, both the content and the
        // name read as "".
        Assert.Equal("a", fields[1]);
        Assert.Equal("N1", fields.get_FieldName(1));
        Assert.Equal("", fields[4]);
        Assert.Equal("", fields.get_FieldName(4));

        // Writing field 5 of three grows the storage. The gap at field 4 reads null, while field 6
        // still reads "".
        fields[5] = "e";
        Assert.Equal("e", fields[5]);
        Assert.Null(fields[4]);
        Assert.Equal("", fields[6]);

        fields[1] = "z";
        // After the growth above, a write to field 1 leaves the caller's array unchanged.
        Assert.Equal("a", contents[0]);
    }
}
