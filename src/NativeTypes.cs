/*
 * Mirrors native structs as C# types so unsafe code can read and write native memory through typed
 * pointers. Types with fields use explicit layout, so every offset and each total Size is set by
 * hand and never follows declaration order. Bytes that no field names still count inside Size, so
 * pointer steps and struct copies span the whole native struct. Field-less types only reserve a
 * size and act as pointer targets. Several holders share a head, 4-byte count and tail shape,
 * while node types such as FT02s, Overflow and columns carry Next and Previous pointers.
 */
using System.Runtime.InteropServices;

// The native core's struct types in their 64-bit layout. Fields keep the offsets Module.cs reaches
// them by; a pointer that shared its 8 bytes with another field sits in a free slot instead.
// Types that the library never allocates stay opaque.

[StructLayout(LayoutKind.Explicit, Size = 312)]
internal unsafe struct Directory
{
    /// <summary>
    /// Only nine fields are declared. Bytes 16-151 and 160-271 are named by none of them yet lie
    /// inside the 312 bytes, so a Directory* still steps over, and a copy still moves, the whole
    /// native struct.
    /// </summary>
    [FieldOffset(0)] public _iobuf* File;
    [FieldOffset(8)] public Translators* Translate;
    [FieldOffset(152)] public security_info* A;
    [FieldOffset(272)] public sbyte* Records;
    /// <summary>
    /// RecordCount and HeaderLength are two 4-byte ints sharing bytes 280-287, which puts Provinces
    /// on the 8-byte boundary at 288; the three pointers at 288, 296 and 304 then end exactly at
    /// Size 312.
    /// </summary>
    [FieldOffset(280)] public int RecordCount;
    [FieldOffset(284)] public int HeaderLength;
    [FieldOffset(288)] public sbyte* Provinces;
    [FieldOffset(296)] public sbyte* ModificationNumber;
    [FieldOffset(304)] public sbyte* StreetTypes;

    /// <summary>
    /// Each entry is 256 bytes with its links near the end: Next at 236-243 and Previous at
    /// 244-251, leaving bytes 252-255 after them. Bytes 0-235 belong to the entry but have no field
    /// here; am.Head and am.Tail point at entries of this type.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 256)]
    public struct CPC_entry
    {
        [FieldOffset(236)] public CPC_entry* Next;
        [FieldOffset(244)] public CPC_entry* Previous;
    }

    /// <summary>
    /// The three date pointers at 0, 8 and 16 fill all 24 bytes, so this struct has no unnamed
    /// space.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct security_info
    {
        [FieldOffset(0)] public drq_date* Expiry;
        [FieldOffset(8)] public drq_date* Release;
        [FieldOffset(16)] public drq_date* SoftwareExpiry;
    }

    /// <summary>
    /// Day, Month and Year take bytes 0-11 and the Text pointer bytes 12-19, the whole 20-byte
    /// Size, so an array of these dates steps 20 bytes per element.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    public struct drq_date
    {
        [FieldOffset(0)] public int Day;
        [FieldOffset(4)] public int Month;
        [FieldOffset(8)] public int Year;
        [FieldOffset(12)] public sbyte* Text;
    }

    /// <summary>
    /// These four types declare a 16-byte size and no field, so pointers to them can be held and
    /// passed, but nothing inside them can be read here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct Alternate_Streets { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct char_Object { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct synonym_additions { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct valid_alternates { }
}

/// <summary>
/// Two byte pointers, Decode at 0 and Encode at 8, fill its 16 bytes; Directory.Translate points to
/// one of these.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal unsafe struct Translators
{
    [FieldOffset(0)] public sbyte* Decode;
    [FieldOffset(8)] public sbyte* Encode;
}

/// <summary>The C runtime's FILE, reached only through libc.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _iobuf { }

/// <summary>The shape every native list shares: head, count, tail.</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal unsafe struct am
{
    /// <summary>
    /// Count is a 4-byte int at 8 followed by 4 unnamed bytes, so Tail starts at 16 and the holder
    /// is 24 bytes. Head and Tail are typed CPC_entry*, so a list of any other node type is reached
    /// only after casting these pointers.
    /// </summary>
    [FieldOffset(0)] public Directory.CPC_entry* Head;
    [FieldOffset(8)] public int Count;
    [FieldOffset(16)] public Directory.CPC_entry* Tail;
}

[StructLayout(LayoutKind.Explicit, Size = 24)]
internal unsafe struct DRQ_IFields
{
    /// <summary>
    /// Same 24-byte head, count and tail shape as am, but with pointers typed DRQ_IField*;
    /// FT00.InputLines points to one of these.
    /// </summary>
    [FieldOffset(0)] public DRQ_IField* a;
    [FieldOffset(8)] public int b;
    [FieldOffset(16)] public DRQ_IField* Tail;
}

[StructLayout(LayoutKind.Explicit, Size = 32)]
internal unsafe struct DRQ_IField
{
    /// <summary>
    /// Three pointers fill bytes 0-23, and Kind, a 4-byte int at 24, leaves bytes 28-31 unnamed
    /// within the 32-byte Size.
    /// </summary>
    [FieldOffset(0)] public sbyte* a;
    [FieldOffset(8)] public DRQ_IField* c;
    [FieldOffset(16)] public DRQ_IField* Previous;
    [FieldOffset(24)] public int Kind;
}

/// <summary>
/// Each type from here through Value reserves 24 bytes and declares no field. sizeof gives 24 and
/// pointer steps move 24 bytes, but no member can be read through them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct cz { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ar { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct at { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct av { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ba { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct be { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct cr { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ct { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct iw { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ks { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct kt { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ku { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct kw { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct kx { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct la { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct lb { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ls { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct lt { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct lu { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct lw { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct me { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct mg { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct mm { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct mp { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ne { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FT09 { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FT14 { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ValueS { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Value { }

/// <summary>The character pool: size, flag and overflow count keep their offsets.</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe struct GlobalCharPool
{
    /// <summary>
    /// Bytes 4-11 are unnamed, so Storage sits alone at 12; a C# bool is one byte, so only byte 12
    /// is read for it. OverflowBytes is the int at 16-19, and Block, Next and Overflows fill 24-47
    /// to end at Size 48.
    /// </summary>
    [FieldOffset(0)] public int Size;
    [FieldOffset(12)] public bool Storage;
    [FieldOffset(16)] public int OverflowBytes;
    [FieldOffset(24)] public sbyte* Block;
    [FieldOffset(32)] public sbyte* Next;
    [FieldOffset(40)] public ne* Overflows;
}

[StructLayout(LayoutKind.Explicit, Size = 24)]
internal unsafe struct Overflow
{
    /// <summary>
    /// A 24-byte node with a buffer pointer at 0 and links at 8 and 16. It declares no length field
    /// for Buffer.
    /// </summary>
    [FieldOffset(0)] public sbyte* Buffer;
    [FieldOffset(8)] public Overflow* Next;
    [FieldOffset(16)] public Overflow* Previous;
}

/// <summary>One input word: line, length, offset, type and error level, text and links.</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe struct FT02s
{
    /// <summary>
    /// Bytes 8-11 between Line and Length are unnamed. Type, ErrorLevel and Kind are single signed
    /// bytes at 20, 21 and 22, and byte 23 is unnamed, so Text and the two links start at 24, 32
    /// and 40 and end at Size 48.
    /// </summary>
    [FieldOffset(0)] public int Index;
    [FieldOffset(4)] public int Line;
    [FieldOffset(12)] public int Length;
    [FieldOffset(16)] public int Offset;
    [FieldOffset(20)] public sbyte Type;
    [FieldOffset(21)] public sbyte ErrorLevel;
    [FieldOffset(22)] public sbyte Kind;
    [FieldOffset(24)] public sbyte* Text;
    [FieldOffset(32)] public FT02s* Next;
    [FieldOffset(40)] public FT02s* Previous;
}

/// <summary>The words of one record, a list of FT02s.</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal unsafe struct FT02
{
    /// <summary>
    /// A holder of FT02s nodes in the same head, count and tail shape as am. Head and Tail are
    /// typed FT02s*, so the words can be walked without a cast.
    /// </summary>
    [FieldOffset(0)] public FT02s* Head;
    [FieldOffset(8)] public int Count;
    [FieldOffset(16)] public FT02s* Tail;
}

/// <summary>One record's work table: its input fields, the settings, its words and its postal code.</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe struct FT00
{
    /// <summary>
    /// Three pointers take bytes 0-23 and ErrorLevel takes byte 24; bytes 25-39 are unnamed.
    /// PostalCode is an inline 7-byte buffer at 40-46, read in place through an FT00 pointer, and
    /// byte 47 is the last of the 48.
    /// </summary>
    [FieldOffset(0)] public DRQ_IFields* InputLines;
    [FieldOffset(8)] public FT06* Settings;
    [FieldOffset(16)] public FT02* Words;
    [FieldOffset(24)] public sbyte ErrorLevel;
    [FieldOffset(40)] public fixed sbyte PostalCode[7];
}

/// <summary>
/// These FT types declare only sizes, of 24, 56, 48 or 40 bytes, and no field, so only pointers to
/// them are usable here.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FT01 { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FT03 { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FT04 { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct FT01s { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FT03s { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FT04s { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct FT08s { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct FT09s { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct FT14s { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct FT19s { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ft14word { }

/// <summary>The record's run settings: run type at +28, rural setting at +29, optimization at +32.</summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal struct FT19
{
    /// <summary>
    /// The only fields are two single bytes at 28 and 29 and an int at 32-35; bytes 30-31 and 36-39
    /// are unnamed. With no pointer field, this struct needs no unsafe modifier.
    /// </summary>
    [FieldOffset(28)] public sbyte RunType;
    [FieldOffset(29)] public sbyte RuralCorrection;
    [FieldOffset(32)] public int Optimization;
}

/// <summary>The run's counters and its report objects.</summary>
[StructLayout(LayoutKind.Explicit, Size = 312)]
internal unsafe struct FT20
{
    /// <summary>
    /// Nine 4-byte counters take bytes 0-35 in declaration order, and bytes 36-255 are unnamed.
    /// From 256, six pointers lie every 8 bytes up to 304-311, ending at Size 312.
    /// </summary>
    [FieldOffset(0)] public int ValidBefore;
    [FieldOffset(4)] public int NeedingCorrection;
    [FieldOffset(8)] public int UncorrectableBefore;
    [FieldOffset(12)] public int ValidAfter;
    [FieldOffset(16)] public int Corrected;
    [FieldOffset(20)] public int UncorrectableAfter;
    [FieldOffset(24)] public int Foreign;
    [FieldOffset(28)] public int NotValidated;
    [FieldOffset(32)] public int Oversized;
    [FieldOffset(256)] public sbyte* Buffer;
    [FieldOffset(264)] public report* UncorrectableReport;
    [FieldOffset(272)] public report* SummaryReport;
    [FieldOffset(280)] public mm* Lines;
    [FieldOffset(288)] public report* CorrectedReport;
    [FieldOffset(296)] public report* AccuracyReport;
    [FieldOffset(304)] public mm* Records;
}

/// <summary>The run's settings: report options by name, accent tables at +752 and +767.</summary>
[StructLayout(LayoutKind.Explicit, Size = 1376)]
internal unsafe struct FT06
{
    /// <summary>
    /// Fields are listed out of offset order. CompanyAddress1, CompanyCity and CompanyPostalCode
    /// are at 1312, 1320 and 1328, while CompanyAddress2, CompanyProvince and CompanyCountry are at
    /// 1096, 1104 and 1112. Explicit layout lets fields overlap with no compiler error, so a new
    /// field must be checked against every offset here before it is added.
    /// </summary>
    [FieldOffset(16)] public sbyte* ReportDirectory;
    [FieldOffset(24)] public sbyte* InputFileDescription;
    [FieldOffset(32)] public sbyte* InputFileName;
    [FieldOffset(1040)] public sbyte* LowerAccents;
    [FieldOffset(1048)] public sbyte* UpperAccents;
    [FieldOffset(1088)] public sbyte* CompanyName;
    [FieldOffset(1312)] public sbyte* CompanyAddress1;
    [FieldOffset(1096)] public sbyte* CompanyAddress2;
    [FieldOffset(1320)] public sbyte* CompanyCity;
    [FieldOffset(1104)] public sbyte* CompanyProvince;
    [FieldOffset(1328)] public sbyte* CompanyPostalCode;
    [FieldOffset(1112)] public sbyte* CompanyCountry;
    /// <summary>
    /// These four ints take bytes 1184-1199, between the Print flags that end at 1183 and the Keep
    /// flags that start at 1200.
    /// </summary>
    [FieldOffset(1184)] public int p7;
    [FieldOffset(1188)] public int p8;
    [FieldOffset(1192)] public int p9;
    [FieldOffset(1196)] public int p10;
    /// <summary>
    /// Nine 4-byte ints run from 1136 to 1171. PathSeparator is then a single byte at 1172 and n an
    /// int at 1176, with bytes 1173-1175 unnamed.
    /// </summary>
    [FieldOffset(1136)] public int BreakField;
    [FieldOffset(1140)] public int ReportDividend;
    [FieldOffset(1144)] public int MaxPages;
    [FieldOffset(1148)] public int NonAddressField1;
    [FieldOffset(1152)] public int NonAddressField2;
    [FieldOffset(1156)] public int ef;
    [FieldOffset(1160)] public int cf;
    [FieldOffset(1164)] public int cf1;
    [FieldOffset(1168)] public int cf2;
    [FieldOffset(1172)] public sbyte PathSeparator;
    [FieldOffset(1176)] public int n;
    /// <summary>
    /// Each bool takes one byte: the four Print flags fill 1180-1183, and the eleven Keep,
    /// LowerCase and Optimize flags fill 1200-1210.
    /// </summary>
    [FieldOffset(1180)] public bool PrintCorrected;
    [FieldOffset(1181)] public bool PrintUncorrectable;
    [FieldOffset(1182)] public bool PrintSummary;
    [FieldOffset(1183)] public bool PrintAccuracy;
    [FieldOffset(1200)] public bool KeepAccents;
    [FieldOffset(1201)] public bool KeepMiscStreet;
    [FieldOffset(1202)] public bool KeepMiscSuite;
    [FieldOffset(1203)] public bool KeepMiscBox;
    [FieldOffset(1204)] public bool KeepMiscRoute;
    [FieldOffset(1205)] public bool KeepMiscDelivery;
    [FieldOffset(1206)] public bool LowerCase;
    [FieldOffset(1207)] public bool OptimizeProvince;
    [FieldOffset(1208)] public bool OptimizeCity;
    [FieldOffset(1209)] public bool OptimizeStation;
    [FieldOffset(1210)] public bool OptimizeOther;
    /// <summary>
    /// SuiteKeyword at 744 and QCCode at 1064 lie apart from the other text pointers; bytes 0-15,
    /// 40-743 and 752-1039 name no field.
    /// </summary>
    [FieldOffset(744)] public sbyte* SuiteKeyword;
    [FieldOffset(1064)] public sbyte* QCCode;

    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct word_table { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct record_table { }
}

/// <summary>A report file: its line count at +8 and its stream at +28.</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe struct report
{
    /// <summary>
    /// Bytes 0-7, 16-27 and 36-47 name no field. Stream points to an std.ostream, whose only field
    /// is a FILE pointer, so output reaches the C stream as Stream-&gt;File.
    /// </summary>
    [FieldOffset(8)] public int Lines;
    [FieldOffset(12)] public int Page;
    [FieldOffset(28)] public std.ostream* Stream;
}

/// <summary>One record of the run as the reports list it.</summary>
[StructLayout(LayoutKind.Explicit, Size = 536)]
internal unsafe struct columns
{
    /// <summary>
    /// Result and Number take bytes 0-7. Three inline buffers follow: Input is 128 bytes from 8,
    /// Fixed is 128 from 136 and Fields is 256 from 264, ending at 8+128+128+256 = 520. Next and
    /// Previous take 520-535, giving Size 536, so resizing any buffer means moving both links and
    /// Size.
    /// </summary>
    [FieldOffset(0)] public int Result;
    [FieldOffset(4)] public int Number;
    [FieldOffset(8)] public fixed sbyte Input[128];
    [FieldOffset(136)] public fixed sbyte Fixed[128];
    [FieldOffset(264)] public fixed sbyte Fields[256];
    [FieldOffset(520)] public columns* Next;
    [FieldOffset(528)] public columns* Previous;
}
/// <summary>
/// Types from here through DRQ_IFile declare sizes only, from 8 to 368 bytes, and no field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct output_lines { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct outputstruct { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Messages { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct user_word_block { }
[StructLayout(LayoutKind.Sequential, Size = 368)] internal struct validation_entry { }
[StructLayout(LayoutKind.Sequential, Size = 152)] internal struct ReconstructionInformation { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct reconstruction_field { }
[StructLayout(LayoutKind.Sequential, Size = 18)] internal struct numeric_compare { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct tab_off { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct std_off { }
[StructLayout(LayoutKind.Sequential, Size = 144)] internal struct stat { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct tm { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct DRQ_IFile { [StructLayout(LayoutKind.Sequential, Size = 8)] public struct header { } }

/// <summary>
/// Each outer type reserves 16 bytes. Its nested type has neither a layout attribute nor a field,
/// so sizeof gives 1 for it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ACC1 { public struct __ACC1 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct COMM1 { public struct __COMM1 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct COMM2 { public struct __COMM2 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct COMM3 { public struct __COMM3 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct COMM4 { public struct __COMM4 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct COMM5 { public struct __COMM5 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct DICA { public struct __DICA { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct DICB { public struct __DICB { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct LVR1 { public struct __LVR1 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct LVR2 { public struct __LVR2 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct LVR3 { public struct __LVR3 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct LVR4 { public struct __LVR4 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct PCR2 { public struct __PCR2 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct RNG1 { public struct __RNG1 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct RNG2 { public struct __RNG2 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SECA { public struct __SECA { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SPL1 { public struct __SPL1 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SPL2 { public struct __SPL2 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct STN1 { public struct __STN1 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct STN2 { public struct __STN2 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct STN3 { public struct __STN3 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct STR1 { public struct __STR1 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct STR2 { public struct __STR2 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct STR3 { public struct __STR3 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct STR4 { public struct __STR4 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct STR5 { public struct __STR5 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SYN1 { public struct __SYN1 { } }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SYN2 { public struct __SYN2 { } }

// Win32 and COM types: compiled, never used on these machines.
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct HKEY__ { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _FILETIME { }
[StructLayout(LayoutKind.Sequential, Size = 148)] internal struct _OSVERSIONINFOA { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct IUnknown { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ITypeLib { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ICatRegister { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CWinDrqModule { }

namespace std
{
    /// <summary>A C++ output file stream, held here as the C FILE it writes to.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal unsafe struct ofstream { [FieldOffset(0)] public _iobuf* File; }
    /// <summary>
    /// Same one-field shape as ofstream: a FILE pointer at 0 filling all 8 bytes. report.Stream
    /// points to one of these.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal unsafe struct ostream { [FieldOffset(0)] public _iobuf* File; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ad { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct bi { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct cc { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ios_base { }
}

namespace ATL
{
    /// <summary>
    /// These ATL types declare sizes only; _ATL_SAFE_ALLOCA_IMPL has no layout attribute and holds
    /// nothing but its nested types.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CAtlException { }
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct CAtlModule { }
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct CAtlComModule { }
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct _ATL_COM_MODULE70 { }
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct _ATL_MODULE70 { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CComCriticalSection { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CComBSTR { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CRegKey { }
    internal struct _ATL_SAFE_ALLOCA_IMPL
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct dc { [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CAtlSafeAllocBufferNode { } }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct du { internal struct __ATL_OBJMAP_ENTRY70 { } }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct dv { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct dw { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct gs { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct gt { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct jb { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct jc { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct nm { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct nn { }
}
