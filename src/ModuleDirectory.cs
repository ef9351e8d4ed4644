using System.Runtime.InteropServices;
using System.Text;

// The native core's directory: loading the plain text directory file, finding the records of a
// postal code, writing a copy, and the text helpers the library's callers use.
internal partial class Module
{
    /// <summary>
    /// Bytes of one directory record, as the file holds it without its line end.
    /// </summary>
    public const int DirectoryRecordLength = 203;

    public unsafe static GlobalCharPool* characterPool = ddl((GlobalCharPool*)Module.@new((uint)sizeof(GlobalCharPool)));

    /// <summary>
    /// A new NUL-terminated UTF-8 copy of the string, released with delete.
    /// </summary>
    public unsafe static sbyte* GetCharfromString(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
        sbyte* result = (sbyte*)Module.@new((uint)bytes.Length + 1u);
        Marshal.Copy(bytes, 0, (nint)result, bytes.Length);

        return result;
    }

    /// <summary>
    /// Takes size bytes from the pool; past its block they come from an overflow buffer, and the
    /// block grows by the overflow when the pool is next cleared.
    /// </summary>
    public unsafe static void* TakeFromPool(GlobalCharPool* l, int size)
    {
        if (l->Block != null && l->Next + size <= l->Block + l->Size) {
            sbyte* result = l->Next;
            l->Next += size;
            return result;
        }

        if (l->Overflows == null) {
            l->Overflows = Module.ddq((ne*)Module.@new((uint)sizeof(ne)));
        }

        Overflow* overflow = (Overflow*)Module.@new((uint)sizeof(Overflow));
        overflow->Buffer = (sbyte*)Module.dha((uint)size);
        ListAppend(l->Overflows, overflow, 8, 16);
        l->OverflowBytes += size;

        return overflow->Buffer;
    }

    /// <summary>
    /// Loads the translate line: character i of it encodes character 32 + i. Bytes the line does
    /// not name stand for themselves.
    /// </summary>
    public unsafe static void LoadTranslators(Translators* l, sbyte* translatefile)
    {
        l->Decode = (sbyte*)Module.dha(256u);
        l->Encode = (sbyte*)Module.dha(256u);
        for (int i = 0; i < 256; i += 1) {
            l->Decode[i] = (sbyte)i;
            l->Encode[i] = (sbyte)i;
        }

        for (int i = 0; i < 95; i += 1) {
            l->Decode[(byte)translatefile[i]] = (sbyte)(32 + i);
            l->Encode[32 + i] = translatefile[i];
        }
    }

    /// <summary>
    /// Decodes len bytes of a field into a new NUL-terminated copy.
    /// </summary>
    public unsafe static sbyte* DecodeField(Translators* l, sbyte* field, int len)
    {
        sbyte* result = (sbyte*)Module.dha((uint)len + 1u);
        for (int i = 0; i < len; i += 1) {
            result[i] = l->Decode[(byte)field[i]];
        }

        return result;
    }

    /// <summary>
    /// Encodes a string in place, the inverse of DecodeField.
    /// </summary>
    public unsafe static void EncodeField(Translators* l, sbyte* field, int len)
    {
        for (int i = 0; i < len; i += 1) {
            field[i] = l->Encode[(byte)field[i]];
        }
    }

    /// <summary>
    /// Formats the date into its own 11-byte buffer as YYYY-MM-DD.
    /// </summary>
    public unsafe static sbyte* FormatDate(Directory.drq_date* l)
    {
        byte[] text = Encoding.ASCII.GetBytes(string.Format("{0:D4}-{1:D2}-{2:D2}", l->Year, l->Month, l->Day));
        Marshal.Copy(text, 0, (nint)l->Text, 10);
        l->Text[10] = 0;

        return l->Text;
    }

    public unsafe static sbyte* GetModificationNumber(Directory* l)
    {
        return l->ModificationNumber;
    }

    /// <summary>
    /// Opens a directory file; a missing file raises FileNotFoundException and a malformed one
    /// InvalidDataException.
    /// </summary>
    public unsafe static Directory* LoadDirectory(string DirectoryFile)
    {
        sbyte* file = GetCharfromString(DirectoryFile);
        Directory* directory = Module.cly((Directory*)Module.@new((uint)sizeof(Directory)), file);
        Module.delete(file);
        if (directory->File == null || directory->Records == null) {
            bool missing = directory->File == null;
            Module.cre(directory, 1u);
            if (missing) {
                throw new System.IO.FileNotFoundException("Directory file not found", DirectoryFile);
            }

            throw new System.IO.InvalidDataException("Not a directory file: " + DirectoryFile);
        }

        return directory;
    }

    public unsafe static sbyte* GetProvinces(Directory* l)
    {
        return l->Provinces;
    }

    /// <summary>
    /// Reads a YYYYMMDD date from the header; false when it is not eight digits.
    /// </summary>
    public unsafe static bool ReadDate(sbyte* text, Directory.drq_date** date)
    {
        sbyte* digits = stackalloc sbyte[5];
        for (int i = 0; i < 8; i += 1) {
            if (text[i] < 48 || text[i] > 57) {
                return false;
            }
        }

        *date = Module.clv((Directory.drq_date*)Module.@new((uint)sizeof(Directory.drq_date)));
        Module.memcpy(digits, text, 4u);
        digits[4] = 0;
        (*date)->Year = Module.atoi(digits);
        Module.memcpy(digits, text + 4, 2u);
        digits[2] = 0;
        (*date)->Month = Module.atoi(digits);
        Module.memcpy(digits, text + 6, 2u);
        (*date)->Day = Module.atoi(digits);

        return true;
    }

    /// <summary>
    /// Constructor that loads a directory file: a header line (release, expiry and software expiry
    /// dates as YYYYMMDD at columns 1, 10 and 19, the modification number at column 28), a line of
    /// province codes each followed by a space, the translate line, then the records sorted by
    /// postal code. The file stays open at +0. A missing file leaves File null, a malformed one
    /// leaves Records null.
    /// </summary>
    public unsafe static Directory* cly(Directory* l, sbyte* directoryfile)
    {
        Module.cly(l);
        sbyte* mode = stackalloc sbyte[3] { 114, 98, 0 };
        l->File = Module.fopen(directoryfile, mode);
        if (l->File == null) {
            return l;
        }

        int size;
        sbyte* text = ReadWholeFile(l->File, &size);

        // The three lines before the records.
        sbyte* header = text;
        sbyte* provinces = Module.strchr(header, 10);
        sbyte* translate = provinces != null ? Module.strchr(provinces + 1, 10) : null;
        sbyte* records = translate != null ? Module.strchr(translate + 1, 10) : null;
        if (records == null || provinces - header < 31 || records - translate - 1 != 95) {
            Module.delete(text);
            return l;
        }

        provinces += 1;
        translate += 1;
        records += 1;

        Directory.security_info* security = (Directory.security_info*)Module.@new((uint)sizeof(Directory.security_info));
        l->A = security;
        if (!ReadDate(header, &security->Release) || !ReadDate(header + 9, &security->Expiry) || !ReadDate(header + 18, &security->SoftwareExpiry)) {
            Module.delete(text);
            return l;
        }

        l->ModificationNumber = (sbyte*)Module.dha(5u);
        Module.memcpy(l->ModificationNumber, header + 27, 4u);

        // Each code and its space become one 3-byte slot ending in NUL; a NUL slot ends the list.
        int length = (int)(translate - 1 - provinces);
        l->Provinces = (sbyte*)Module.dha((uint)length + 4u);
        Module.memcpy(l->Provinces, provinces, (uint)length);
        for (int i = 0; i < length; i += 1) {
            if (l->Provinces[i] == 32) {
                l->Provinces[i] = 0;
            }
        }

        l->Translate = Module.ddv((Translators*)Module.@new((uint)sizeof(Translators)), translate);

        // Every record is one line of DirectoryRecordLength bytes.
        int count = 0;
        for (sbyte* line = records; line < text + size; line += DirectoryRecordLength + 1) {
            if (line + DirectoryRecordLength > text + size || (line + DirectoryRecordLength < text + size && line[DirectoryRecordLength] != 10)) {
                Module.delete(text);
                return l;
            }

            count += 1;
        }

        l->Records = (sbyte*)Module.dha((uint)(count * DirectoryRecordLength + 1));
        for (int i = 0; i < count; i += 1) {
            Module.memcpy(l->Records + i * DirectoryRecordLength, records + i * (DirectoryRecordLength + 1), DirectoryRecordLength);
        }

        l->RecordCount = count;
        l->HeaderLength = (int)(records - text);
        Module.delete(text);

        // The street types the records hold, each between spaces, for an address's words.
        System.Collections.Generic.HashSet<string> types = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < count; i += 1) {
            sbyte* type = DecodeField(l->Translate, l->Records + i * DirectoryRecordLength + 11, 6);
            types.Add(Text(type).Trim());
            Module.delete(type);
        }

        l->StreetTypes = GetCharfromString(" " + string.Join(" ", types) + " ");

        return l;
    }

    /// <summary>
    /// The whole of an open file as a new NUL-terminated buffer, released with delete.
    /// </summary>
    public unsafe static sbyte* ReadWholeFile(_iobuf* file, int* size)
    {
        Module.fseek(file, 0, 2);
        *size = Module.ftell(file);
        Module.fseek(file, 0, 0);
        sbyte* text = (sbyte*)Module.dha((uint)*size + 1u);
        Module.fread(text, 1u, (uint)*size, file);

        return text;
    }

    /// <summary>
    /// Copies a record's field, decoded and trimmed, into a CPC_entry buffer.
    /// </summary>
    public unsafe static void CopyField(Directory* l, sbyte* record, int offset, int len, sbyte* target)
    {
        sbyte* decoded = DecodeField(l->Translate, record + offset, len);
        sbyte* trimmed = strtrim(decoded, len);
        Module.trim(trimmed);
        Module.strcpy(target, trimmed);
        Module.delete(decoded);
        Module.delete(trimmed);
    }

    /// <summary>
    /// A new CPC_entry holding the fields of one directory record.
    /// </summary>
    public unsafe static Directory.CPC_entry* ReadEntry(Directory* l, sbyte* record)
    {
        Directory.CPC_entry* entry = Module.cpr((Directory.CPC_entry*)Module.@new((uint)sizeof(Directory.CPC_entry)));
        sbyte* e = (sbyte*)entry;
        CopyField(l, record, 0, 6, e);
        CopyField(l, record, 0, 6, e + 221);
        CopyField(l, record, 6, 2, e + 7);
        CopyField(l, record, 8, 1, e + 228);
        CopyField(l, record, 9, 2, e + 10);
        CopyField(l, record, 11, 6, e + 106);
        CopyField(l, record, 17, 2, e + 113);
        CopyField(l, record, 19, 1, e + 123);
        CopyField(l, record, 20, 1, e + 125);
        CopyField(l, record, 21, 6, e + 116);
        CopyField(l, record, 27, 6, e + 127);
        CopyField(l, record, 33, 30, e + 75);
        CopyField(l, record, 63, 30, e + 44);
        CopyField(l, record, 93, 30, e + 13);
        CopyField(l, record, 123, 6, e + 134);
        CopyField(l, record, 129, 6, e + 141);
        CopyField(l, record, 135, 30, e + 148);
        CopyField(l, record, 165, 5, e + 179);
        CopyField(l, record, 170, 15, e + 185);
        CopyField(l, record, 185, 5, e + 201);
        CopyField(l, record, 190, 5, e + 207);
        CopyField(l, record, 195, 2, e + 213);
        CopyField(l, record, 197, 4, e + 216);
        CopyField(l, record, 201, 1, e + 230);
        CopyField(l, record, 202, 1, e + 232);

        return entry;
    }

    /// <summary>
    /// True when a record of the directory holds the street type.
    /// </summary>
    public unsafe static bool HoldsStreetType(Directory* l, string type)
    {
        return type.Length > 0 && Text(l->StreetTypes).Contains(" " + type + " ");
    }

    /// <summary>
    /// Every record of a postal code (spaces left out, any case), as a list of CPC_entry.
    /// </summary>
    public unsafe static am* GetEntriesForPostalCode(Directory* l, sbyte* postalcode)
    {
        am* list = Module.cqg((am*)Module.@new((uint)sizeof(am)));
        int count;
        sbyte* found = PostalCodeRecords(l, postalcode, &count);
        for (int i = 0; i < count; i += 1) {
            ListAppend(list, ReadEntry(l, found + i * DirectoryRecordLength), 236, 244);
        }

        return list;
    }

    /// <summary>
    /// The first record of a postal code (spaces left out, any case), found with binsearch, and
    /// the count of its records; null and 0 when it has none.
    /// </summary>
    public unsafe static sbyte* PostalCodeRecords(Directory* l, sbyte* postalcode, int* count)
    {
        *count = 0;
        sbyte* key = stackalloc sbyte[7];
        int n = 0;
        for (sbyte* ptr = postalcode; *ptr != 0 && n < 6; ptr += 1) {
            if (*ptr != 32) {
                key[n] = (sbyte)Module.toupper(*ptr);
                n += 1;
            }
        }

        if (n < 6 || l->Records == null) {
            return null;
        }

        key[6] = 0;
        EncodeField(l->Translate, key, 6);
        sbyte* found = Module.binsearch(l->RecordCount, l->Records, DirectoryRecordLength, 6, 0, key);
        sbyte* end = l->Records + l->RecordCount * DirectoryRecordLength;
        while (found != null && found + *count * DirectoryRecordLength < end && Module.memcmp(found + *count * DirectoryRecordLength, key, 6u) == 0) {
            *count += 1;
        }

        return found;
    }

    /// <summary>
    /// Writes a copy of the directory file with the expiry date (its digits, YYYYMMDD) in the
    /// header; without an expiry date the copy is unchanged. False when a file cannot be opened.
    /// </summary>
    public unsafe static bool WriteDirectory(Directory* l, sbyte* originalfile, sbyte* outputfile, sbyte* expiry)
    {
        sbyte* read = stackalloc sbyte[3] { 114, 98, 0 };
        sbyte* write = stackalloc sbyte[3] { 119, 98, 0 };
        _iobuf* input = Module.fopen(originalfile, read);
        if (input == null) {
            return false;
        }

        int size;
        sbyte* text = ReadWholeFile(input, &size);
        Module.fclose(input);

        if (expiry != null) {
            int n = 0;
            for (sbyte* ptr = expiry; *ptr != 0 && n < 8; ptr += 1) {
                if (*ptr >= 48 && *ptr <= 57) {
                    text[9 + n] = *ptr;
                    n += 1;
                }
            }
        }

        _iobuf* output = Module.fopen(outputfile, write);
        if (output == null) {
            Module.delete(text);
            return false;
        }

        Module.fwrite(text, 1u, (uint)size, output);
        Module.fclose(output);
        Module.delete(text);

        return true;
    }

    /// <summary>
    /// How far apart two words are: the edits that turn one into the other, as a percentage of
    /// the longer one. Two postal codes one character apart give 16.
    /// </summary>
    public unsafe static int spellcheck(sbyte* word1, sbyte* word2)
    {
        int len1 = (int)Module.strlen(word1);
        int len2 = (int)Module.strlen(word2);
        if (len1 == 0 && len2 == 0) {
            return 0;
        }

        int* row = stackalloc int[len2 + 1];
        for (int j = 0; j <= len2; j += 1) {
            row[j] = j;
        }

        for (int i = 1; i <= len1; i += 1) {
            int diagonal = row[0];
            row[0] = i;
            for (int j = 1; j <= len2; j += 1) {
                int above = row[j];
                int cost = word1[i - 1] == word2[j - 1] ? 0 : 1;
                row[j] = System.Math.Min(System.Math.Min(row[j] + 1, row[j - 1] + 1), diagonal + cost);
                diagonal = above;
            }
        }

        return row[len2] * 100 / System.Math.Max(len1, len2);
    }

    /// <summary>
    /// Words in front of an address that are not part of it, such as ATTN or C/O.
    /// </summary>
    public unsafe static bool isdeletable(sbyte* word)
    {
        string text = new string(word).ToUpperInvariant();

        return text == "ATTN" || text == "ATTENTION" || text == "C/O" || text == "ATT" || text == "DELIVER" || text == "TO";
    }

    /// <summary>
    /// True when the street type is a French one.
    /// </summary>
    public unsafe static bool LookupFrenchTable(sbyte* word, sbyte* other)
    {
        if (word == null) {
            return false;
        }

        string text = new string(word).ToUpperInvariant();

        return text == "RUE" || text == "BOUL" || text == "AV" || text == "CH" || text == "MONTEE" || text == "RANG" || text == "CÔTE" || text == "PL" || text == "RTE";
    }

    /// <summary>
    /// Sets the accent pairs ProperCase1 uses: each byte of upper that differs from the byte of
    /// lower at the same place maps to it (13 pairs at most). Copies of both strings stay in
    /// LowerAccents and UpperAccents.
    /// </summary>
    public unsafe static void SetAccents(FT06* l, byte* lower, byte* upper)
    {
        Module.memset((byte*)l + 752, 0, 30u);
        int n = 0;
        for (int i = 0; lower[i] != 0 && upper[i] != 0 && n < 13; i += 1) {
            if (lower[i] != upper[i]) {
                *((byte*)l + 752 + n) = lower[i];
                *((byte*)l + 767 + n) = upper[i];
                n += 1;
            }
        }

        Module.delete(l->LowerAccents);
        Module.delete(l->UpperAccents);
        l->LowerAccents = OwnedCopy((sbyte*)lower);
        l->UpperAccents = OwnedCopy((sbyte*)upper);
    }

    /// <summary>
    /// A copy released with delete, not taken from the pool.
    /// </summary>
    public unsafe static sbyte* OwnedCopy(sbyte* input)
    {
        sbyte* result = (sbyte*)Module.dha(Module.strlen(input) + 1u);
        Module.strcpy(result, input);

        return result;
    }
}
