/*
 * Wraps native address-directory data behind two managed classes. DRQFields holds one record as
 * two parallel string arrays, names and contents, addressed by field numbers that count from 1,
 * and it grows either array when a number past its end is written. AddrManager receives a
 * DRQFields record in AddressCorrect and holds pointers to native tables (ft00 through ft20 and
 * myDirectory) and to result buffers that its other members read, copying native characters into
 * managed strings. Counters in ft20 feed the accuracy methods and the reports, and report settings
 * are written into ft06x before Module.PrintReports runs. Clear releases the tables and result
 * buffers, sets their pointers to null so later null checks treat them as absent, and then calls
 * StartRecord; Dispose releases only the directory.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Both arrays are private copies: the constructor and the two setters clone what they are given,
/// so later changes to the caller's arrays do not reach this object. The name array and the
/// contents array can differ in length.
/// </summary>
public class DRQFields : IDisposable
{
    /// <summary>
    /// Position i holds field number i + 1. Slots added when the array grows past its old end stay
    /// null until they are written.
    /// </summary>
    private string[] my_contents;
    private string[] my_name;
    private bool disposed = false;

    public DRQFields(string[] FieldNames, string[] FieldContents)
    {
        // Clone is called on both arguments, so neither array may be null here.
        my_contents = (string[])FieldContents.Clone();
        my_name = (string[])FieldNames.Clone();
    }

    /// <summary>
    /// Leaves both arrays null. Count then reports 0, but the indexer, get_FieldName and
    /// set_FieldName read the array lengths, so set the arrays through SetFieldNameArray and
    /// SetFieldContentsArray before using them.
    /// </summary>
    public DRQFields()
    {
        // Default constructor
        my_contents = null;
        my_name = null;
    }

    /// <summary>
    /// Replaces the whole name array with a copy. Earlier names are dropped and the contents array
    /// is untouched.
    /// </summary>
    public void SetFieldNameArray(string[] FieldNames)
    {
        my_name = (string[])FieldNames.Clone();
    }

    public void SetFieldContentsArray(string[] FieldContents)
    {
        my_contents = (string[])FieldContents.Clone();
    }

    /// <summary>
    /// Count follows only the name array, so contents past the last name are not counted, and a
    /// null name array counts as 0.
    /// </summary>
    public int Count => my_name == null ? 0 : my_name.Length;

    /// <summary>
    /// The disposed flag is set even when disposing is false. A second call finds the flag already
    /// set and changes nothing, and after disposal Count returns 0.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!this.disposed)
        {
            if (disposing)
            {
                // Manual release of managed resources.
                my_contents = null;
                my_name = null;
            }
        }
        disposed = true;         
    }

    public virtual void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Field numbers count from 1, so field 1 is my_name[0]. A number past the end, such as 4 on a
    /// three-name array, returns an empty string instead of throwing.
    /// </summary>
    public string get_FieldName(int fieldno)
    {
        return (fieldno <= my_name.Length) ? my_name[fieldno - 1] : "";
    }

    [System.Runtime.CompilerServices.IndexerName("FieldContents")]
    public string this[int fieldno]
    {
        // Reads use the same 1-based rule as get_FieldName and return an empty string past the
        // end. A slot left null by an earlier growth returns null, not an empty string.
        get => (fieldno <= my_contents.Length) ? my_contents[fieldno - 1] : "";
        set
        {
            string[] Local_array = null;

            if (fieldno <= my_contents.Length)
            {
                my_contents[fieldno - 1] = value;
            }
            else
            {
                // Writing past the end grows the array to exactly fieldno entries. With three
                // contents and fieldno 5, a five-slot array is made, the three old values are
                // copied to slots 0 to 2, the value goes into slot 4, and slot 3 stays null.
                Local_array = new string[fieldno];
                my_contents.CopyTo(Local_array, 0);
                Local_array[fieldno - 1] = value;
                my_contents = Local_array;
            }
        }
    }

    /// <summary>
    /// Uses the same growth rule as the indexer setter, applied to the name array. Names and
    /// contents grow independently, so writing name 5 raises Count to 5 while the contents array
    /// keeps its old length.
    /// </summary>
    public void set_FieldName(int fieldno, string Value)
    {
        string[] Local_array = null;

        if (fieldno <= my_name.Length)
        {
            my_name[fieldno - 1] = Value;
        }
        else
        {
            Local_array = new string[fieldno];
            my_name.CopyTo(Local_array, 0);
            Local_array[fieldno - 1] = Value;
            my_name = Local_array;
        }
    }
}

    public partial class AddrManager : IDisposable
    {
        
        /// <summary>
        /// Codes are numbered explicitly, so their integer values do not follow declaration order:
        /// uncorrectable_oversized is 5 although it is declared last, and valid is 0.
        /// </summary>
        public enum rc
        {
            invalid_parameters = 8,
            us_record = 7,
            not_validated = 6,
            uncorrectable = 4,
            corrected_oversized = 3,
            corrected = 2,
            valid_oversized = 1,
            valid = 0,
            uncorrectable_oversized = 5
        }

        /// <summary>
        /// LATs and UATs receive copies of the accent strings from ft06x in Clear, taken just
        /// before ft06x is released.
        /// </summary>
        private string LATs;
        private string UATs;
        private int mysuitecode;
        private bool disposed;
        /// <summary>
        /// Each native pointer is null while nothing is held. Clear sets them to null after
        /// releasing them, and the members that check for null treat that as an absent table or
        /// buffer.
        /// </summary>
        private unsafe FT06* ft06x;
        private unsafe FT00* ft00;
        private unsafe FT01* ft01;
        private unsafe FT02* ft02;
        private unsafe FT03* ft03;
        private unsafe FT04* ft04;
        private unsafe FT19* ft19;
        private unsafe FT20* ft20;
        private unsafe Directory* myDirectory;
        private int current_return_code;
        private unsafe DRQ_IFields* input_buffer;
        private unsafe DRQ_IFields* messages_buffer;
        private unsafe DRQ_IFields* location_buffer;
        private unsafe DRQ_IFields* CPC_buffer;
        private unsafe DRQ_IFields* merge_purge_buffer;
        private unsafe DRQ_IFields* identification_buffer;
        private unsafe DRQ_IFields* error_code;

        public unsafe void SetAccents(string lower, string Upper)
        {
            // The native copies are deleted right after Module.SetAccents returns, so they live only
            // for that one call.
            sbyte* Lower_local = Module.GetCharfromString(lower);
            sbyte* Upper_local = Module.GetCharfromString(Upper);

            // ft06x is passed without a null check, so call this while ft06x is set; Clear sets it
            // to null.
            Module.SetAccents(ft06x, (byte*)Lower_local, (byte*)Upper_local);

            Module.delete(Lower_local);
            Module.delete(Upper_local);
        }

        /// <summary>
        /// Only myDirectory is passed to Module.cre here; the tables and result buffers are
        /// released by Clear instead. The disposed flag makes a repeated call skip the release.
        /// </summary>
        private unsafe void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                Directory* local_directory;

                // Release unmanaged resources.
                local_directory = myDirectory;
                if (local_directory != null)
                {
                    Module.cre(local_directory, 1);
                }
            }
            disposed = true;
        }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public unsafe CPCDirectoryEntry[] GetEntriesForPostalCode(string PostalCode)
        {
            am* Local_am;
            CPCDirectoryEntry[] Local_array;

            sbyte* PostalCode_local = Module.GetCharfromString(PostalCode);
            // The native postal code string is freed as soon as Module.GetEntriesForPostalCode
            // returns, before the result is converted.
            Local_am = Module.GetEntriesForPostalCode(myDirectory, PostalCode_local);
            Module.delete(PostalCode_local);

            // The Head and Count of the structure returned by the lookup are passed to
            // Module.ConvertCPC_entryToCPCDirectoryEntry, which builds the managed array that is
            // returned.
            Local_array = Module.ConvertCPC_entryToCPCDirectoryEntry(Local_am->Head, Local_am->Count);

            return Local_array;
        }

        public unsafe string GetModificationNumber()
        {
            // new string over the returned pointer copies the characters up to the first zero byte
            // into a managed string.
            return new string(Module.GetModificationNumber(myDirectory));
        }

        public unsafe string[] GetCanadianProvinces()
        {
            sbyte* Local_string;
            int Local_int;
            string[] Local_array = null;

            Local_string = Module.GetProvinces(myDirectory);
            sbyte* initial_string = Local_string;

            // The first pass counts entries by stepping three bytes at a time until an entry
            // starts with a zero byte, so the result array can be sized exactly. Two entries
            // followed by a zero byte give a count of 2, and a zero first byte gives an empty
            // array.
            Local_int = 0;
            while (*Local_string != 0)
            {
                Local_int += 1;
                Local_string += 3; // Move to next 3-byte string
            }

            Local_array = new string[Local_int];
            // The second pass restarts at the saved start pointer. new string reads each entry
            // from its first byte up to the next zero byte.
            Local_string = initial_string;

            Local_int = 0;
            while (*Local_string != 0)
            {
                Local_array[Local_int] = new string(Local_string);
                Local_int += 1;
                Local_string += 3;
            }

            return Local_array;
        }

        // Default version of AddressCorrect
        public AddrManager.rc AddressCorrect(DRQFields input_record, InputLineDescriptions ils,
            int Accent_Field, string AccentFieldValue, string AccentUse,
            bool keep_misc_street, bool keep_misc_ssr, bool keep_misc_box, bool keep_misc_route,
            bool keep_misc_gd, string DefaultSuiteKeyword, string OptimalQCCode,
            bool LowerCaseTranslations, bool OptimizeProvince, bool OptimizeCity, bool OptimizeStn,
            string OptimizeOther, string RunType, bool ruralLvr_Correction)
        {
            // Forwards every argument unchanged to the AddressCorrect overload that takes one more
            // parameter, with that parameter fixed to true.
            return AddressCorrect(input_record, ils, Accent_Field, AccentFieldValue, AccentUse,
                keep_misc_street, keep_misc_ssr, keep_misc_box, keep_misc_route,
                keep_misc_gd, DefaultSuiteKeyword, OptimalQCCode, LowerCaseTranslations,
                OptimizeProvince, OptimizeCity, OptimizeStn, OptimizeOther, RunType,
                ruralLvr_Correction, true);
        }

        public unsafe double CurrentAccuracy()
        {
            // The cast to double avoids integer division. With 80 valid, 10 corrected and 10
            // uncorrectable the result is 90/100 = 0.9. When all three are zero the result is NaN.
            return (ft20->ValidAfter + ft20->Corrected) / 
                ((double)(ft20->ValidAfter + ft20->Corrected + ft20->UncorrectableAfter));
        }

        public unsafe double BeforeAccuracy()
        {
            // With 60 valid, 30 needing correction and 10 uncorrectable the result is 60/100 = 0.6.
            // All three being zero gives NaN.
            return ft20->ValidBefore / 
                ((double)(ft20->ValidBefore + ft20->NeedingCorrection + ft20->UncorrectableBefore));
        }

        public unsafe int ForeignRecs()
        {
            // Reads ft20 without a null check, like the two accuracy methods, so ft20 must be set.
            return ft20->Foreign;
        }

        public unsafe void PrintReports(string ReportDirectory, int BreakFieldNo,
            int MaxPages, int report_dividend, string InputFileDescription,
            string InputFileName, string CompanyName, string CompanyAddress1,
            string CompanyAddress2, string CompanyCity, string CompanyProvince,
            string CompanyPostalCode, string CompanyCountry, int NonAddressField1,
            int NonAddressField2, bool printCRR, bool printUCR, bool printCORSUM, bool printSOA)
        {
            // The previous strings are deleted before they are replaced, so repeated calls do not
            // keep the old buffers.
            if (ft06x->ReportDirectory != null)
            {
                Module.delete(ft06x->ReportDirectory);
            }
            ft06x->ReportDirectory = Module.GetCharfromString(ReportDirectory);

            // BreakFieldNo and MaxPages below 1 are stored as 0, so -3 becomes 0 while 5 stays 5.
            if (BreakFieldNo > 0)
            {
                ft06x->BreakField = BreakFieldNo;
            }
            else
            {
                ft06x->BreakField = 0;
            }

            if (MaxPages > 0)
            {
                ft06x->MaxPages = MaxPages;
            }
            else
            {
                ft06x->MaxPages = 0;
            }

            // report_dividend below 1 is stored as 1 and never as 0, so both 0 and -2 become 1.
            if (report_dividend > 0)
            {
                ft06x->ReportDividend = report_dividend;
            }
            else
            {
                ft06x->ReportDividend = 1;
            }

            Module.delete(ft06x->InputFileDescription);
            ft06x->InputFileDescription = Module.GetCharfromString(InputFileDescription);
            Module.delete(ft06x->InputFileName);
            ft06x->InputFileName = Module.GetCharfromString(InputFileName);
            Module.delete(ft06x->CompanyName);
            ft06x->CompanyName = Module.GetCharfromString(CompanyName);
            Module.delete(ft06x->CompanyAddress1);
            ft06x->CompanyAddress1 = Module.GetCharfromString(CompanyAddress1);
            Module.delete(ft06x->CompanyAddress2);
            ft06x->CompanyAddress2 = Module.GetCharfromString(CompanyAddress2);
            Module.delete(ft06x->CompanyCity);
            ft06x->CompanyCity = Module.GetCharfromString(CompanyCity);
            Module.delete(ft06x->CompanyProvince);
            ft06x->CompanyProvince = Module.GetCharfromString(CompanyProvince);
            Module.delete(ft06x->CompanyPostalCode);
            ft06x->CompanyPostalCode = Module.GetCharfromString(CompanyPostalCode);
            Module.delete(ft06x->CompanyCountry);
            ft06x->CompanyCountry = Module.GetCharfromString(CompanyCountry);
            ft06x->NonAddressField1 = NonAddressField1;
            ft06x->NonAddressField2 = NonAddressField2;
            // These counters and flags are set to zero on every call, so values left from an
            // earlier run do not reach Module.PrintReports.
            ft06x->ef = 0;
            ft06x->cf = 0;
            ft06x->cf1 = 0;
            ft06x->cf2 = 0;
            // The path separator is always a backslash, whatever ReportDirectory contains.
            ft06x->PathSeparator = (sbyte)'\\';
            ft06x->n = 0;
            ft06x->PrintSummary = printCORSUM;
            ft06x->PrintCorrected = printCRR;
            ft06x->PrintUncorrectable = printUCR;
            ft06x->PrintAccuracy = printSOA;
            ft06x->p7 = 0;
            ft06x->p8 = 0;
            ft06x->p9 = 0;
            ft06x->p10 = 0;

            // All ft06x settings are written before Module.PrintReports runs. The last three
            // arguments are computed from ft19 at call time.
            Module.PrintReports(ft20, ft00, Module.GetOptimization(ft19), Module.GetRunType(ft19), Module.GetRuralCorrection(ft19));
        }

        /// <summary>
        /// Prints the run summary only when ft20 is set, and returns 0 whether or not anything was
        /// printed.
        /// </summary>
        public unsafe int PrintReportSummaries()
        {
            if (ft20 != null)
            {
                Module.PrintRunSummary(ft20, ft00);
            }
            return 0;
        }
        
        public unsafe void Clear()
        {
            // The buffer at ft00->InputLines is released before ft00 itself, because it can only be
            // reached through ft00.
            if (this.ft00 != null)
            {
                if (this.ft00->InputLines != null)
                {
                    Module.crh(this.ft00->InputLines, 1);
                }
                Module.cri(this.ft00, 1);
            }

            if (this.ft01 != null)
            {
                Module.crj(this.ft01, 1);
            }

            if (this.ft02 != null)
            {
                Module.crk(this.ft02, 1);
            }

            if (this.ft03 != null)
            {
                Module.crl(this.ft03, 1);
            }

            if (this.ft04 != null)
            {
                Module.crm(this.ft04, 1);
            }

            if (this.ft19 != null)
            {
                Module.crn(this.ft19, 1);
            }

            if (this.ft06x != null)
            {
                // The accent strings are copied into LATs and UATs before ft06x is passed to
                // Module.csi and set to null, so these managed copies outlive the clear.
                this.LATs = new string(this.ft06x->LowerAccents);
                this.UATs = new string(this.ft06x->UpperAccents);
                Module.csi(this.ft06x, 1);
            }

            // With every pointer set to null, a second Clear finds them null and skips each
            // release. ft20 and myDirectory are not touched here.
            this.ft00 = null;
            this.ft01 = null;
            this.ft02 = null;
            this.ft03 = null;
            this.ft04 = null;
            this.ft19 = null;
            this.ft06x = null;

            DRQ_IFields* Local_field;

            // Each result buffer is passed to Module.crh, the same call used for ft00->InputLines,
            // and only when it is non-null.
            Local_field = this.messages_buffer;
            if (Local_field != null)
            {
                Module.crh(Local_field, 1);
            }

            Local_field = this.location_buffer;
            if (Local_field != null)
            {
                Module.crh(Local_field, 1);
            }

            Local_field = this.CPC_buffer;
            if (Local_field != null)
            {
                Module.crh(Local_field, 1);
            }

            Local_field = this.merge_purge_buffer;
            if (Local_field != null)
            {
                Module.crh(Local_field, 1);
            }

            Local_field = this.error_code;
            if (Local_field != null)
            {
                Module.crh(Local_field, 1);
            }

            Local_field = this.identification_buffer;
            if (Local_field != null)
            {
                Module.crh(Local_field, 1);
            }

            this.messages_buffer = null;
            this.location_buffer = null;
            this.CPC_buffer = null;
            this.merge_purge_buffer = null;
            this.error_code = null;
            this.identification_buffer = null;

            // StartRecord is called as the last step, after the character pool has been cleared.
            Module.ClearPool(Module.characterPool);
            StartRecord();
        }
        
        public unsafe CPCBuffer FixedAddressInfo
        {
            get
            {
                DRQ_IField* local_field;
                CPCBuffer local_cpc_buffer = new CPCBuffer();

                // The sixteen values are read in a fixed sequence, each local_field taken from the
                // previous one's c. The order of these statements decides which string lands in
                // which CPCBuffer member, so reordering them changes the mapping.
                if (CPC_buffer != null)
                {
                    local_field = CPC_buffer->a;
                    local_cpc_buffer.RecordType = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.ProvinceCode = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.MunicipalityName = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.SuiteNumber = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.StreetNumber = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.StreetSuffix = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.StreetName = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.StreetType = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.StreetDirection = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.StationName = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.StationType = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.StationQualifier = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.BoxNumber = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.RouteKeyword = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.RouteNumber = new string(local_field->a);
                    
                    local_field = local_field->c;
                    local_cpc_buffer.PostalCode = new string(local_field->a);
                    
                    return local_cpc_buffer;
                }

                // Without a CPC_buffer every member is set to an empty string instead of being
                // left null.
                local_cpc_buffer.RecordType = "";
                local_cpc_buffer.ProvinceCode = "";
                local_cpc_buffer.MunicipalityName = "";
                local_cpc_buffer.SuiteNumber = "";
                local_cpc_buffer.StreetNumber = "";
                local_cpc_buffer.StreetSuffix = "";
                local_cpc_buffer.StreetName = "";
                local_cpc_buffer.StreetType = "";
                local_cpc_buffer.StreetDirection = "";
                local_cpc_buffer.StationName = "";
                local_cpc_buffer.StationType = "";
                local_cpc_buffer.StationQualifier = "";
                local_cpc_buffer.BoxNumber = "";
                local_cpc_buffer.RouteKeyword = "";
                local_cpc_buffer.RouteNumber = "";
                local_cpc_buffer.PostalCode = "";
                
                return local_cpc_buffer;
            }
        }

        public unsafe DrqDirectoryInfo DirectoryInfo
        {
            get
            {
                // myDirectory is used without a null check, so this needs a loaded directory. Each
                // of the three dates is formatted by Module.FormatDate and then copied into a new
                // managed string.
                DrqDirectoryInfo result = new DrqDirectoryInfo
                {
                    Expiry = new string(Module.FormatDate(myDirectory->A->Expiry)),
                    Release = new string(Module.FormatDate(myDirectory->A->Release)),
                    SoftwareExpiry = new string(Module.FormatDate(myDirectory->A->SoftwareExpiry))
                };
                
                return result;
            }
        }

        /// <summary>
        /// Holds the sixteen values that FixedAddressInfo fills. Its declaration order differs from
        /// the order in which they are read (ProvinceCode is read before MunicipalityName), so the
        /// getter, not this class, fixes the mapping.
        /// </summary>
        public class CPCBuffer
        {
            public string RecordType;          
            public string MunicipalityName;   
            public string ProvinceCode;        
            public string StreetNumber;        
            public string SuiteNumber;         
            public string StreetSuffix;        
            public string StreetName;          
            public string StreetType;         
            public string StreetDirection;     
            public string StationName;        
            public string StationType;         
            public string StationQualifier;    
            public string RouteKeyword;        
            public string BoxNumber;          
            public string RouteNumber;         
            public string PostalCode;          
        }

        public class DrqDirectoryInfo
        {
            public string Expiry;
            public string Release;
            public string SoftwareExpiry;
        }

        public unsafe string ErrorCode()
        {
            string result;

            // Field 0 of error_code is returned. When there is no error_code buffer, for example
            // after Clear, the result is the fixed string "99".
            if (error_code != null)
            {
                result = new string(Module.GetField((cz*)error_code, 0)->a);
            }
            else
            {
                result = "99";
            }

            return result;
        }

        public unsafe string MergePurgeCode
        {
            get
            {
                string result;
                
                // Returns an empty string, not null, when merge_purge_buffer is null.
                if (merge_purge_buffer != null)
                {
                    result = new string(Module.GetField((cz*)merge_purge_buffer, 0)->a);
                }
                else
                {
                    result = "";
                }
                
                return result;
            }
        }

        public unsafe string get_message(int Indx)
        {
            string result;
            
            // The message index counts from 0 and is passed to GetField unchanged, so it must stay
            // below messages_buffer->b.
            if (messages_buffer != null && Indx < messages_buffer->b)
            {
                result = new string(Module.GetField((cz*)messages_buffer, Indx)->a);
            }
            else
            {
                result = "";
            }
            
            return result;
        }

        public unsafe string get_WordTypeUsage(int Indx)
        {
            string result;
            
            // An index above identification_buffer->b or a null buffer gives an empty string.
            if (identification_buffer != null && Indx <= identification_buffer->b)
            {
                // Here Indx is 1-based and is shifted down by one for GetField. This differs from
                // get_message, which passes its index unchanged.
                result = new string(Module.GetField((cz*)identification_buffer, Indx - 1)->a);
            }
            else
            {
                result = "";
            }
            
            return result;
        }
    }
