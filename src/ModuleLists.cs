/*
 * Manipulates native doubly linked lists through raw pointers and byte offsets. Each list header
 * holds the head pointer at +0, an int count at +8 and the tail pointer at +16. ListDetach,
 * ListInsert, ListAppend and ListNode do all of the pointer work, and the typed one-line wrappers
 * supply each node type's next and previous offsets. The rest are table destructors that free
 * owned buffers or hand off to list destructors, a few word helpers, and empty COM members that
 * share only the static AtlModule.
 */
using System.Runtime.InteropServices;

// The native core's list helpers, destructors and the plain bodies of its COM members.
internal partial class Module
{
    /// <summary>
    /// Detaches node from a list (head at +0, count at +8, tail at +16) whose nodes are linked
    /// through the pointers at next and previous. Returns the node.
    /// </summary>
    public unsafe static void* ListDetach(void* l, void* node, int next, int previous)
    {
        // Both neighbours are read first because the node's own links are cleared at the end.
        void* after = *(void**)((nint)node + next);
        void* before = *(void**)((nint)node + previous);

        // A null previous pointer means the node is the head, so the header's head moves to the
        // following node.
        if (before != null) {
            *(void**)((nint)before + next) = after;
        } else {
            *(void**)l = after;
        }

        // A null next pointer means the node is the tail, so the tail moves back to the preceding
        // node. Detaching B from A,B,C links A to C both ways and drops the count from 3 to 2.
        if (after != null) {
            *(void**)((nint)after + previous) = before;
        } else {
            *(void**)((nint)l + 16) = before;
        }

        *(void**)((nint)node + next) = null;
        *(void**)((nint)node + previous) = null;
        *(int*)((nint)l + 8) = *(int*)((nint)l + 8) - 1;

        // The node must belong to l: nothing checks membership. It comes back unlinked, so it can
        // be reinserted into this or another list of the same layout.
        return node;
    }

    /// <summary>
    /// Inserts node at position (counting from 1); a position past the end appends it.
    /// </summary>
    public unsafe static void ListInsert(void* l, void* node, int position, int next, int previous)
    {
        // The walk stops at the node now holding the position, and the new node goes in front of
        // it. For A,B,C with position 3, the loop steps to B and then C, so the node lands between
        // B and C and becomes the third node.
        void* after = *(void**)l;
        // A position of 1 or less runs no steps and makes the node the new head. A position past
        // the end leaves after null.
        for (int i = 1; i < position && after != null; i += 1) {
            after = *(void**)((nint)after + next);
        }

        // With no following node, the node is linked after the current tail, which covers both
        // appending and inserting into an empty list.
        void* before = after != null ? *(void**)((nint)after + previous) : *(void**)((nint)l + 16);
        *(void**)((nint)node + next) = after;
        *(void**)((nint)node + previous) = before;

        // A null before means the node is now first, so the header's head must point at it.
        if (before != null) {
            *(void**)((nint)before + next) = node;
        } else {
            *(void**)l = node;
        }

        // A null after means the node is now last, so the tail must point at it.
        if (after != null) {
            *(void**)((nint)after + previous) = node;
        } else {
            *(void**)((nint)l + 16) = node;
        }

        *(int*)((nint)l + 8) = *(int*)((nint)l + 8) + 1;
    }

    /// <summary>
    /// Passing int.MaxValue walks the whole list until after is null, so each append costs one pass
    /// over the list.
    /// </summary>
    public unsafe static void ListAppend(void* l, void* node, int next, int previous)
    {
        ListInsert(l, node, int.MaxValue, next, previous);
    }

    /// <summary>
    /// Returns node n of the list, counting from 0, or null past the end.
    /// </summary>
    public unsafe static void* ListNode(void* l, int n, int next)
    {
        // A negative or zero n returns the head, and an empty list returns null.
        void* node = *(void**)l;
        for (int i = 0; i < n && node != null; i += 1) {
            node = *(void**)((nint)node + next);
        }

        return node;
    }

    /// <summary>
    /// These wrappers differ only in the offsets of the next and previous pointers inside each node
    /// type. The offsets must match the node's layout, or ListDetach overwrites unrelated fields.
    /// </summary>
    public unsafe static Directory.CPC_entry* cqx(am* l, Directory.CPC_entry* node) { return (Directory.CPC_entry*)ListDetach(l, node, 236, 244); }
    public unsafe static Directory.Alternate_Streets* cqy(ar* l, Directory.Alternate_Streets* node) { return (Directory.Alternate_Streets*)ListDetach(l, node, 16, 24); }
    public unsafe static Directory.char_Object* css(ba* l, Directory.char_Object* node) { return (Directory.char_Object*)ListDetach(l, node, 8, 16); }
    public unsafe static DRQ_IField* ctz(cz* l, DRQ_IField* node) { return (DRQ_IField*)ListDetach(l, node, 8, 16); }
    public unsafe static DRQ_IFile.header* cua(ks* l, DRQ_IFile.header* node) { return (DRQ_IFile.header*)ListDetach(l, node, 8, 16); }
    public unsafe static FT01s* cuk(kt* l, FT01s* node) { return (FT01s*)ListDetach(l, node, 52, 60); }
    public unsafe static FT02s* csq(iw* l, FT02s* node) { return (FT02s*)ListDetach(l, node, 32, 40); }
    public unsafe static FT03s* cvh(ku* l, FT03s* node) { return (FT03s*)ListDetach(l, node, 24, 32); }
    public unsafe static Directory.synonym_additions* cvi(av* l, Directory.synonym_additions* node) { return (Directory.synonym_additions*)ListDetach(l, node, 16, 24); }
    public unsafe static FT04s* cvt(kw* l, FT04s* node) { return (FT04s*)ListDetach(l, node, 16, 24); }
    public unsafe static FT06.record_table* cxi(la* l, FT06.record_table* node) { return (FT06.record_table*)ListDetach(l, node, 8, 16); }
    /// <summary>
    /// Here the next pointer sits at +4 and the previous one at +20, so the two links are not
    /// adjacent.
    /// </summary>
    public unsafe static FT06.word_table* cxj(lb* l, FT06.word_table* node) { return (FT06.word_table*)ListDetach(l, node, 4, 20); }
    public unsafe static outputstruct* cxk(kx* l, outputstruct* node) { return (outputstruct*)ListDetach(l, node, 8, 16); }
    public unsafe static ValueS* cxl(ls* l, ValueS* node) { return (ValueS*)ListDetach(l, node, 16, 24); }
    public unsafe static FT09s* cyi(lu* l, FT09s* node) { return (FT09s*)ListDetach(l, node, 32, 40); }
    public unsafe static FT08s* cyk(lt* l, FT08s* node) { return (FT08s*)ListDetach(l, node, 32, 40); }
    public unsafe static ft14word* czg(cr* l, ft14word* node) { return (ft14word*)ListDetach(l, node, 8, 16); }
    public unsafe static FT14s* czh(lw* l, FT14s* node) { return (FT14s*)ListDetach(l, node, 40, 48); }
    public unsafe static Directory.valid_alternates* czi(at* l, Directory.valid_alternates* node) { return (Directory.valid_alternates*)ListDetach(l, node, 16, 24); }
    public unsafe static Messages* dby(ct* l, Messages* node) { return (Messages*)ListDetach(l, node, 8, 16); }
    public unsafe static validation_entry* dbz(mg* l, validation_entry* node) { return (validation_entry*)ListDetach(l, node, 368, 376); }
    public unsafe static user_word_block* dca(me* l, user_word_block* node) { return (user_word_block*)ListDetach(l, node, 8, 16); }
    public unsafe static columns* ddj(mm* l, columns* node) { return (columns*)ListDetach(l, node, 520, 528); }
    public unsafe static output_lines* ddf(mp* l, output_lines* node) { return (output_lines*)ListDetach(l, node, 8, 16); }
    public unsafe static Overflow* ddu(ne* l, Overflow* node) { return (Overflow*)ListDetach(l, node, 8, 16); }

    /// <summary>
    /// Returns word n of ft02, counting from 0.
    /// </summary>
    public unsafe static FT02s* GetWord(iw* l, int n)
    {
        // Offset 32 is the same next offset csq uses for FT02s nodes.
        return (FT02s*)ListNode(l, n, 32);
    }

    public unsafe static void cyf(lu* l, FT09s* cur, int position)
    {
        // This uses the same offsets as cyi, so nodes inserted here can later be detached by cyi.
        // Position 1 puts cur at the head.
        ListInsert(l, cur, position, 32, 40);
    }

    public unsafe static void cvq(kw* l, FT04s* cur)
    {
        // This uses the same offsets as cvt, and cur ends up as the tail.
        ListAppend(l, cur, 16, 24);
    }

    /// <summary>
    /// Returns field n of the list, counting from 0.
    /// </summary>
    public unsafe static DRQ_IField* GetField(cz* l, int n)
    {
        // Offset 8 matches the next offset ctz uses for DRQ_IField nodes.
        return (DRQ_IField*)ListNode(l, n, 8);
    }

    // Destructors of the tables a directory can hold: each releases the buffer it read.
    public unsafe static void cjp(ACC1* l) { Module.delete(*(void**)l); }
    /// <summary>
    /// Only the buffer pointer at +0 is released; the table struct itself is not freed here.
    /// </summary>
    public unsafe static void cjr(COMM1* l) { Module.delete(*(void**)l); }
    public unsafe static void cjt(COMM2* l) { Module.delete(*(void**)l); }
    public unsafe static void cjv(COMM3* l) { Module.delete(*(void**)l); }
    public unsafe static void cjx(COMM4* l) { Module.delete(*(void**)l); }
    public unsafe static void cjz(COMM5* l) { Module.delete(*(void**)l); }
    public unsafe static void ckb(DICA* l) { Module.delete(*(void**)l); }
    public unsafe static void ckd(DICB* l) { Module.delete(*(void**)l); }
    public unsafe static void ckf(LVR1* l) { Module.delete(*(void**)l); }
    public unsafe static void ckh(LVR2* l) { Module.delete(*(void**)l); }
    public unsafe static void ckj(LVR3* l) { Module.delete(*(void**)l); }
    public unsafe static void ckl(LVR4* l) { Module.delete(*(void**)l); }
    public unsafe static void ckn(PCR2* l) { Module.delete(*(void**)l); }
    public unsafe static void ckp(RNG1* l) { Module.delete(*(void**)l); }
    public unsafe static void ckr(RNG2* l) { Module.delete(*(void**)l); }
    public unsafe static void ckv(SPL1* l) { Module.delete(*(void**)l); }
    public unsafe static void ckx(SPL2* l) { Module.delete(*(void**)l); }
    public unsafe static void ckz(STN1* l) { Module.delete(*(void**)l); }
    public unsafe static void clb(STN2* l) { Module.delete(*(void**)l); }
    public unsafe static void cld(STN3* l) { Module.delete(*(void**)l); }
    public unsafe static void clf(STR1* l) { Module.delete(*(void**)l); }
    public unsafe static void clh(STR2* l) { Module.delete(*(void**)l); }
    public unsafe static void clj(STR3* l) { Module.delete(*(void**)l); }
    public unsafe static void cll(STR4* l) { Module.delete(*(void**)l); }
    public unsafe static void cln(STR5* l) { Module.delete(*(void**)l); }
    public unsafe static void clp(SYN1* l) { Module.delete(*(void**)l); }
    public unsafe static void clr(SYN2* l) { Module.delete(*(void**)l); }

    /// <summary>
    /// Destructor: releases the three dates.
    /// </summary>
    public unsafe static void cng(Directory.security_info* l)
    {
        // Collecting the three pointers lets one loop handle them, and a date that was never set
        // stays null and is skipped.
        Directory.drq_date*[] dates = { l->Expiry, l->Release, l->SoftwareExpiry };
        foreach (Directory.drq_date* date in dates) {
            if (date != null) {
                // clw runs on the date before delete frees its memory.
                Module.clw(date);
                Module.delete(date);
            }
        }
    }

    // Destructors of the tables that are lists.
    public unsafe static void ctj(DRQ_IFields* l) { Module.ctr((cz*)l); }
    /// <summary>
    /// Each table is cast to its list type, so the table's first fields are read as the list header
    /// with head, count and tail.
    /// </summary>
    public unsafe static void cuf(FT01* l) { Module.cuh((kt*)l); }
    public unsafe static void cun(FT02* l) { Module.cup((iw*)l); }
    public unsafe static void cuy(FT03* l) { Module.cva((ku*)l); }
    public unsafe static void cvl(FT04* l) { Module.cvp((kw*)l); }
    public unsafe static void dab(FT19* l) { Module.dbo((mg*)l); }
    public unsafe static void cxy(FT09* l) { Module.cya((lu*)l); }
    public unsafe static void cys(FT14* l) { Module.cyy((lw*)l); }
    public unsafe static void csx(DRQ_IFile* l) { Module.ctt((ks*)l); }
    public unsafe static void cwl(Value* l) { Module.cwz((ls*)l); }

    /// <summary>
    /// Writes each named value of the list, indented by position.
    /// </summary>
    public unsafe static void cwj(Value* l, int position, std.ofstream* ofile)
    {
        // Offset 16 is the ValueS next pointer, the same one cxl uses.
        for (ValueS* value = *(ValueS**)l; value != null; value = *(ValueS**)((nint)value + 16)) {
            for (int i = 0; i < position; i += 1) {
                // The value 32 is the space character, so position 2 writes two spaces, and a
                // position of 0 or less writes none.
                Module.put((std.ostream*)ofile, 32);
            }

            // The same position is passed on, so cwk can indent whatever it writes for this value.
            Module.cwk(value, position, ofile);
        }
    }

    /// <summary>
    /// Moves the first entry of the given synonym class (byte at +4) to the head of the list.
    /// </summary>
    public unsafe static void cyu(FT14* l, sbyte synclass)
    {
        // Offset 40 is the FT14s next pointer, matching czh.
        for (FT14s* entry = *(FT14s**)l; entry != null; entry = *(FT14s**)((nint)entry + 40)) {
            if (*(sbyte*)((nint)entry + 4) == synclass) {
                // Detaching and reinserting at position 1 leaves the count unchanged. An entry
                // that is already the head stays where it is.
                ListDetach(l, entry, 40, 48);
                ListInsert(l, entry, 1, 40, 48);
                // The method returns at the first match, because the moved entry now links to the
                // old head and walking on would revisit entries. If nothing matches, the list is
                // unchanged.
                return;
            }
        }
    }

    /// <summary>
    /// The weight of one word against one entry of a word set: the entry's weight (+0) when its
    /// word (+12) is the same, else 0.
    /// </summary>
    public unsafe static int Weight(FT06.word_table* words, sbyte* w)
    {
        // A missing entry, word or entry word scores 0 instead of reaching strcmp.
        if (words == null || w == null || *(sbyte**)((nint)words + 12) == null) {
            return 0;
        }

        // An entry with weight 5 and word "MAIN" scores 5 against "MAIN" and 0 against "MAINE",
        // because the match must be exact.
        return Module.strcmp(*(sbyte**)((nint)words + 12), w) == 0 ? *(int*)words : 0;
    }

    /// <summary>
    /// True when the word is a number.
    /// </summary>
    public unsafe static bool IsNumeric(sbyte* word)
    {
        // A null or empty string is not a number.
        if (word == null || *word == 0) {
            return false;
        }

        for (sbyte* ptr = word; *ptr != 0; ptr += 1) {
            // Bytes 48 to 57 are ASCII '0' to '9', so signs, decimal points, spaces and bytes
            // above 127 (negative as sbyte) all fail the test. "12a" is false, and "007" is true.
            if (*ptr < 48 || *ptr > 57) {
                return false;
            }
        }

        return true;
    }

    // COM registration members: no COM on these machines, so each does nothing and succeeds.
    public static bool CriticalSectionFailed;
    /// <summary>
    /// der is the only code in this document that assigns AtlModule.
    /// </summary>
    public unsafe static ATL.CAtlModule* AtlModule;

    public unsafe static void der(ATL.CAtlModule* l) { AtlModule = null; }
    /// <summary>
    /// ThrowExceptionForHR throws for a failing HRESULT and returns for a success code, so passing
    /// 0 does nothing.
    /// </summary>
    public static void csd(int hr) { Marshal.ThrowExceptionForHR(hr); }
    public unsafe static void dfv(ATL.gs* l) { }
    public unsafe static void dga(ATL.gt* l) { }
    public unsafe static void dge(ATL.nm* l) { }
    /// <summary>
    /// The out pointer is cleared before the code is returned, so a caller never reads an
    /// uninitialised object pointer.
    /// </summary>
    public unsafe static int dgo(ATL.nm* l, _GUID* rclsid, _GUID* riid, void** ppv) { *ppv = null; return -2147221231; }
    /// <summary>
    /// The registration and unregistration pairs ignore their arguments and return 0.
    /// </summary>
    public unsafe static int dgq(ATL.nn* l, int bRegTypeLib, ATL.du.__ATL_OBJMAP_ENTRY70* entry) { return 0; }
    public unsafe static int dgr(ATL.nn* l, int bUnRegTypeLib, ATL.du.__ATL_OBJMAP_ENTRY70* entry) { return 0; }
    public unsafe static int dfj(ATL._ATL_COM_MODULE70* l, int bRegTypeLib, _GUID* pCLSID) { return 0; }
    public unsafe static int dfk(ATL._ATL_COM_MODULE70* l, int bRegTypeLib, _GUID* pCLSID) { return 0; }
}
