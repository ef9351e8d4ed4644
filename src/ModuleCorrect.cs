using System;
using System.Text;

// The native core's correction of one record: the input lines are split into words (FT02), each
// word is recognised and tagged with its type, the directory record that fits is found, and the
// fixed address, messages, error code, merge/purge key and word types are written as text fields.
internal partial class Module
{
    // Word types, as GetCode maps them.
    public const sbyte CivicNumberWord = 64;
    public const sbyte SuiteNumberWord = 65;
    public const sbyte StreetTypeWord = 67;
    public const sbyte SuiteKeywordWord = 68;
    public const sbyte DirectionWord = 70;
    public const sbyte StreetNameWord = 72;
    public const sbyte CityWord = 76;
    public const sbyte ProvinceWord = 77;
    public const sbyte PostalCodeWord = 87;
    public const sbyte BoxWord = 88;
    public const sbyte RouteWord = 89;
    public const sbyte DeliveryWord = 90;
    public const sbyte UnknownWord = 63;
    public const sbyte DeletableWord = 48;
    public const sbyte ZipCodeWord = 51;

    static readonly string[] Provinces = { "AB", "BC", "MB", "NB", "NL", "NS", "NT", "NU", "ON", "PE", "QC", "SK", "YT", "PQ" };
    static readonly string[] StreetTypes = { "ST", "ST", "STREET", "ST", "AVE", "AVE", "AVENUE", "AVE", "RD", "RD", "ROAD", "RD",
        "DR", "DR", "DRIVE", "DR", "CRES", "CRES", "CRESCENT", "CRES", "BLVD", "BLVD", "BOULEVARD", "BLVD", "CRT", "CRT", "COURT", "CRT",
        "RUE", "RUE", "BOUL", "BOUL", "AV", "AV", "CH", "CH", "CHEMIN", "CH", "PL", "PL", "PLACE", "PL" };
    static readonly string[] Directions = { "N", "N", "S", "S", "E", "E", "W", "W", "NE", "NE", "NW", "NW", "SE", "SE", "SW", "SW",
        "NORTH", "N", "SOUTH", "S", "EAST", "E", "WEST", "W", "O", "O", "NORD", "N", "SUD", "S", "EST", "E", "OUEST", "O" };
    static readonly string[] SuiteKeywords = { "APT", "APP", "SUITE", "UNIT", "BUREAU", "#" };
    static readonly string[] RouteKeywords = { "RR", "RR", "R.R.", "RR", "SS", "SS", "MR", "MR", "PR", "PR", "IR", "IR" };

    /// <summary>
    /// The standard form of a word from a table of (word, form) pairs, or null.
    /// </summary>
    public static string TableForm(string[] table, string word)
    {
        for (int i = 0; i < table.Length; i += 2) {
            if (table[i] == word) {
                return table[i + 1];
            }
        }

        return null;
    }

    public unsafe static string Text(sbyte* text)
    {
        return text == null ? "" : new string(text);
    }

    /// <summary>
    /// A pool copy of a string, released when the pool is cleared.
    /// </summary>
    public unsafe static sbyte* PoolString(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
        sbyte* result = (sbyte*)TakeFromPool(characterPool, bytes.Length + 1);
        for (int i = 0; i < bytes.Length; i += 1) {
            result[i] = (sbyte)bytes[i];
        }

        result[bytes.Length] = 0;

        return result;
    }

    /// <summary>
    /// Appends a text field to a list of fields.
    /// </summary>
    public unsafe static void AddField(DRQ_IFields* l, string text, int kind)
    {
        DRQ_IField* field = Module.ctf((DRQ_IField*)Module.@new((uint)sizeof(DRQ_IField)));
        field->a = PoolString(text);
        field->Kind = kind;
        ListAppend(l, field, 8, 16);
    }

    /// <summary>
    /// Upper-cases a word in place, accented UTF-8 letters included.
    /// </summary>
    public unsafe static void UpperWord(sbyte* word)
    {
        Module.strupr(word);
        for (byte* ptr = (byte*)word; *ptr != 0; ptr += 1) {
            if (*ptr == 0xC3 && ptr[1] >= 0xA0 && ptr[1] <= 0xBE && ptr[1] != 0xB7) {
                ptr[1] = (byte)(ptr[1] - 0x20);
            }
        }
    }

    /// <summary>
    /// The text without accents: each accented letter becomes its plain letter.
    /// </summary>
    public static string RemoveAccents(string text)
    {
        string normal = text.Normalize(NormalizationForm.FormD);
        StringBuilder result = new StringBuilder();
        foreach (char c in normal) {
            if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark) {
                result.Append(c);
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Splits the record's input lines (ft00->InputLines, each with its line code in Kind) into
    /// upper-case words in ft02, each with its line, offset, length and line code.
    /// </summary>
    public unsafe static void SplitWords(FT00* ft00, FT02* ft02)
    {
        int line = 0;
        for (DRQ_IField* field = ft00->InputLines->a; field != null; field = field->c) {
            sbyte* text = field->a;
            int i = 0;
            while (text[i] != 0) {
                while (text[i] == 32 || text[i] == 44) {
                    i += 1;
                }

                int start = i;
                while (text[i] != 0 && text[i] != 32 && text[i] != 44) {
                    i += 1;
                }

                if (i > start) {
                    FT02s* word = (FT02s*)Module.@new((uint)sizeof(FT02s));
                    word->Index = ft02->Count;
                    word->Line = line;
                    word->Offset = start;
                    word->Length = i - start;
                    word->Kind = (sbyte)field->Kind;
                    word->Text = (sbyte*)TakeFromPool(characterPool, i - start + 1);
                    Module.memcpy(word->Text, text + start, (uint)(i - start));
                    UpperWord(word->Text);
                    ListAppend(ft02, word, 32, 40);
                }
            }

            line += 1;
        }
    }

    public unsafe static bool IsNumber(FT02s* word)
    {
        return word != null && IsNumeric(word->Text);
    }

    /// <summary>
    /// Tags every word with its type: postal or ZIP code, province, the address (civic number,
    /// suite, street name, type and direction, PO box, rural route, general delivery), the city,
    /// and unknown words. Returns the address kind: 'S' street, 'B' box, 'R' route, 'G' general
    /// delivery, or 0 when the record has no address line.
    /// </summary>
    public unsafe static sbyte RecogniseWords(Directory* dir, FT00* ft00, FT02* ft02)
    {
        int count = ft02->Count;
        FT02s*[] words = new FT02s*[count];
        for (int i = 0; i < count; i += 1) {
            words[i] = GetWord((iw*)ft02, i);
        }

        // The postal code, or a ZIP code, is the last word of a line that holds one.
        int last = count - 1;
        while (last >= 0 && words[last]->Kind != 5 && words[last]->Kind != 6 && words[last]->Kind != 7) {
            last -= 1;
        }

        if (last >= 0) {
            FT02s* word = words[last];
            sbyte* pattern = stackalloc sbyte[11] { 65, 57, 65, 57, 65, 57, 57, 57, 57, 57, 0 };
            sbyte* zip = stackalloc sbyte[11] { 57, 57, 57, 57, 57, 37, 57, 57, 57, 57, 0 };
            if (word->Length == 6 && edit_pattern(word->Text, 6, pattern)) {
                word->Type = PostalCodeWord;
            } else if (word->Length == 3 && last > 0 && words[last - 1]->Length == 3 && edit_pattern(word->Text, 3, pattern + 3) && edit_pattern(words[last - 1]->Text, 3, pattern)) {
                word->Type = PostalCodeWord;
                words[last - 1]->Type = PostalCodeWord;
            } else if ((word->Length == 5 || word->Length == 10) && edit_pattern(word->Text, word->Length, zip)) {
                word->Type = ZipCodeWord;
            }
        }

        // The province is the last untagged word of a line that can hold one.
        for (int i = count - 1; i >= 0; i -= 1) {
            FT02s* word = words[i];
            if (word->Type == 0 && (word->Kind == 3 || word->Kind == 4 || word->Kind == 5 || word->Kind == 7)) {
                if (Array.IndexOf(Provinces, Text(word->Text)) >= 0) {
                    word->Type = ProvinceWord;
                }

                break;
            }
        }

        // The address line's words, less the deletable ones, before or after the address.
        System.Collections.Generic.List<int> address = new System.Collections.Generic.List<int>();
        int line = 0;
        for (DRQ_IField* field = ft00->InputLines->a; field != null; field = field->c) {
            if (field->Kind == 1 || field->Kind == 7) {
                for (int i = 0; i < count; i += 1) {
                    if (words[i]->Line == line && words[i]->Type == 0) {
                        if (isdeletable(words[i]->Text)) {
                            words[i]->Type = DeletableWord;
                        } else {
                            address.Add(i);
                        }
                    }
                }
            }

            line += 1;
        }

        if (address.Count == 0) {
            TagCity(words);
            return 0;
        }

        sbyte kind = (sbyte)'S';
        string first = Text(words[address[0]]->Text);
        string second = address.Count > 1 ? Text(words[address[1]]->Text) : "";
        int next = 0;
        if (first == "GD" || first == "GENERAL" && second == "DELIVERY" || first == "PO" && second == "GD") {
            kind = (sbyte)'G';
            next = first == "GD" ? 1 : 2;
            for (int i = 0; i < next; i += 1) {
                words[address[i]]->Type = DeliveryWord;
            }
        } else if (first == "PO" && second == "BOX" || first == "P.O." && second == "BOX" || first == "BOX" || first == "CP" || first == "C.P.") {
            kind = (sbyte)'B';
            next = first == "BOX" || first == "CP" || first == "C.P." ? 1 : 2;
            for (int i = 0; i <= next && i < address.Count; i += 1) {
                words[address[i]]->Type = BoxWord;
            }

            next += 1;
        } else if (TableForm(RouteKeywords, first.Split('#')[0]) != null && (first.Contains('#') || second.Length > 0 && char.IsDigit(second[0]))) {
            kind = (sbyte)'R';
            words[address[0]]->Type = RouteWord;
            next = 1;
            if (!first.Contains('#')) {
                if (address.Count > 1) {
                    words[address[1]]->Type = RouteWord;
                }

                next = 2;
            }
        } else {
            next = RecogniseStreet(dir, words, address);
        }

        // What follows on an all-in-one line is the city; other leftovers are unknown words.
        for (int i = next; i < address.Count; i += 1) {
            FT02s* word = words[address[i]];
            if (word->Type == 0) {
                word->Type = word->Kind == 7 ? CityWord : UnknownWord;
            }
        }

        TagCity(words);

        return kind;
    }

    /// <summary>
    /// City lines' untagged words are the city; the rest left untagged are unknown.
    /// </summary>
    public unsafe static void TagCity(FT02s*[] words)
    {
        foreach (FT02s* word in words) {
            if (word->Type == 0) {
                word->Type = word->Kind == 2 || word->Kind == 4 || word->Kind == 5 ? CityWord : UnknownWord;
            }
        }
    }

    /// <summary>
    /// Tags a street address: a suite (keyword and number, #n, or n- before the civic number), the
    /// civic number, the street name, and its type and direction (a French type stands before
    /// the name), any type that the directory's records hold among them. Returns the position
    /// after the street.
    /// </summary>
    public unsafe static int RecogniseStreet(Directory* dir, FT02s*[] words, System.Collections.Generic.List<int> address)
    {
        int i = 0;
        int n = address.Count;
        while (i < n) {
            FT02s* word = words[address[i]];
            string text = Text(word->Text);
            if (Array.IndexOf(SuiteKeywords, text) >= 0 && i + 1 < n) {
                word->Type = SuiteKeywordWord;
                words[address[i + 1]]->Type = SuiteNumberWord;
                i += 2;
            } else if (text.StartsWith("#") && text.Length > 1) {
                word->Type = SuiteNumberWord;
                i += 1;
            } else {
                break;
            }
        }

        // Words before the civic number, such as a name, are unknown words.
        int civic = i;
        while (civic < n && !char.IsDigit(Text(words[address[civic]]->Text)[0])) {
            civic += 1;
        }

        for (; civic < n && i < civic; i += 1) {
            words[address[i]]->Type = UnknownWord;
        }

        if (i < n && char.IsDigit(Text(words[address[i]]->Text)[0])) {
            words[address[i]]->Type = CivicNumberWord;
            i += 1;
        }

        bool french = i + 1 < n && LookupFrenchTable(words[address[i]]->Text, null);
        if (french) {
            words[address[i]]->Type = StreetTypeWord;
            i += 1;
        }

        // On an all-in-one line a French street name is one word: the city follows it.
        int start = i;
        while (i < n) {
            FT02s* word = words[address[i]];
            string text = Text(word->Text);
            bool named = i > start;
            if (named && !french && (TableForm(StreetTypes, text) != null || HoldsStreetType(dir, text))) {
                word->Type = StreetTypeWord;
                i += 1;
                break;
            }

            if (named && (TableForm(Directions, text) != null || Array.IndexOf(SuiteKeywords, text) >= 0 || french && word->Kind == 7)) {
                break;
            }

            word->Type = StreetNameWord;
            i += 1;
        }

        if (i < n && TableForm(Directions, Text(words[address[i]]->Text)) != null) {
            words[address[i]]->Type = DirectionWord;
            i += 1;
        }

        if (i + 1 < n && Array.IndexOf(SuiteKeywords, Text(words[address[i]]->Text)) >= 0) {
            words[address[i]]->Type = SuiteKeywordWord;
            words[address[i + 1]]->Type = SuiteNumberWord;
            i += 2;
        }

        return i;
    }

    /// <summary>
    /// The words of one type, joined by spaces.
    /// </summary>
    public unsafe static string WordsOfType(FT02* ft02, sbyte type)
    {
        StringBuilder result = new StringBuilder();
        for (FT02s* word = ft02->Head; word != null; word = word->Next) {
            if (word->Type == type) {
                if (result.Length > 0) {
                    result.Append(' ');
                }

                result.Append(Text(word->Text));
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// One directory record that a record can be corrected to, and what that would change.
    /// </summary>
    public unsafe static int CountCorrections(Directory* dir, sbyte* record, Directory.CPC_entry* entry, sbyte kind, string[] input, sbyte*[] pooled, FT06* ft06, FT19* ft19, StringBuilder messages)
    {
        sbyte* e = (sbyte*)entry;
        string recordType = Text(e + 7);
        int corrections = 0;
        string name = input[2], type = input[3], direction = input[4], city = input[5], province = input[6], postalCode = input[7];
        if (kind == 'S') {
            if (recordType != "1" && recordType != "2") {
                return -1;
            }

            string streetName = Text(e + 75);
            if (streetName != name) {
                if (name.Length == 0 || spellcheck(pooled[2], e + 75) > 25) {
                    return -1;
                }

                corrections += 1;
                messages.AppendLine("Street name corrected: " + name + " -> " + streetName);
            }

            if (!CheckStreetNumber(dir, record, pooled[0])) {
                return -1;
            }

            if (Text(e + 134).Length > 0 && input[1].Length > 0) {
                int suite = Module.atoi(pooled[1]);
                if (suite < Module.atoi(e + 134) || suite > Module.atoi(e + 141)) {
                    return -1;
                }
            }

            if ((TableForm(StreetTypes, type) ?? type) != Text(e + 106) && ft06->OptimizeOther) {
                corrections += 1;
                messages.AppendLine(type.Length == 0 ? "Street type added: " + Text(e + 106) : "Street type corrected: " + type + " -> " + Text(e + 106));
            }

            if ((TableForm(Directions, direction) ?? "") != Text(e + 113) && ft06->OptimizeOther) {
                corrections += 1;
                messages.AppendLine("Street direction corrected: " + direction + " -> " + Text(e + 113));
            }
        } else if (kind == 'B') {
            if (recordType != "3" || !CheckPoBox(pooled[8], e + 207, e + 201)) {
                return -1;
            }
        } else if (kind == 'R') {
            if (recordType != "4" || Module.atoi(pooled[9]) != Module.atoi(e + 216)) {
                return -1;
            }

            if (input[10] != Text(e + 213)) {
                corrections += 1;
                messages.AppendLine("Route keyword corrected: " + input[10] + " -> " + Text(e + 213));
            }
        } else if (recordType != "5") {
            return -1;
        }

        if (city.Length > 0 && city != Text(e + 44) && city != Text(e + 148)) {
            if (spellcheck(pooled[5], e + 44) > 30) {
                return -1;
            }

            corrections += 1;
            messages.AppendLine("Municipality corrected: " + city + " -> " + Text(e + 44));
        }

        if (province.Length > 0 && province != Text(e + 10) && !(province == "PQ" && Text(e + 10) == "QC")) {
            corrections += 1;
            messages.AppendLine("Province corrected: " + province + " -> " + Text(e + 10));
        }

        if (postalCode != Text(e + 221)) {
            // Without rural and LVR correction a route record is only validated.
            if (kind == 'R' && ft19->RuralCorrection != 'Y') {
                return -1;
            }

            corrections += 1;
            messages.AppendLine(postalCode.Length == 0 ? "Postal code added: " + Text(e + 221) : "Postal code corrected: " + postalCode + " -> " + Text(e + 221));
        }

        return corrections;
    }

    /// <summary>
    /// Of count records from first, the one the record can be corrected to with the fewest
    /// changes (the first of those), or null when none fits; its changes go to changes.
    /// </summary>
    public unsafe static Directory.CPC_entry* FindRecord(Directory* dir, sbyte* first, int count, sbyte kind, string[] input, sbyte*[] pooled, FT06* ft06, FT19* ft19, int* fewest, StringBuilder changes)
    {
        Directory.CPC_entry* best = null;
        *fewest = int.MaxValue;
        for (int i = 0; i < count; i += 1) {
            sbyte* record = first + i * DirectoryRecordLength;
            Directory.CPC_entry* entry = ReadEntry(dir, record);
            StringBuilder these = new StringBuilder();
            int corrections = CountCorrections(dir, record, entry, kind, input, pooled, ft06, ft19, these);
            if (corrections >= 0 && corrections < *fewest) {
                Module.delete(best);
                best = entry;
                *fewest = corrections;
                changes.Clear().Append(these);
            } else {
                Module.delete(entry);
            }
        }

        return best;
    }

    /// <summary>
    /// Corrects the record whose input lines are in ft00->InputLines. The fixed address goes to cpc
    /// (16 fields), the changes to messages, the postal code check to errors, the merge/purge key
    /// to mergepurge, each word's type code to identification and the fixed lines to location.
    /// Returns the AddrManager.rc code.
    /// </summary>
    public unsafe static AddrManager.rc CorrectAddress(Directory* dir, FT00* ft00, FT02* ft02, FT19* ft19, DRQ_IFields* cpc, DRQ_IFields* messages, DRQ_IFields* errors, DRQ_IFields* mergepurge, DRQ_IFields* identification, DRQ_IFields* location)
    {
        FT06* ft06 = ft00->Settings;
        ft00->Words = ft02;
        SplitWords(ft00, ft02);
        sbyte kind = RecogniseWords(dir, ft00, ft02);

        for (FT02s* word = ft02->Head; word != null; word = word->Next) {
            AddField(identification, GetCode(word->Type, 0).ToString(), 0);
        }

        string civic = WordsOfType(ft02, CivicNumberWord);
        string suite = WordsOfType(ft02, SuiteNumberWord).TrimStart('#');
        int dash = civic.IndexOf('-');
        if (dash > 0) {
            suite = civic.Substring(0, dash);
            civic = civic.Substring(dash + 1);
        }

        string suffix = "";
        if (civic.Length > 1 && char.IsLetter(civic[civic.Length - 1])) {
            suffix = civic.Substring(civic.Length - 1);
            civic = civic.Substring(0, civic.Length - 1);
        }

        string boxOrRoute = WordsOfType(ft02, kind == 'B' ? BoxWord : RouteWord);
        string[] input = {
            civic, suite, WordsOfType(ft02, StreetNameWord), WordsOfType(ft02, StreetTypeWord), WordsOfType(ft02, DirectionWord),
            WordsOfType(ft02, CityWord), WordsOfType(ft02, ProvinceWord), WordsOfType(ft02, PostalCodeWord).Replace(" ", ""),
            boxOrRoute.Substring(boxOrRoute.LastIndexOf(' ') + 1), boxOrRoute.Substring(boxOrRoute.Replace('#', ' ').LastIndexOf(' ') + 1),
            kind == 'R' ? TableForm(RouteKeywords, boxOrRoute.Split(' ', '#')[0]) : ""
        };
        byte[] code = Encoding.ASCII.GetBytes(input[7].PadRight(6).Substring(0, 6));
        for (int i = 0; i < 6; i += 1) {
            ft00->PostalCode[i] = (sbyte)code[i];
        }

        // A ZIP code where the postal code stands is a foreign record; no address line is not
        // validated.
        AddrManager.rc result;
        Directory.CPC_entry* best = null;
        int fewest = 0;
        StringBuilder changes = new StringBuilder();
        if (WordsOfType(ft02, ZipCodeWord).Length > 0) {
            result = AddrManager.rc.us_record;
        } else if (kind == 0) {
            result = AddrManager.rc.not_validated;
        } else {
            // The input's words are copied to native text once, not for every record scanned.
            sbyte*[] pooled = new sbyte*[input.Length];
            for (int i = 0; i < input.Length; i += 1) {
                pooled[i] = PoolString(input[i]);
            }

            // The postal code's own records first; the whole directory when none fits unchanged.
            int count;
            sbyte* first = PostalCodeRecords(dir, pooled[7], &count);
            best = FindRecord(dir, first, count, kind, input, pooled, ft06, ft19, &fewest, changes);
            if (fewest != 0) {
                Module.delete(best);
                changes.Clear();
                best = FindRecord(dir, dir->Records, dir->RecordCount, kind, input, pooled, ft06, ft19, &fewest, changes);
            }

            result = best == null ? AddrManager.rc.uncorrectable : fewest == 0 ? AddrManager.rc.valid : AddrManager.rc.corrected;
        }

        // The fixed address: the record's fields with the input's civic number and suite; the
        // input as it was understood when no record fits or the run only validates.
        sbyte* e = (sbyte*)best;
        bool useRecord = best != null && ft19->RunType != 'V';
        string keyword = Text(ft06->SuiteKeyword);
        string[] fixedAddress = {
            useRecord ? Text(e + 7) : "",
            useRecord && (ft06->OptimizeProvince || input[6].Length == 0) ? Text(e + 10) : input[6],
            useRecord && (ft06->OptimizeCity || input[5].Length == 0) ? Text(e + 44) : input[5],
            suite.Length > 0 && keyword.Length > 0 ? keyword + " " + suite : suite,
            civic, suffix,
            useRecord ? Text(e + 75) : input[2],
            useRecord && ft06->OptimizeOther ? Text(e + 106) : TableForm(StreetTypes, input[3]) ?? input[3],
            useRecord && ft06->OptimizeOther ? Text(e + 113) : TableForm(Directions, input[4]) ?? input[4],
            useRecord && ft06->OptimizeStation ? Text(e + 148) : "",
            useRecord && ft06->OptimizeStation ? Text(e + 179) : "",
            useRecord && ft06->OptimizeStation ? Text(e + 185) : "",
            kind == 'B' ? input[8] : "",
            kind == 'R' ? (useRecord ? Text(e + 213) : input[10]) : "",
            kind == 'R' ? input[9] : "",
            useRecord ? Text(e + 221) : input[7]
        };
        if (fixedAddress[1] == "QC" && Text(ft06->QCCode).Length > 0) {
            fixedAddress[1] = Text(ft06->QCCode);
        }

        foreach (int i in new[] { 2, 6, 7, 9, 10 }) {
            if (!ft06->KeepAccents) {
                fixedAddress[i] = RemoveAccents(fixedAddress[i]);
            }

            if (ft06->LowerCase) {
                sbyte* text = PoolString(fixedAddress[i]);
                ProperCase1(text, ft06);
                fixedAddress[i] = Text(text);
            }
        }

        // The fixed address line, a French street type before the name; unknown words stay on it
        // when the kind's keep flag is set.
        string line = kind == 'B' ? (fixedAddress[1] == "QC" || fixedAddress[1] == "PQ" ? "CP " : "PO BOX ") + input[8]
            : kind == 'R' ? fixedAddress[13] + " " + input[9] : kind == 'G' ? "GD"
            : ((suite.Length > 0 ? (keyword.Length > 0 ? keyword + " " + suite + " " : suite + "-") : "") + civic + suffix + " " + (LookupFrenchTable(PoolString(fixedAddress[7]), null) ? fixedAddress[7] + " " + fixedAddress[6] : fixedAddress[6] + " " + fixedAddress[7]) + " " + fixedAddress[8]).Trim();
        bool keep = kind == 'S' ? (suite.Length > 0 ? ft06->KeepMiscSuite : ft06->KeepMiscStreet) : kind == 'B' ? ft06->KeepMiscBox : kind == 'R' ? ft06->KeepMiscRoute : ft06->KeepMiscDelivery;
        string unknown = WordsOfType(ft02, UnknownWord);
        if (unknown.Length > 0) {
            changes.AppendLine((keep ? "Word kept: " : "Word dropped: ") + unknown);
            if (keep) {
                line += " " + unknown;
            }
        }

        if (line.Length > 40 && (result == AddrManager.rc.valid || result == AddrManager.rc.corrected || result == AddrManager.rc.uncorrectable)) {
            result += 1;
        }

        foreach (string field in fixedAddress) {
            AddField(cpc, field, 0);
        }

        foreach (string change in changes.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries)) {
            AddField(messages, change.TrimEnd('\r'), 0);
        }

        if (best != null) {
            AddField(errors, validate_postal_code(e + 221, ft00).ToString(), 0);
        }

        string name = fixedAddress[6].ToUpperInvariant();
        AddField(mergepurge, fixedAddress[15] + civic + suite + (kind == 'S' ? name.Substring(0, Math.Min(4, name.Length)) : kind == 'B' ? input[8] : input[9]), 0);
        AddField(location, line, 0);
        AddField(location, (fixedAddress[2] + " " + fixedAddress[1] + "  " + fixedAddress[15]).Trim(), 0);
        Module.delete(best);

        return result;
    }
}
