/*
 * Provides the native plumbing for an address-directory and validation engine. It binds libc,
 * kernel32, registry, OLE and COM entry points through DllImport, and wraps a FILE handle as a
 * small ofstream. It also holds many constructors and destructors that reach fields of raw-memory
 * structs by byte offset. Blocks come from NativeMemory.AllocZeroed through dha or @new and go
 * back through delete or dhf. The paired deleting functions run a type's cleanup and free the
 * block when bit 0 of their flag is set. Directory teardown in cmb closes its files, releases its
 * tables, then the translator, then its string buffers, while binsearch and close_binsearch search
 * sorted tables of fixed-width entries.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module
{
    /// <summary>
    /// Binds the C runtime file functions used by the ofstream helpers and by Directory teardown;
    /// fclose, fwrite, fread, ftell and fseek all work on the _iobuf handle that fopen returns.
    /// </summary>
    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fclose(_iobuf* p0);

    [SuppressUnmanagedCodeSecurity]
    public unsafe static void delete(void* p0)
    {
        NativeMemory.Free(p0);
    }

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

    /// <summary>
    /// Returns a zero-filled block of p0 bytes. Callers such as coe and clv rely on the zero fill:
    /// a short fread leaves the rest zero, and an untouched 11-byte buffer reads as an empty
    /// string.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static void* dha(uint p0)
    {
        return NativeMemory.AllocZeroed(p0);
    }

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern _iobuf* fopen(sbyte* p0, sbyte* p1);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ftell(_iobuf* p0);

    /// <summary>
    /// Same zero-filled allocation as dha; blocks from either go back through delete or dhf, both
    /// of which call NativeMemory.Free.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static void* @new(uint p0)
    {
        return NativeMemory.AllocZeroed(p0);
    }

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fseek(_iobuf* p0, int p1, int p2);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int atoi(sbyte* p0);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* memcpy(void* p0, void* p1, uint p2);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* strcat(sbyte* p0, sbyte* p1);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* strcpy(sbyte* p0, sbyte* p1);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint strlen(sbyte* p0);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* strncat(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* memset(void* p0, int p1, uint p2);

    /// <summary>
    /// Closes through close, which clears the handle, so running it after an explicit close makes
    /// no further fclose call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static void dhb(std.ofstream* p0)
    {
        // ~ofstream: closes the file if it is still open.
        Module.close(p0);
    }

    /// <summary>
    /// Writes p2 one-byte items from p1 to the stream's FILE and returns the stream, so calls can
    /// chain as cwk and WriteLine do with endl.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static std.ostream* write(std.ostream* p0, sbyte* p1, int p2)
    {
        // ostream::write
        Module.fwrite(p1, 1u, (uint)p2, p0->File);

        return p0;
    }

    [SuppressUnmanagedCodeSecurity]
    public unsafe static std.ofstream* open(std.ofstream* p0, sbyte* p1, int p2, int p3, int p4)
    {
        // ofstream: opens the named file for writing; the stream holds the C FILE.
        sbyte* mode = stackalloc sbyte[2] { 119, 0 };
        // When fopen fails the File field becomes null, which is_open then reports as false and
        // close skips.
        p0->File = Module.fopen(p1, mode);

        return p0;
    }

    /// <summary>
    /// Closes the handle only when one is set and nulls it afterwards, so repeated calls close it
    /// once.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static void close(std.ofstream* p0)
    {
        if (p0->File != null) {
            Module.fclose(p0->File);
            p0->File = null;
        }
    }

    [SuppressUnmanagedCodeSecurity]
    public unsafe static void dhf(void* p0)
    {
        NativeMemory.Free(p0);
    }

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int memcmp(void* p0, void* p1, uint p2);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int stat(sbyte* p0, stat* p1);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int strcmp(sbyte* p0, sbyte* p1);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int strncmp(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("vcruntime140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("vcruntime140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Walks to the terminating NUL, passing each byte through libc toupper, and returns the same
    /// pointer; no new buffer is made.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static sbyte* strupr(sbyte* p0)
    {
        // MS CRT strupr: upper-cases the string in place.
        for (sbyte* ptr = p0; *ptr != 0; ptr += 1) {
            *ptr = (sbyte)toupper(*ptr);
        }

        return p0;
    }

    [DllImport("vcruntime140")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("vcruntime140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxDetectRethrow(void* p0);

    [DllImport("vcruntime140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint strftime(sbyte* p0, uint p1, sbyte* p2, tm* p3);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern tm* localtime(int* p0);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int time(int* p0);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* strchr(sbyte* p0, int p1);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* dhg(std.ios_base* p0);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public static extern void exit(int p0);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ostream* dhh(std.ostream* p0, sbyte* p1);

    [DllImport("vcruntime140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int GetVersionExA(_OSVERSIONINFOA* p0);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int InterlockedExchange(int* p0, int p1);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetACP();

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int GetLocaleInfoA(uint p0, uint p1, sbyte* p2, int p3);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetThreadLocale();

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, ushort* p4, int p5);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int lstrlenW(ushort* p0);

    [DllImport("ucrtbase")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _resetstkoflw();

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int WideCharToMultiByte(uint p0, uint p1, ushort* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int lstrlenA(sbyte* p0);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("oleaut32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void SysFreeString(ushort* p0);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint wcstombs(sbyte* p0, ushort* p1, uint p2);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* malloc(uint p0);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void free(void* p0);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void RaiseException(uint p0, uint p1, uint p2, uint* p3);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetLastError();

    [SuppressUnmanagedCodeSecurity]
    public unsafe static bool is_open(std.ofstream* p0)
    {
        return p0->File != null;
    }

    [DllImport("msvcp140")]
    [return: MarshalAs(UnmanagedType.U1)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern bool dhk(std.cc* p0);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.cc* dhl(std.cc* p0, sbyte* p1, int p2, int p3, int p4);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void dhm(std.cc* p0);

    /// <summary>
    /// Convert.ToString accepts only bases 2, 8, 10 and 16 and throws ArgumentException for any
    /// other base. Outside base 10, negative values print as two's complement, so -1 in base 16
    /// gives FFFFFFFF. p1 must have room for the digits plus the NUL written after them.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static sbyte* itoa(int p0, sbyte* p1, int p2)
    {
        // MS CRT itoa: the value in the given base, written into p1.
        byte[] text = System.Text.Encoding.ASCII.GetBytes(System.Convert.ToString(p0, p2).ToUpperInvariant());
        // Copies the ASCII digits without a terminator and the next line adds it, so 255 in base
        // 16 writes the three bytes F, F, NUL.
        Marshal.Copy(text, 0, (nint)p1, text.Length);
        *(p1 + text.Length) = 0;

        return p1;
    }

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.bi* dhn(std.ostream* p0, std.bi* p1);

    /// <summary>
    /// Passes the address of the parameter itself as the one-byte buffer, so no separate storage is
    /// needed.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static std.ostream* put(std.ostream* p0, sbyte p1)
    {
        // ostream::put
        Module.fwrite(&p1, 1u, 1u, p0->File);

        return p0;
    }

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* strstr(sbyte* p0, sbyte* p1);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int dhp(std.ios_base* p0);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ad* dhq(std.ad* p0, sbyte* p1, int p2, sbyte p3);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* strrchr(sbyte* p0, int p1);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int toupper(int p0);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void dhr(std.cc* p0);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.ad* dhs(std.ad* p0, sbyte* p1, int p2);

    [DllImport("msvcp140")]
    [return: MarshalAs(UnmanagedType.U1)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern bool dht(std.ios_base* p0);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void dhu(std.cc* p0, sbyte* p1, int p2, int p3);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern std.cc* dhl(std.cc* p0, int p1);

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int clock();

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int atol(sbyte* p0);

    /// <summary>
    /// Writes byte 10 through put and returns the same stream; it makes no flush call of its own.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public unsafe static std.ostream* endl(std.ostream* p0)
    {
        // endl: a new line.
        return Module.put(p0, 10);
    }

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public static extern void abort();

    [DllImport("libc")]
    [SuppressUnmanagedCodeSecurity]
    public static extern int tolower(int p0);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public static extern void dhw();

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int InterlockedIncrement(int* p0);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int InterlockedDecrement(int* p0);

    [DllImport("ole32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);

    [DllImport("oleaut32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int RegisterTypeLib(ITypeLib* p0, ushort* p1, ushort* p2);

    [DllImport("ucrtbase")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern ushort* wcsncpy(ushort* p0, ushort* p1, uint p2);

    [DllImport("oleaut32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern ushort* SysAllocString(ushort* p0);

    [DllImport("oleaut32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int LoadTypeLib(ushort* p0, ITypeLib** p1);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* lstrcpyA(sbyte* p0, sbyte* p1);

    [DllImport("shlwapi")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* PathFindExtensionA(sbyte* p0);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);

    [DllImport("advapi32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int RegQueryInfoKeyA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* lstrcatA(sbyte* p0, sbyte* p1);

    [DllImport("ole32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int StringFromGUID2(_GUID* p0, ushort* p1, int p2);

    [DllImport("advapi32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int RegDeleteKeyA(HKEY__* p0, sbyte* p1);

    [DllImport("advapi32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int RegCloseKey(HKEY__* p0);

    [DllImport("advapi32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);

    [DllImport("oleaut32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int UnRegisterTypeLib(_GUID* p0, ushort p1, ushort p2, uint p3, int p4);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("kernel32")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("msvcp140")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern int dhx(void* p0, uint p1, void* p2);

    /// <summary>
    /// Reinterprets the raw record buffer hdr as the record layout without copying. The result
    /// points into hdr and stays valid only while that buffer lives. The same cast pattern repeats
    /// below for each table type.
    /// </summary>
    public unsafe static ACC1.__ACC1* cjq(ACC1* l, void* hdr)
    {
        return (ACC1.__ACC1*)hdr;
    }

    public unsafe static COMM1.__COMM1* cjs(COMM1* l, void* hdr)
    {
        return (COMM1.__COMM1*)hdr;
    }

    public unsafe static COMM2.__COMM2* cju(COMM2* l, void* hdr)
    {
        return (COMM2.__COMM2*)hdr;
    }

    public unsafe static COMM3.__COMM3* cjw(COMM3* l, void* hdr)
    {
        return (COMM3.__COMM3*)hdr;
    }

    public unsafe static COMM4.__COMM4* cjy(COMM4* l, void* hdr)
    {
        return (COMM4.__COMM4*)hdr;
    }

    public unsafe static COMM5.__COMM5* cka(COMM5* l, void* hdr)
    {
        return (COMM5.__COMM5*)hdr;
    }

    public unsafe static DICA.__DICA* ckc(DICA* l, void* hdr)
    {
        return (DICA.__DICA*)hdr;
    }

    public unsafe static DICB.__DICB* cke(DICB* l, void* hdr)
    {
        return (DICB.__DICB*)hdr;
    }

    public unsafe static LVR1.__LVR1* ckg(LVR1* l, void* hdr)
    {
        return (LVR1.__LVR1*)hdr;
    }

    public unsafe static LVR2.__LVR2* cki(LVR2* l, void* hdr)
    {
        return (LVR2.__LVR2*)hdr;
    }

    public unsafe static LVR3.__LVR3* ckk(LVR3* l, void* hdr)
    {
        return (LVR3.__LVR3*)hdr;
    }

    public unsafe static LVR4.__LVR4* ckm(LVR4* l, void* hdr)
    {
        return (LVR4.__LVR4*)hdr;
    }

    public unsafe static PCR2.__PCR2* cko(PCR2* l, void* hdr)
    {
        return (PCR2.__PCR2*)hdr;
    }

    public unsafe static RNG1.__RNG1* ckq(RNG1* l, void* hdr)
    {
        return (RNG1.__RNG1*)hdr;
    }

    public unsafe static RNG2.__RNG2* cks(RNG2* l, void* hdr)
    {
        return (RNG2.__RNG2*)hdr;
    }

    /// <summary>
    /// Frees the 111-byte buffer that coe stores in SECA's first field; the view at +4 points into
    /// that buffer and becomes invalid with it.
    /// </summary>
    public unsafe static void ckt(SECA* l)
    {
        Module.delete(*(void**)l);
    }

    /// <summary>
    /// coe uses this cast to build the view it stores at +4.
    /// </summary>
    public unsafe static SECA.__SECA* cku(SECA* l, void* hdr)
    {
        return (SECA.__SECA*)hdr;
    }

    public unsafe static SPL1.__SPL1* ckw(SPL1* l, void* hdr)
    {
        return (SPL1.__SPL1*)hdr;
    }

    public unsafe static SPL2.__SPL2* cky(SPL2* l, void* hdr)
    {
        return (SPL2.__SPL2*)hdr;
    }

    public unsafe static STN1.__STN1* cla(STN1* l, void* hdr)
    {
        return (STN1.__STN1*)hdr;
    }

    public unsafe static STN2.__STN2* clc(STN2* l, void* hdr)
    {
        return (STN2.__STN2*)hdr;
    }

    public unsafe static STN3.__STN3* cle(STN3* l, void* hdr)
    {
        return (STN3.__STN3*)hdr;
    }

    public unsafe static STR1.__STR1* clg(STR1* l, void* hdr)
    {
        return (STR1.__STR1*)hdr;
    }

    public unsafe static STR2.__STR2* cli(STR2* l, void* hdr)
    {
        return (STR2.__STR2*)hdr;
    }

    public unsafe static STR3.__STR3* clk(STR3* l, void* hdr)
    {
        return (STR3.__STR3*)hdr;
    }

    public unsafe static STR4.__STR4* clm(STR4* l, void* hdr)
    {
        return (STR4.__STR4*)hdr;
    }

    public unsafe static STR5.__STR5* clo(STR5* l, void* hdr)
    {
        return (STR5.__STR5*)hdr;
    }

    public unsafe static SYN1.__SYN1* clq(SYN1* l, void* hdr)
    {
        return (SYN1.__SYN1*)hdr;
    }

    public unsafe static SYN2.__SYN2* cls(SYN2* l, void* hdr)
    {
        return (SYN2.__SYN2*)hdr;
    }

    public unsafe static void clt(Directory.CPC_entry* l)
    {
    }

    /// <summary>
    /// Frees the three buffers held at +4, +8 and +12; the node itself is freed by cqs after this
    /// returns.
    /// </summary>
    public unsafe static void clu(Directory.Alternate_Streets* l)
    {
        Module.delete(*(void**)((nint)l + 4));
        Module.delete(*(void**)((nint)l + 8));
        Module.delete(*(void**)((nint)l + 12));
        return;
    }

    /// <summary>
    /// Gives the date an 11-byte zeroed buffer at +12, which reads as an empty string until filled;
    /// clw frees it.
    /// </summary>
    public unsafe static Directory.drq_date* clv(Directory.drq_date* l)
    {
        void* p = dha(11u);
        *(void**)((nint)l + 12) = p;

        return l;
    }

    public unsafe static void clw(Directory.drq_date* l)
    {
        Module.delete(*(void**)((nint)l + 12));
        return;
    }

    /// <summary>
    /// Compares the int at +8 first, then +4, then +0, so the first pair that differs decides.
    /// Example: l holds 5, 3, 10 and date holds 20, 3, 10 at +0, +4, +8; +8 and +4 tie, and 5 &lt;
    /// 20 gives -1.
    /// </summary>
    public unsafe static int clx(Directory.drq_date* l, Directory.drq_date* date)
    {
        int p;
        if (*(int*)((nint)l + 8) > *(int*)((nint)date + 8)) {
            p = 1;
        } else if (*(int*)((nint)l + 8) < *(int*)((nint)date + 8)) {
            p = -1;
        } else if (*(int*)((nint)l + 4) > *(int*)((nint)date + 4)) {
            p = 1;
        } else if (*(int*)((nint)l + 4) < *(int*)((nint)date + 4)) {
            p = -1;
        } else if (*(int*)l > *(int*)date) {
            p = 1;
        } else if (*(int*)l < *(int*)date) {
            p = -1;
        } else {
            p = 0;
        }

        return p;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public unsafe static Directory* cly(Directory* l)
    {
        *(nint*)((nint)l + 152) = 0;
        *(nint*)((nint)l + 16) = 0;
        *(nint*)((nint)l + 160) = 0;
        *(nint*)((nint)l + 24) = 0;
        *(nint*)((nint)l + 168) = 0;
        *(nint*)((nint)l + 32) = 0;
        *(nint*)((nint)l + 176) = 0;
        *(nint*)((nint)l + 40) = 0;
        *(nint*)((nint)l + 184) = 0;
        *(nint*)((nint)l + 48) = 0;
        *(nint*)((nint)l + 192) = 0;
        *(nint*)((nint)l + 56) = 0;
        *(nint*)((nint)l + 200) = 0;
        *(nint*)((nint)l + 64) = 0;
        *(nint*)((nint)l + 208) = 0;
        *(nint*)((nint)l + 72) = 0;
        *(nint*)((nint)l + 216) = 0;
        *(nint*)((nint)l + 248) = 0;
        *(nint*)((nint)l + 80) = 0;
        *(nint*)((nint)l + 224) = 0;
        *(nint*)((nint)l + 88) = 0;
        *(nint*)((nint)l + 232) = 0;
        *(nint*)((nint)l + 96) = 0;
        *(nint*)((nint)l + 240) = 0;
        *(nint*)((nint)l + 104) = 0;
        *(nint*)((nint)l + 112) = 0;
        *(nint*)((nint)l + 256) = 0;
        *(nint*)((nint)l + 120) = 0;
        *(nint*)((nint)l + 264) = 0;
        *(nint*)((nint)l + 8) = 0;

        // The zeroed slots are the table, security and translator pointers that cmb tests for
        // null. A Directory whose loading stopped early therefore still tears down without
        // touching tables it never got.
        return l;
    }

    public unsafe static void cmb(Directory* l)
    {
        // Closes the three file handles at +132, +144 and +0 when they are open. Each check avoids
        // calling fclose on a null handle.
        if (*(nint*)((nint)l + 132) != 0) {
            Module.fclose(*(_iobuf**)((nint)l + 132));
        }

        if (*(nint*)((nint)l + 144) != 0) {
            Module.fclose(*(_iobuf**)((nint)l + 144));
        }

        if (*(nint*)l != 0) {
            Module.fclose(*(_iobuf**)l);
        }

        // The security block is released first among the pointer fields; flag 1 makes cmc free the
        // block after its cleanup.
        Directory.security_info* security = *(Directory.security_info**)((nint)l + 152);
        if (security != null) {
            cmc(security, 1u);
        }

        // Each table below follows the same step: when its slot is set, its deleting function runs
        // the table's cleanup and, with flag 1, frees the block. The slots are not reset
        // afterwards, so the Directory must not be used or torn down again after cmb.
        ACC1* acc1 = *(ACC1**)((nint)l + 16);
        if (acc1 != null) {
            cmd(acc1, 1u);
        }

        COMM1* comm1 = *(COMM1**)((nint)l + 160);
        if (comm1 != null) {
            cme(comm1, 1u);
        }

        COMM2* comm2 = *(COMM2**)((nint)l + 24);
        if (comm2 != null) {
            cmf(comm2, 1u);
        }

        COMM3* comm3 = *(COMM3**)((nint)l + 168);
        if (comm3 != null) {
            cmg(comm3, 1u);
        }

        COMM4* comm4 = *(COMM4**)((nint)l + 32);
        if (comm4 != null) {
            cmh(comm4, 1u);
        }

        COMM5* comm5 = *(COMM5**)((nint)l + 176);
        if (comm5 != null) {
            cmi(comm5, 1u);
        }

        DICA* dica = *(DICA**)((nint)l + 40);
        if (dica != null) {
            cmj(dica, 1u);
        }

        DICB* dicb = *(DICB**)((nint)l + 184);
        if (dicb != null) {
            cmk(dicb, 1u);
        }

        PCR2* pcr2 = *(PCR2**)((nint)l + 48);
        if (pcr2 != null) {
            cml(pcr2, 1u);
        }

        RNG1* rng1 = *(RNG1**)((nint)l + 192);
        if (rng1 != null) {
            cmm(rng1, 1u);
        }

        RNG2* rng2 = *(RNG2**)((nint)l + 56);
        if (rng2 != null) {
            cmn(rng2, 1u);
        }

        SECA* seca = *(SECA**)((nint)l + 200);
        if (seca != null) {
            cmo(seca, 1u);
        }

        SPL1* spl1 = *(SPL1**)((nint)l + 64);
        if (spl1 != null) {
            cmp(spl1, 1u);
        }

        SPL2* spl2 = *(SPL2**)((nint)l + 208);
        if (spl2 != null) {
            cmq(spl2, 1u);
        }

        STN1* stn1 = *(STN1**)((nint)l + 72);
        if (stn1 != null) {
            cmr(stn1, 1u);
        }

        STN2* stn2 = *(STN2**)((nint)l + 216);
        if (stn2 != null) {
            cms(stn2, 1u);
        }

        STN3* stn3 = *(STN3**)((nint)l + 248);
        if (stn3 != null) {
            cmt(stn3, 1u);
        }

        STR1* str1 = *(STR1**)((nint)l + 80);
        if (str1 != null) {
            cmu(str1, 1u);
        }

        STR2* str2 = *(STR2**)((nint)l + 224);
        if (str2 != null) {
            cmv(str2, 1u);
        }

        STR3* str3 = *(STR3**)((nint)l + 88);
        if (str3 != null) {
            cmw(str3, 1u);
        }

        STR4* str4 = *(STR4**)((nint)l + 232);
        if (str4 != null) {
            cmx(str4, 1u);
        }

        STR5* str5 = *(STR5**)((nint)l + 96);
        if (str5 != null) {
            cmy(str5, 1u);
        }

        SYN1* syn1 = *(SYN1**)((nint)l + 240);
        if (syn1 != null) {
            cmz(syn1, 1u);
        }

        SYN2* syn2 = *(SYN2**)((nint)l + 104);
        if (syn2 != null) {
            cna(syn2, 1u);
        }

        LVR1* lvr1 = *(LVR1**)((nint)l + 112);
        if (lvr1 != null) {
            cnb(lvr1, 1u);
        }

        LVR2* lvr2 = *(LVR2**)((nint)l + 256);
        if (lvr2 != null) {
            cnc(lvr2, 1u);
        }

        LVR3* lvr3 = *(LVR3**)((nint)l + 120);
        if (lvr3 != null) {
            cnd(lvr3, 1u);
        }

        LVR4* lvr4 = *(LVR4**)((nint)l + 264);
        if (lvr4 != null) {
            cne(lvr4, 1u);
        }

        // The translator at +8 is released last. CheckStreetNumber depends on it for field
        // decoding, so it must outlive the tables.
        Translators* translators = *(Translators**)((nint)l + 8);
        if (translators != null) {
            cnf(translators, 1u);
        }

        // The four string buffers go last; delete ignores null, so any that were never allocated
        // need no check.
        Module.delete(l->Records);
        Module.delete(l->Provinces);
        Module.delete(l->ModificationNumber);
        Module.delete(l->StreetTypes);
    }

    /// <summary>
    /// Deleting pattern shared by the functions that follow: run the type's cleanup, free the block
    /// only when bit 0 of p is set, and return l. A flag with bit 0 clear runs the cleanup and
    /// leaves the block allocated.
    /// </summary>
    public unsafe static void* cmc(Directory.security_info* l, uint p)
    {
        cng(l);

        // Bit 0 is the only bit tested, so any other bits of p change nothing.
        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmd(ACC1* l, uint p)
    {
        cjp(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cme(COMM1* l, uint p)
    {
        cjr(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmf(COMM2* l, uint p)
    {
        cjt(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmg(COMM3* l, uint p)
    {
        cjv(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmh(COMM4* l, uint p)
    {
        cjx(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmi(COMM5* l, uint p)
    {
        cjz(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmj(DICA* l, uint p)
    {
        ckb(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmk(DICB* l, uint p)
    {
        ckd(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cml(PCR2* l, uint p)
    {
        ckn(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmm(RNG1* l, uint p)
    {
        ckp(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmn(RNG2* l, uint p)
    {
        ckr(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmo(SECA* l, uint p)
    {
        // ckt frees SECA's record buffer first; with bit 0 set the SECA block itself is then
        // freed, so neither the buffer nor the view into it survives.
        ckt(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmp(SPL1* l, uint p)
    {
        ckv(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmq(SPL2* l, uint p)
    {
        ckx(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmr(STN1* l, uint p)
    {
        ckz(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cms(STN2* l, uint p)
    {
        clb(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmt(STN3* l, uint p)
    {
        cld(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmu(STR1* l, uint p)
    {
        clf(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmv(STR2* l, uint p)
    {
        clh(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmw(STR3* l, uint p)
    {
        clj(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmx(STR4* l, uint p)
    {
        cll(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmy(STR5* l, uint p)
    {
        cln(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cmz(SYN1* l, uint p)
    {
        clp(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cna(SYN2* l, uint p)
    {
        clr(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cnb(LVR1* l, uint p)
    {
        ckf(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cnc(LVR2* l, uint p)
    {
        ckh(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cnd(LVR3* l, uint p)
    {
        ckj(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cne(LVR4* l, uint p)
    {
        ckl(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cnf(Translators* l, uint p)
    {
        // ddw frees the translator's two buffers at +0 and +8 before the translator block itself
        // is freed.
        ddw(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void cnk(ACC1* l, sbyte* ptr)
    {
        // Reads each 8-byte entry as two big-endian 32-bit values and stores them back as host
        // ints in place; 36 entries cover 288 bytes. The whole right-hand side is evaluated before
        // the store, so overwriting the source bytes loses nothing. Example: bytes 00 00 01 02
        // become the int 258.
        for (int i = 0; i < 36; i += 1) {
            *(int*)((nint)ptr + i * 2 * 4) = (byte)*(sbyte*)((nint)ptr + i * 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 1)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 2)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 3));
            *(int*)((nint)ptr + i * 2 * 4 + 4) = (byte)*(sbyte*)((nint)ptr + (i * 8 + 4)) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 5)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 6)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 7));
        }
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void cnn(COMM1* l, sbyte* ptr)
    {
        // Same conversion as cnk over 30 entries, so the buffer must hold at least 240 bytes.
        for (int i = 0; i < 30; i += 1) {
            *(int*)((nint)ptr + i * 2 * 4) = (byte)*(sbyte*)((nint)ptr + i * 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 1)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 2)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 3));
            *(int*)((nint)ptr + i * 2 * 4 + 4) = (byte)*(sbyte*)((nint)ptr + (i * 8 + 4)) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 5)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 6)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 7));
        }
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void cnt(DICA* l, sbyte* ptr)
    {
        // Converts 30 big-endian pairs, 240 bytes, in place. On a little-endian host a second pass
        // would reverse the bytes back, so each buffer is converted once after it is read.
        for (int i = 0; i < 30; i += 1) {
            *(int*)((nint)ptr + i * 2 * 4) = (byte)*(sbyte*)((nint)ptr + i * 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 1)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 2)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 3));
            *(int*)((nint)ptr + i * 2 * 4 + 4) = (byte)*(sbyte*)((nint)ptr + (i * 8 + 4)) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 5)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 6)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 7));
        }
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void cnw(DICB* l, sbyte* ptr)
    {
        // Same 30-entry in-place conversion as cnt; the buffer must hold at least 240 bytes.
        for (int i = 0; i < 30; i += 1) {
            *(int*)((nint)ptr + i * 2 * 4) = (byte)*(sbyte*)((nint)ptr + i * 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 1)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 2)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 3));
            *(int*)((nint)ptr + i * 2 * 4 + 4) = (byte)*(sbyte*)((nint)ptr + (i * 8 + 4)) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 5)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 6)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 7));
        }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public unsafe static SECA* coe(SECA* l, _iobuf* inf)
    {
        // Allocates the 111-byte record zero-filled before reading it, so a short read leaves the
        // unread tail as zeros.
        void* p = dha(111u);
        *(void**)l = p;

        // Reads exactly one 111-byte record from the current position of inf; the caller positions
        // the file beforehand.
        Module.fread(*(void**)l, 111u, 1u, inf);

        *(SECA.__SECA**)((nint)l + 4) = cku(l, *(void**)l);

        return l;
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void cok(STN1* l, sbyte* ptr)
    {
        // Same 30-entry, 240-byte in-place conversion as the other table headers.
        for (int i = 0; i < 30; i += 1) {
            *(int*)((nint)ptr + i * 2 * 4) = (byte)*(sbyte*)((nint)ptr + i * 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 1)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 2)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 3));
            *(int*)((nint)ptr + i * 2 * 4 + 4) = (byte)*(sbyte*)((nint)ptr + (i * 8 + 4)) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 5)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 6)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 7));
        }
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void coo(STR1* l, sbyte* ptr)
    {
        // Same 30-entry, 240-byte in-place conversion; running it twice on one buffer would undo
        // it on a little-endian host.
        for (int i = 0; i < 30; i += 1) {
            *(int*)((nint)ptr + i * 2 * 4) = (byte)*(sbyte*)((nint)ptr + i * 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 1)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 2)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 3));
            *(int*)((nint)ptr + i * 2 * 4 + 4) = (byte)*(sbyte*)((nint)ptr + (i * 8 + 4)) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 5)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 6)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 7));
        }
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void cow(SYN1* l, sbyte* ptr)
    {
        // Same 30-entry, 240-byte in-place conversion as the other table headers.
        for (int i = 0; i < 30; i += 1) {
            *(int*)((nint)ptr + i * 2 * 4) = (byte)*(sbyte*)((nint)ptr + i * 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 1)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 2)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 3));
            *(int*)((nint)ptr + i * 2 * 4 + 4) = (byte)*(sbyte*)((nint)ptr + (i * 8 + 4)) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 5)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 6)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 7));
        }
    }

    /// <summary>
    /// Turns the sizes stored in the table into running offsets.
    /// </summary>
    public unsafe static void adjust_table(tab_off* tab, int tab_size)
    {
        // Rewrites the first int of each 8-byte entry from a size into a start offset; the second
        // int of each entry is untouched. Example: sizes 10, 5, 7 become offsets 0, 10, 15, and
        // offset ends at 22.
        int offset = 0;
        int size = 0;
        for (int i = 0; i < tab_size; i += 1) {
            // The size must be read before the store below overwrites it with the running offset.
            size = *(int*)((nint)tab + i * 8);
            *(int*)((nint)tab + i * 8) = offset;
            offset = offset + size;
        }
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void coy(SYN2* l, sbyte* ptr)
    {
        // Same 30-entry, 240-byte in-place conversion as the other table headers.
        for (int i = 0; i < 30; i += 1) {
            *(int*)((nint)ptr + i * 2 * 4) = (byte)*(sbyte*)((nint)ptr + i * 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 1)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 2)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 3));
            *(int*)((nint)ptr + i * 2 * 4 + 4) = (byte)*(sbyte*)((nint)ptr + (i * 8 + 4)) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 5)) * 256 * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 6)) * 256 + (byte)*(sbyte*)((nint)ptr + (i * 8 + 7));
        }
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void fix_bytes(sbyte* bytetable)
    {
        *(int*)bytetable = (byte)*bytetable * 256 * 256 * 256 + (byte)*(sbyte*)((nint)bytetable + 1) * 256 * 256 + (byte)*(sbyte*)((nint)bytetable + 2) * 256 + (byte)*(sbyte*)((nint)bytetable + 3);
        *(int*)((nint)bytetable + 4) = (byte)*(sbyte*)((nint)bytetable + 4) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)bytetable + 5) * 256 * 256 + (byte)*(sbyte*)((nint)bytetable + 6) * 256 + (byte)*(sbyte*)((nint)bytetable + 7);
        *(int*)((nint)bytetable + 8) = (byte)*(sbyte*)((nint)bytetable + 8) * 256 * 256 * 256 + (byte)*(sbyte*)((nint)bytetable + 9) * 256 * 256 + (byte)*(sbyte*)((nint)bytetable + 10) * 256 + (byte)*(sbyte*)((nint)bytetable + 11);
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void swapbytes(sbyte* byte1, sbyte* byte2)
    {
        *byte1 = (sbyte)(*byte1 ^ *byte2);
        *byte2 = (sbyte)(*byte2 ^ *byte1);
        *byte1 = (sbyte)(*byte1 ^ *byte2);
    }

    /// <summary>
    /// Swap Disk Order to make it Compatible with Windows.
    /// </summary>
    public unsafe static void diskadjust(std_off* p1)
    {
        // Reverses the byte order of each of the three 4-byte fields in place by swapping the
        // outer bytes and then the inner ones, so 01 02 03 04 becomes 04 03 02 01. swapbytes
        // XOR-swaps, which needs two distinct addresses, and each pair here is distinct.
        swapbytes((sbyte*)p1, (sbyte*)((nint)p1 + 3));
        swapbytes((sbyte*)((nint)p1 + 2), (sbyte*)((nint)p1 + 1));
        swapbytes((sbyte*)((nint)p1 + 4), (sbyte*)((nint)p1 + 7));
        swapbytes((sbyte*)((nint)p1 + 6), (sbyte*)((nint)p1 + 5));
        swapbytes((sbyte*)((nint)p1 + 8), (sbyte*)((nint)p1 + 11));
        swapbytes((sbyte*)((nint)p1 + 10), (sbyte*)((nint)p1 + 9));
        return;
    }

    /// <summary>
    /// ANDs each byte of mem with the matching byte of bit_flags.
    /// </summary>
    public unsafe static void memand(sbyte* mem, sbyte* bit_flags, int size)
    {
        // ANDs in place, so mem changes; binsearch applies it only to its scratch copy, so table
        // data stays intact.
        int i = 0;
        for (; i < size; i += 1) {
            *(sbyte*)((nint)mem + i) = (sbyte)(*(sbyte*)((nint)mem + i) & *(sbyte*)((nint)bit_flags + i));
        }
    }

    /// <summary>
    /// The binsearch function allows for the searching of a key in either a binary
    /// or sequential table.
    /// </summary>
    public unsafe static sbyte* binsearch(int entries, sbyte* table, int entrylen, int keylen, int keyoffset, sbyte* key)
    {
        // A mask of 0xFF bytes makes the masked compare of the other overload a plain byte
        // compare; memset stores the low byte of 255.
        sbyte* searchkey = (sbyte*)Module.dha((uint)keylen);
        Module.memset(searchkey, 255, (uint)keylen);

        sbyte* result = Module.binsearch(entries, table, entrylen, keylen, keyoffset, key, searchkey);
        // The mask is freed after the search; the result points into table, not into the mask.
        Module.dhf(searchkey);

        return result;
    }

    /// <summary>
    /// The following routine is a derivation of the Binary Search Routine.
    /// This function includes a input variable called bit_flags, which will
    /// determine wich bits in the key to look at (it performs a boolean AND
    /// between the key and bit_flags).
    /// </summary>
    public unsafe static sbyte* binsearch(int entries, sbyte* table, int entrylen, int keylen, int keyoffset, sbyte* key, sbyte* bit_flag)
    {
        int mid;
        // Scratch copy of one key: each probe copies the entry's key here, masks it and compares
        // it with key, which is taken as already masked.
        sbyte* buffer = (sbyte*)Module.dha((uint)keylen);

        // An empty table gives null without reading table.
        if (entries == 0) {
            Module.delete(buffer);
            return null;
        }

        int lower_bound = 0;
        // The table must be sorted ascending by masked key in memcmp order, which compares bytes
        // as unsigned.
        int upper_bound = entries - 1;

        // Implements the binary search algorithm.
        mid = lower_bound + (upper_bound - lower_bound) / 2;
        // The loop narrows until mid equals lower_bound, which leaves at most two candidates.
        // Example with 5 entries and a key above all of them: mid 2, then lower 2 and mid 3, then
        // lower 3 and mid 3, so the loop stops with entries 3 and 4 left to test.
        while (mid != lower_bound) {
            Module.memcpy(buffer, table + mid * entrylen + keyoffset, (uint)keylen);
            memand(buffer, bit_flag, keylen);
            int num = Module.memcmp(buffer, key, (uint)keylen);
            if (num < 0) {
                lower_bound = mid;
            } else if (num > 0) {
                upper_bound = mid;
            } else {
                // An exact hit collapses the range onto mid, which ends the loop at once; the
                // first-occurrence walk below then moves left.
                lower_bound = mid;
                upper_bound = mid;
            }
            mid = lower_bound + (upper_bound - lower_bound) / 2;
        }

        Module.memcpy(buffer, table + mid * entrylen + keyoffset, (uint)keylen);
        memand(buffer, bit_flag, keylen);

        // An exact hit may land inside a run of equal keys, so on a match at mid the walk below
        // steps back to the first of them.
        if (Module.memcmp(buffer, key, (uint)keylen) == 0) {
            // Backs up to see if its the first occurance.
            while (mid >= 0 && (Module.memcmp(buffer, key, (uint)keylen) == 0)) {
                mid -= 1;
                if (mid >= 0) {
                    Module.memcpy(buffer, table + mid * entrylen + keyoffset, (uint)keylen);
                    memand(buffer, bit_flag, keylen);
                }
            }

            mid += 1;
            Module.delete(buffer);
            // Returns the address of the key field inside the matching entry, not the start of the
            // entry; subtract keyoffset to reach the entry.
            return table + mid * entrylen + keyoffset;
        }

        // Without a hit at mid, the two remaining bounds are tested in turn, lower first, so the
        // earlier of two matching candidates wins.
        mid = lower_bound;
        Module.memcpy(buffer, table + mid * entrylen + keyoffset, (uint)keylen);
        memand(buffer, bit_flag, keylen);
        if (Module.memcmp(buffer, key, (uint)keylen) == 0) {
            Module.delete(buffer);
            return table + mid * entrylen + keyoffset;
        }

        mid = upper_bound;
        Module.memcpy(buffer, table + mid * entrylen + keyoffset, (uint)keylen);
        memand(buffer, bit_flag, keylen);
        if (Module.memcmp(buffer, key, (uint)keylen) == 0) {
            Module.delete(buffer);
            return table + mid * entrylen + keyoffset;
        }

        // No match gives null; the scratch buffer is freed on every return path, including this
        // one.
        Module.delete(buffer);
        return null;
    }

    /// <summary>
    /// Finds the first entry whose key is greater than or equal to key, comparing raw bytes with no
    /// mask. It returns a pointer to that entry's key field, or -1 cast to a pointer when key is
    /// above the last entry.
    /// </summary>
    public unsafe static sbyte* close_binsearch(int entries, sbyte* table, int entrylen, int keylen, int keyoffset, sbyte* key)
    {
        int mid;
        int lower_bound = 0;
        int upper_bound = entries - 1;

        // Same narrowing as binsearch. Example with keys 10, 20, 30 and key 25: mid 1 holds 20,
        // lower moves to 1, mid stays 1, so the loop stops.
        mid = lower_bound + (upper_bound - lower_bound) / 2;
        while (mid != lower_bound) {
            int num = Module.memcmp(table + mid * entrylen + keyoffset, key, (uint)keylen);
            // If the current is smaller than the key, the key belongs in the 2nd half.
            if (num < 0) {
                lower_bound = mid;
            } else if (num > 0) {
                upper_bound = mid;
            } else {
                lower_bound = mid;
                upper_bound = mid;
            }

            mid = lower_bound + (upper_bound - lower_bound) / 2;
        }

        // The key is at or below mid. Back up while the entry before mid equals the key, so the
        // first equal entry is the one returned, index 0 included.
        if (Module.memcmp(table + mid * entrylen + keyoffset, key, (uint)keylen) >= 0) {
            if (mid != 0) {
                while (mid > 0 && (Module.memcmp(table + (mid - 1) * entrylen + keyoffset, key, (uint)keylen) == 0)) {
                    mid -= 1;
                }
            }

            return table + mid * entrylen + keyoffset;
        } else {
            // Continuing the example, entry 1 holds 20 < 25, so upper_bound's 30 is tested and
            // returned; a key of 35 fails both tests and gets -1.
            mid = upper_bound;
            if (Module.memcmp(table + mid * entrylen + keyoffset, key, (uint)keylen) >= 0) {
                return table + mid * entrylen + keyoffset;
            }

            mid = lower_bound;
            if (Module.memcmp(table + mid * entrylen + keyoffset, key, (uint)keylen) >= 0) {
                return table + mid * entrylen + keyoffset;
            }

            // This sentinel is not null, so callers must test for -1 to tell that no entry
            // qualified.
            return unchecked((sbyte*)(-1));
        }
    }

    /// <summary>
    /// Checks that the street number matches the odd/even flag of the record
    /// and lies within the record's address range.
    /// </summary>
    public unsafe static bool CheckStreetNumber(Directory* l, sbyte* buffer, sbyte* streetno)
    {
        sbyte* cptr;
        sbyte* cptr2;

        // Check if the house numbers are odd or even.
        sbyte* cptr3 = DecodeField(*(Translators**)((nint)l + 8), buffer + 8, 1);
        // The flag decoded from the record at offset 8 is compared by parity with the street
        // number; flags 3 and 4 skip the parity test. Example: flag 1 with street number 24
        // compares 0 with 1, so the record is rejected.
        int num1 = Module.atoi(streetno);
        if (Module.atoi(cptr3) != 3 && Module.atoi(cptr3) != 4) {
            if (num1 % 2 != Module.atoi(cptr3) % 2) {
                // The early exit frees only the flag string, the one allocation made so far.
                Module.dhf(cptr3);

                return false;
            }
        }

        // If odd or even are correct, check the range.
        cptr2 = DecodeField(*(Translators**)((nint)l + 8), buffer + 21, 6);
        // The low and high bounds are 6-byte fields at offsets 21 and 27. Each is trimmed of
        // trailing spaces before atoi, and both the decoded string and its trimmed copy are freed.
        cptr = strtrim(cptr2, 6);
        int num2 = Module.atoi(cptr);
        Module.delete(cptr2);
        Module.delete(cptr);
        cptr2 = DecodeField(*(Translators**)((nint)l + 8), buffer + 27, 6);
        cptr = strtrim(cptr2, 6);
        int num3 = Module.atoi(cptr);
        Module.delete(cptr2);
        Module.delete(cptr);
        Module.delete(cptr3);

        // Inclusive range test: bounds 10 and 50 accept 24, and also 10 and 50 themselves. atoi
        // gives 0 for text with no leading digits, so such a street number passes only a range
        // whose low bound is 0 or less.
        return num2 <= num1 && num3 >= num1;
    }

    public unsafe static void* cpg(am* l, uint p)
    {
        cqh(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static bool CheckPoBox(sbyte* rteno, sbyte* HiBox, sbyte* LowBox)
    {
        // Route numbers of 1 to 5 characters are tested; an empty string or one of 6 or more
        // characters gives false.
        if (Module.strlen(rteno) > 0u && Module.strlen(rteno) < 6u) {
            // atoi gives 0 both for "0" and for text with no leading digits, and either passes
            // without a range test; "ABC" passes this way.
            if (Module.atoi(rteno) == 0) {
                return true;
            }

            // Inclusive box range: rteno "12" with LowBox "10" and HiBox "20" passes, while "21"
            // fails.
            if (Module.atoi(HiBox) >= Module.atoi(rteno) && Module.atoi(LowBox) <= Module.atoi(rteno)) {
                return true;
            }

            return false;
        }

        return false;
    }

    public unsafe static void* cpm(ar* l, uint p)
    {
        cqj(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static Directory.CPC_entry* cpr(Directory.CPC_entry* l)
    {
        // Clears each text field of a CPC_entry. The offsets and widths match those that
        // ConvertCPC_entryToCPCDirectoryEntry reads and cxm compares, so a change to one field
        // needs the same change in all three.
        Module.memset((void*)((nint)l + 7), 0, 3u);
        Module.memset((void*)((nint)l + 213), 0, 3u);
        Module.memset((void*)((nint)l + 10), 0, 3u);
        Module.memset((void*)((nint)l + 44), 0, 31u);
        Module.memset((void*)((nint)l + 13), 0, 31u);
        Module.memset((void*)((nint)l + 228), 0, 2u);
        Module.memset((void*)((nint)l + 75), 0, 31u);
        Module.memset((void*)((nint)l + 106), 0, 7u);
        Module.memset((void*)((nint)l + 113), 0, 3u);
        Module.memset((void*)((nint)l + 127), 0, 7u);
        Module.memset((void*)((nint)l + 116), 0, 7u);
        Module.memset((void*)((nint)l + 125), 0, 2u);
        Module.memset((void*)((nint)l + 207), 0, 6u);
        Module.memset((void*)((nint)l + 201), 0, 6u);
        Module.memset((void*)((nint)l + 123), 0, 2u);
        Module.memset((void*)((nint)l + 141), 0, 7u);
        Module.memset((void*)((nint)l + 134), 0, 7u);
        Module.memset((void*)((nint)l + 148), 0, 31u);
        Module.memset((void*)((nint)l + 185), 0, 16u);
        Module.memset((void*)((nint)l + 179), 0, 6u);
        Module.memset((void*)((nint)l + 221), 0, 7u);
        Module.memset((void*)((nint)l + 216), 0, 5u);
        Module.memset((void*)((nint)l + 230), 0, 2u);
        Module.memset((void*)((nint)l + 232), 0, 2u);

        return l;
    }

    public unsafe static sbyte* strtrim(sbyte* inpfield, int len)
    {
        sbyte* ptr;
        // The scan starts at the last of the first len bytes, or at the last byte of a shorter
        // string. Example: "AB  XY" with len 4 starts at index 3 and trims to "AB".
        if ((uint)len < Module.strlen(inpfield)) {
            ptr = inpfield + len - 1;
        } else {
            ptr = inpfield + Module.strlen(inpfield) - 1;
        }

        // Moves left past trailing spaces; ptr ends on the last kept byte, so ptr - inpfield + 1
        // is the kept length.
        while (*ptr == 32 && (nuint)ptr >= (nuint)inpfield) {
            ptr -= 1;
        }

        // The result is newly allocated, and the caller frees it, as CheckStreetNumber does. "AB  "
        // with len 4 gives ptr - inpfield = 1, a 3-byte buffer, and "AB".
        sbyte* result = (sbyte*)Module.dha((uint)(ptr - inpfield + 2));
        Module.memset((void*)result, 0, (uint)(ptr - inpfield + 2));
        Module.memcpy((void*)result, (void*)inpfield, (uint)(ptr - inpfield + 1));

        return result;
    }

    /// <summary>
    /// Returns the number of characters to the next space including the space.
    /// </summary>
    public unsafe static int getwordindex(sbyte* word)
    {
        // Example: "AB CD" gives 3, the two letters and the space, while "CD" gives 2.
        sbyte* ptr = Module.strchr(word, 32);
        long indexto;

        if (ptr != null) {
            indexto = ptr - word + 1;
        } else {
            // For the last word there is no trailing space, so the result equals strlen.
            // RemoveDeletableWords relies on this to stop at the last word.
            indexto = Module.strlen(word);
        }

        return (int)indexto;
    }

    /// <summary>
    /// This function creates a string from the original input that does
    /// not include the deletable words in it.
    /// </summary>
    public unsafe static sbyte* RemoveDeletableWords(sbyte* word)
    {
        sbyte* ptr = word;
        int num1 = 0;
        // Walks the words of word, measuring each in turn and adding the length of each word that
        // isdeletable accepts to a running total.
        while (*ptr != 0) {
            int indexword = getwordindex(ptr);
            // A word with no trailing space makes the index equal to strlen, which marks the last
            // word; it is never tested, so the last word is kept.
            if (indexword == Module.strlen(ptr)) {
                break;
            }

            // Copies the word without its trailing space into a temporary NUL-terminated buffer of
            // indexword bytes for isdeletable; the buffer is freed at the end of the pass.
            sbyte* str = (sbyte*)Module.dha((uint)indexword);
            *(str + (indexword - 1)) = 0;
            Module.memcpy(str, ptr, (uint)(indexword - 1));
            if (Module.isdeletable(str)) {
                num1 += indexword;
            }

            ptr += indexword;
            Module.delete(str);
        }

        // Returns a pointer into word itself, advanced by the total; no copy is made, so the
        // result lives only as long as word. Example: for "THE MAIN ST" where only "THE" is
        // deletable, the total is 4 and the result is "MAIN ST".
        return word + num1;
    }

    /// <summary>
    /// Zeroes the list head and the two fields after it; the matching destructor loop starts from
    /// the head and stops when it reads null.
    /// </summary>
    public unsafe static am* cqg(am* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cqh(am* l)
    {
        cqq(l);
    }

    public unsafe static ar* cqi(ar* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cqj(ar* l)
    {
        cqs(l);
    }

    public unsafe static at* cqk(at* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static av* cql(av* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static ba* cqm(ba* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static be* cqn(be* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cqq(am* l)
    {
        // Drains the list one node at a time: the head goes to cqx, the node it returns is cleaned
        // by clt and freed, and the head is read again. The loop ends only when the head field
        // reads null.
        Directory.CPC_entry* ptr = *(Directory.CPC_entry**)l;
        while (ptr != null) {
            ptr = cqx(l, ptr);
            Module.clt(ptr);
            Module.delete(ptr);
            ptr = *(Directory.CPC_entry**)l;
        }

        *(nint*)((nint)l + 16) = 0;
        *(nint*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cqs(ar* l)
    {
        // Same drain loop; clu frees the three strings of each Alternate_Streets node before the
        // node is freed.
        Directory.Alternate_Streets* ptr = *(Directory.Alternate_Streets**)l;
        while (ptr != null) {
            ptr = cqy(l, ptr);
            Module.clu(ptr);
            Module.delete(ptr);
            ptr = *(Directory.Alternate_Streets**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static sbyte GetRunType(FT19* l)
    {
        // Reads the single byte kept at +28; GetRuralCorrection reads the byte right after it.
        return *(sbyte*)((nint)l + 28);
    }

    public unsafe static sbyte GetRuralCorrection(FT19* l)
    {
        return *(sbyte*)((nint)l + 29);
    }

    public unsafe static void* crd(DRQ_IFile* l, uint p)
    {
        csx(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cre(Directory* l, uint p)
    {
        // Runs cmb's full teardown; with bit 0 set the Directory block itself is then freed.
        cmb(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* crf(FT20* l, uint p)
    {
        dch(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* crh(DRQ_IFields* l, uint p)
    {
        ctj(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cri(FT00* l, uint p)
    {
        cuc(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* crj(FT01* l, uint p)
    {
        cuf(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* crk(FT02* l, uint p)
    {
        cun(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* crl(FT03* l, uint p)
    {
        cuy(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* crm(FT04* l, uint p)
    {
        cvl(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* crn(FT19* l, uint p)
    {
        dab(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* crp(GlobalCharPool* l, uint p)
    {
        ddm(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void crs(Directory.char_Object* l)
    {
        // Frees the character buffer held in the first field; the node itself is freed by the
        // caller, as csr does.
        Module.delete(*(void**)l);
    }

    /// <summary>
    /// Blocks from cru come from libc malloc and are returned through crv, which calls the matching
    /// free.
    /// </summary>
    public unsafe static void* cru(uint nBytes)
    {
        return malloc(nBytes);
    }

    public unsafe static void crv(void* p)
    {
        free(p);
    }

    /// <summary>
    /// Exchanges through the 32-bit InterlockedExchange, so the slot is read and written as an int
    /// and the previous value comes back widened to a pointer.
    /// </summary>
    public unsafe static void* InterlockedExchangePointer(void** pp, void* pNew)
    {
        return (void*)InterlockedExchange((int*)pp, (int)pNew);
    }

    public unsafe static uint cry()
    {
        return 3u;
    }

    /// <summary>
    /// Raises the exception with no arguments.
    /// </summary>
    public unsafe static void csb(uint dwExceptionCode, uint dwExceptionFlags)
    {
        // Passes zero arguments and a null argument array, so the raised exception carries only
        // its code and flags.
        RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
    }

    /// <summary>
    /// Stores hr as the exception's first field and returns the same object.
    /// </summary>
    public unsafe static ATL.CAtlException* csc(ATL.CAtlException* l, int hr)
    {
        *(int*)l = hr;

        return l;
    }

    public unsafe static ATL.CComCriticalSection* cse(ATL.CComCriticalSection* l)
    {
        // Clears 24 bytes so the structure starts zeroed before csf initializes it.
        Module.memset(l, 0, 24u);

        return l;
    }

    public unsafe static int csf(ATL.CComCriticalSection* l)
    {
        int result;
        // Reports success as 0. A managed exception raised during initialization is caught: one
        // specific exception code maps to one negative HRESULT and any other code maps to a second
        // one. deq treats any negative result as failure.
        try {
            Module.InitializeCriticalSection((_RTL_CRITICAL_SECTION*)l);

            result = 0;
        } catch when (true) {
            if (-1073741801 == Marshal.GetExceptionCode()) {
                result = -2147024882;
            } else {
                result = -2147467259;
            }
        }

        return result;
    }

    public unsafe static int csg(ATL.CComCriticalSection* l)
    {
        // Deletes the section and reports 0; it must follow a successful csf, and no thread may
        // still own the section.
        Module.DeleteCriticalSection((_RTL_CRITICAL_SECTION*)l);
        return 0;
    }

    public unsafe static void csh(ATL.CComBSTR* l)
    {
        // Frees the BSTR held in the first field; SysFreeString accepts null.
        Module.SysFreeString(*(ushort**)l);
        return;
    }

    public unsafe static void* csi(FT06* l, uint p)
    {
        cwb(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static CPCDirectoryEntry[] ConvertCPC_entryToCPCDirectoryEntry(Directory.CPC_entry* entry, int count)
    {
        CPCDirectoryEntry cPCDirectoryEntry = null;
        int num = 0;
        CPCDirectoryEntry[] array = null;
        // The array has count slots and the list walk fills them from the front. A list longer
        // than count throws IndexOutOfRangeException, and a shorter one leaves null slots at the
        // end.
        array = new CPCDirectoryEntry[count];
        while (entry != null) {
            cPCDirectoryEntry = new CPCDirectoryEntry();
            // Each string is built from a NUL-terminated byte field at a fixed offset; cpr sized
            // and zeroed these fields, so a field left empty becomes an empty string.
            cPCDirectoryEntry.RecordType = new string((sbyte*)((nint)entry + 7));
            cPCDirectoryEntry.Province = new string((sbyte*)((nint)entry + 10));
            cPCDirectoryEntry.DirectoryArea = new string((sbyte*)((nint)entry + 13));
            cPCDirectoryEntry.Municipality = new string((sbyte*)((nint)entry + 44));
            cPCDirectoryEntry.StationName = new string((sbyte*)((nint)entry + 148));
            cPCDirectoryEntry.StationType = new string((sbyte*)((nint)entry + 179));
            cPCDirectoryEntry.StationQualifier = new string((sbyte*)((nint)entry + 185));
            cPCDirectoryEntry.PostalCode = new string((sbyte*)((nint)entry + 221));
            cPCDirectoryEntry.RouteKeyword = new string((sbyte*)((nint)entry + 213));
            cPCDirectoryEntry.RouteNumber = new string((sbyte*)((nint)entry + 216));
            cPCDirectoryEntry.StreetName = new string((sbyte*)((nint)entry + 75));
            cPCDirectoryEntry.StreetType = new string((sbyte*)((nint)entry + 106));
            cPCDirectoryEntry.StreetDirection = new string((sbyte*)((nint)entry + 113));
            cPCDirectoryEntry.StreetNumberLow = new string((sbyte*)((nint)entry + 116));
            cPCDirectoryEntry.StreetNumberHigh = new string((sbyte*)((nint)entry + 127));
            cPCDirectoryEntry.SuiteNumberLow = new string((sbyte*)((nint)entry + 134));
            cPCDirectoryEntry.SuiteNumberHigh = new string((sbyte*)((nint)entry + 141));
            cPCDirectoryEntry.SuffixLow = new string((sbyte*)((nint)entry + 123));
            cPCDirectoryEntry.SuffixHigh = new string((sbyte*)((nint)entry + 125));
            cPCDirectoryEntry.BoxNumberLow = new string((sbyte*)((nint)entry + 201));
            cPCDirectoryEntry.BoxNumberHigh = new string((sbyte*)((nint)entry + 207));
            cPCDirectoryEntry.StreetOddEven = new string((sbyte*)((nint)entry + 228));
            cPCDirectoryEntry.MultiStations = new string((sbyte*)((nint)entry + 230));
            array[num] = cPCDirectoryEntry;
            num += 1;
            // The next-entry pointer sits at +236 and null ends the walk, so an empty list gives
            // an array of count nulls.
            entry = *(Directory.CPC_entry**)((nint)entry + 236);
        }

        return array;
    }

    public unsafe static void* csj(ba* l, uint p)
    {
        csn(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static ATL._ATL_SAFE_ALLOCA_IMPL.dc* csk(ATL._ATL_SAFE_ALLOCA_IMPL.dc* l)
    {
        *(int*)l = 0;

        return l;
    }

    public unsafe static void csn(ba* l)
    {
        csr(l);
    }

    public unsafe static void* cso(ATL._ATL_SAFE_ALLOCA_IMPL.dc.CAtlSafeAllocBufferNode* l)
    {
        // Returns the address 8 bytes past the node, where the caller's data begins after the node
        // header.
        return (void*)((nint)l + 8);
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void csr(ba* l)
    {
        // Same drain loop as the others: css takes the head, crs frees the node's character
        // buffer, the node is freed, and the head is read again.
        Directory.char_Object* ptr = *(Directory.char_Object**)l;
        while (ptr != null) {
            ptr = css(l, ptr);
            Module.crs(ptr);
            Module.delete(ptr);
            ptr = *(Directory.char_Object**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void csu(DRQ_IFile.header* l)
    {
        // Frees the header's buffer with dhf; the header node itself is freed by ctx.
        Module.dhf(*(void**)l);

        return;
    }

    public unsafe static void* csy(cz* l, uint p)
    {
        ctr(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* cte(DRQ_IField* l, uint p)
    {
        ctg(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    /// <summary>
    /// Clears the pointer fields at +0 and +8 and the ints at +24 and +28; other bytes are left as
    /// they are.
    /// </summary>
    public unsafe static DRQ_IField* ctf(DRQ_IField* l)
    {
        *(nint*)l = 0;
        *(nint*)((nint)l + 8) = 0;
        *(int*)((nint)l + 24) = 0;
        *(int*)((nint)l + 28) = 0;

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void ctg(DRQ_IField* l)
    {
        return;
    }

    public unsafe static void cth(DRQ_IField* l)
    {
        return;
    }

    public unsafe static DRQ_IFields* cti(DRQ_IFields* l)
    {
        ctq((cz*)l);

        return l;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public unsafe static cz* ctq(cz* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void ctr(cz* l)
    {
        ctv(l);
    }

    public unsafe static ks* cts(ks* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void ctt(ks* l)
    {
        ctx(l);
    }

    public unsafe static int ctu(std.bi* l)
    {
        // Adds the int at +0 to the long at +8 truncated to 32 bits; 100 and 20 give 120.
        int num = *(int*)l + (int)*(long*)((nint)l + 8);

        return num;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void ctv(cz* l)
    {
        // cth and the destructor reached through cte both do nothing here, so the flag-1 call to
        // cte simply frees each field node that ctz returns.
        DRQ_IField* ptr1 = *(DRQ_IField**)l;
        while (ptr1 != null) {
            ptr1 = ctz(l, ptr1);

            cth(ptr1);
            Module.cte(ptr1, 1u);
            ptr1 = *(DRQ_IField**)l;
        }

        *(nint*)((nint)l + 16) = 0;
        *(nint*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void ctx(ks* l)
    {
        // Each header node's buffer is freed by csu before the node itself is freed.
        DRQ_IFile.header* ptr1 = *(DRQ_IFile.header**)l;
        while (ptr1 != null) {
            ptr1 = cua(l, ptr1);
            Module.csu(ptr1);
            Module.delete(ptr1);
            ptr1 = *(DRQ_IFile.header**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
        return;
    }

    public unsafe static void cuc(FT00* l)
    {
    }

    public unsafe static void cud(FT01s* l)
    {
    }

    public unsafe static kt* cug(kt* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cuh(kt* l)
    {
        cuj(l);
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cuj(kt* l)
    {
        // Drains the FT01s list; cud does nothing, so each node is simply freed.
        FT01s* ptr1 = *(FT01s**)l;
        while (ptr1 != null) {
            ptr1 = cuk(l, ptr1);
            Module.cud(ptr1);
            Module.delete(ptr1);
            ptr1 = *(FT01s**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static void cul(FT02s* l)
    {
    }

    public unsafe static iw* cuo(iw* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cup(iw* l)
    {
        cus(l);
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cus(iw* l)
    {
        // Drains the FT02s list the same way; cul does nothing, so each node is simply freed.
        FT02s* ptr1 = *(FT02s**)l;
        while (ptr1 != null) {
            ptr1 = csq(l, ptr1);

            cul(ptr1);
            Module.delete(ptr1);

            ptr1 = *(FT02s**)l;
        }

        *(nint*)((nint)l + 16) = 0;
        *(nint*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cuu(Directory.synonym_additions* l)
    {
        // Frees the four strings of a synonym addition; the node itself is freed by cvg.
        Module.delete(*(void**)l);
        Module.delete(*(void**)((nint)l + 4));
        Module.delete(*(void**)((nint)l + 8));
        Module.delete(*(void**)((nint)l + 12));

        return;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cuv(FT03s* l)
    {
        return;
    }

    /// <summary>
    /// The purpose of this function is to determine if two numbers are combined or
    /// two training combined.  An example is: 245-247 or 251 N 10 E.
    /// </summary>
    public unsafe static bool ChecktoCombine(FT02s* number, FT02s* singleAlpha)
    {
        // First rule: the sum of number's ints at +16 and +12 equals singleAlpha's int at +16;
        // values 4 and 3 against 7 give true.
        if (*(int*)((nint)number + 16) + *(int*)((nint)number + 12) == *(int*)((nint)singleAlpha + 16)) {
            return true;
        }

        // Second rule: number's text is numeric, singleAlpha's int at +12 is 1, and singleAlpha's
        // text is not numeric.
        if (IsNumeric(*(sbyte**)((nint)number + 24)) && *(int*)((nint)singleAlpha + 12) == 1 && !IsNumeric(*(sbyte**)((nint)singleAlpha + 24))) {
            return true;
        }

        return false;
    }

    public unsafe static void* cux(av* l, uint p)
    {
        cvb(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static ku* cuz(ku* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cva(ku* l)
    {
        cve(l);
    }

    public unsafe static void cvb(av* l)
    {
        cvg(l);
    }

    public unsafe static void cve(ku* l)
    {
        FT03s* ptr1 = *(FT03s**)l;
        while (ptr1 != null) {
            ptr1 = cvh(l, ptr1);
            Module.cuv(ptr1);
            Module.delete(ptr1);
            ptr1 = *(FT03s**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static void cvg(av* l)
    {
        // Same drain loop; cuu frees each node's four strings before the node is freed.
        Directory.synonym_additions* ptr1 = *(Directory.synonym_additions**)l;
        while (ptr1 != null) {
            ptr1 = cvi(l, ptr1);
            Module.cuu(ptr1);
            Module.delete(ptr1);
            ptr1 = *(Directory.synonym_additions**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static void cvj(FT04s* l)
    {
    }

    public unsafe static void loadbegginning(FT03s* ft03, FT04* ft04)
    {
        // Builds a 24-byte FT04s whose text comes from characterPool through TakeFromPool. cvj
        // does nothing, so cvr frees only the node and the text stays with the pool.
        FT04s* ptr = (FT04s*)Module.@new(24u);
        *(sbyte**)ptr = (sbyte*)TakeFromPool(characterPool, (int)strlen(*(sbyte**)((nint)ft03 + 4)) + 1);
        Module.strcpy(*(sbyte**)ptr, *(sbyte**)((nint)ft03 + 4));
        *(int*)((nint)ptr + 12) = 1;
        // Clears the 5-byte bit string at +5, then sets the one bit numbered by ft03's int at +8;
        // setbits ignores any number above 40.
        Module.memset((void*)((nint)ptr + 5), 0, 5u);
        setbits((sbyte*)((nint)ptr + 5), 5, *(int*)((nint)ft03 + 8));
        *(sbyte*)((nint)ptr + 4) = *(sbyte*)((nint)ft03 + 13);
        // Hands the finished node to cvq for ft04's list.
        cvq((kw*)ft04, ptr);
    }

    public unsafe static int onebytecompare(void* arg1, void* arg2)
    {
        // Compares the first byte only, as unsigned, through memcmp.
        return Module.memcmp(arg1, arg2, 1u);
    }

    public unsafe static int intcompare(void* arg1, void* arg2)
    {
        int result;
        // Equal bytes give 0; otherwise the ints compare as signed values, so -1 sorts below 1
        // even though its bytes compare higher under memcmp.
        if (Module.memcmp(arg1, arg2, 4u) == 0) {
            result = 0;
        } else if (*(int*)arg1 > *(int*)arg2) {
            result = 1;
        } else {
            result = -1;
        }

        return result;
    }

    public unsafe static kw* cvo(kw* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cvp(kw* l)
    {
        cvr(l);
    }

    public unsafe static void cvr(kw* l)
    {
        // Drains the FT04s list; cvj does nothing, so each node is freed while its pooled text is
        // not.
        FT04s* ptr1 = *(FT04s**)l;
        while (ptr1 != null) {
            ptr1 = cvt(l, ptr1);
            Module.cvj(ptr1);
            Module.delete(ptr1);
            ptr1 = *(FT04s**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static void cvu(outputstruct* l)
    {
    }

    public unsafe static void cvv(FT06.word_table* l)
    {
    }

    public unsafe static void cvw(FT06.record_table* l)
    {
        // Frees the record buffer in the first field; the record_table node is freed by cxb.
        Module.delete(*(void**)l);
    }

    public unsafe static FT06* cvx(FT06* l)
    {
        return l;
    }

    public unsafe static void LowerAccent(FT06* l, byte* upperAccent)
    {
        // Looks the byte up in the 13 entries at +767 and replaces it with the entry at the same
        // index in +752. The first match wins, and a byte not in the table is left as it is.
        int num1 = 0;
        for (; num1 < 13; num1 += 1) {
            if (*(byte*)((nint)l + 767 + num1) == *upperAccent) {
                *upperAccent = *(byte*)((nint)l + 752 + num1);
                break;
            }
        }
    }

    public unsafe static void UpperAccent(FT06* l, byte* lowerAccent)
    {
        // Reverse lookup of LowerAccent: a match in the 13 entries at +752 becomes the entry at
        // the same index in +767.
        int num1 = 0;
        for (; num1 < 13; num1 += 1) {
            if (*(byte*)((nint)l + 752 + num1) == *lowerAccent) {
                *lowerAccent = *(byte*)((nint)l + 767 + num1);
                break;
            }
        }
    }

    public unsafe static void cwb(FT06* l)
    {
        // Frees the FT06 buffers one by one, then releases the list at +1296 with flag 1 so the
        // list block itself is freed too.
        Module.delete(*(void**)((nint)l + 1304));
        Module.delete(*(void**)((nint)l + 1088));
        Module.delete(*(void**)((nint)l + 1312));
        Module.delete(*(void**)((nint)l + 1096));
        Module.delete(*(void**)((nint)l + 1320));
        Module.delete(*(void**)((nint)l + 1104));
        Module.delete(*(void**)((nint)l + 16));
        Module.delete(*(void**)((nint)l + 24));
        Module.delete(*(void**)((nint)l + 32));
        Module.delete(*(void**)((nint)l + 744));
        Module.delete(*(void**)((nint)l + 1040));
        Module.delete(*(void**)((nint)l + 1360));
        Module.delete(*(void**)((nint)l + 1048));
        Module.delete(*(void**)((nint)l + 1368));
        Module.delete(*(void**)((nint)l + 1064));
        Module.delete(*(void**)((nint)l + 1328));
        Module.delete(*(void**)((nint)l + 1112));
        Module.delete(*(void**)((nint)l + 1336));
        Module.delete(*(void**)((nint)l + 1120));
        Module.delete(*(void**)((nint)l + 1344));
        Module.delete(*(void**)((nint)l + 1128));
        Module.delete(*(void**)((nint)l + 1352));

        kx* ptr = *(kx**)((nint)l + 1296);
        if (ptr != null) {
            Module.cwc(ptr, 1u);
        }
    }

    public unsafe static void* cwc(kx* l, uint p)
    {
        cwx(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static bool edit_pattern(sbyte* input_word, int length, sbyte* comparator)
    {
        // Works on a NUL-terminated copy, so input_word is left unchanged.
        sbyte* ptr1 = (sbyte*)Module.dha((uint)(length + 1));
        *(sbyte*)((nint)ptr1 + length) = 0;

        Module.memcpy(ptr1, input_word, (uint)length);

        /* Translate into the pattern: digits = 9, letters = A, space stays, anything else = % */
        sbyte* ptr2 = ptr1;
        int i = 0;
        while (i < length) {
            if (*ptr2 >= 48 && *ptr2 <= 57) {
                *ptr2 = 57;
            } else if (*ptr2 >= 97 && *ptr2 <= 122) {
                *ptr2 = 65;
            } else if (*ptr2 >= 65 && *ptr2 <= 90) {
                *ptr2 = 65;
            } else if (*ptr2 == 32) {
                *ptr2 = 32;
            } else {
                *ptr2 = 37;
            }

            ptr2 += 1;
            i += 1;
        }

        // Compares exactly length bytes, so comparator must hold at least that many. Example: "A1
        // b" becomes "A9 A" and matches the comparator "A9 A".
        if (Module.memcmp(ptr1, comparator, (uint)length) == 0) {
            Module.delete(ptr1);

            return true;
        }

        Module.delete(ptr1);

        return false;
    }

    public unsafe static int cwd(FT06* l)
    {
        // Returns the largest end, start plus width, among sections whose start is positive, or 0
        // when none is. Example: +528 at 100 with the width at +8 of 50 gives 150, and +536 at 10
        // gives 810, so 810 wins.
        int num2 = 0;
        if (*(int*)((nint)l + 528) > 0 && *(int*)((nint)l + 528) + *(int*)((nint)l + 8) > num2) {
            num2 = *(int*)((nint)l + 528) + *(int*)((nint)l + 8);
        }

        if (*(int*)((nint)l + 512) > 0 && *(int*)((nint)l + 512) + 30 > num2) {
            num2 = *(int*)((nint)l + 512) + 30;
        }

        if (*(int*)((nint)l + 524) > 0 && *(int*)((nint)l + 524) + 180 > num2) {
            num2 = *(int*)((nint)l + 524) + 180;
        }

        if (*(int*)((nint)l + 520) > 0 && *(int*)((nint)l + 520) + 30 > num2) {
            num2 = *(int*)((nint)l + 520) + 30;
        }

        if (*(int*)((nint)l + 516) > 0 && *(int*)((nint)l + 516) + 152 > num2) {
            num2 = *(int*)((nint)l + 516) + 152;
        }

        if (*(int*)((nint)l + 536) > 0 && *(int*)((nint)l + 536) + 800 > num2) {
            num2 = *(int*)((nint)l + 536) + 800;
        }

        // Eight more 24-byte entries start at +544; each contributes its int at +4 plus its int at
        // +8.
        for (int i = 0; i < 8; i += 1) {
            if (*(int*)((nint)l + 544 + i * 24 + 4) > 0 && *(int*)((nint)l + 544 + i * 24 + 4) + *(int*)((nint)l + 544 + i * 24 + 8) > num2) {
                num2 = *(int*)((nint)l + 544 + i * 24 + 4) + *(int*)((nint)l + 544 + i * 24 + 8);
            }
        }

        if (*(int*)((nint)l + 540) > 0 && *(int*)((nint)l + 540) + 2 > num2) {
            num2 = *(int*)((nint)l + 540) + 2;
        }

        return num2;
    }

    /// <summary>
    /// Counts the number of distinct words in the sentence word.
    /// </summary>
    public unsafe static int countwords(sbyte* word)
    {
        sbyte* ptr = word;
        int num1 = 0;
        // Skips a run of spaces, counts a word if any text follows, then skips to the next space.
        // Example: "  A  BC " gives 2, and an empty or all-space string gives 0.
        while (*ptr != 0) {
            while (*ptr == 32 && *ptr != 0) {
                ptr = ptr + 1;
            }

            if (*ptr != 0) {
                num1 += 1;
            }

            while (*ptr != 0 && *ptr != 32) {
                ptr += 1;
            }
        }

        return num1;
    }

    /// <summary>
    /// Calls the other weight function once for each word in the current word set
    /// and sums the results.
    /// </summary>
    public unsafe static int Weight(FT06.word_table* words, sbyte* w1, sbyte* w2, sbyte* w3, sbyte* w4)
    {
        // Follows the next pointer at +4 three times, so the list must hold at least four nodes;
        // each word is scored by the two-argument Weight and the scores are summed.
        FT06.word_table* next_word = words;
        int num1 = Module.Weight(next_word, w1);
        next_word = *(FT06.word_table**)((nint)next_word + 4);
        num1 += Module.Weight(next_word, w2);
        next_word = *(FT06.word_table**)((nint)next_word + 4);
        num1 += Module.Weight(next_word, w3);
        next_word = *(FT06.word_table**)((nint)next_word + 4);
        num1 += Module.Weight(next_word, w4);

        return num1;
    }

    /// <summary>
    /// Calls the other weight function once for each word in the current word set
    /// and sums the results.
    /// </summary>
    public unsafe static int Weight(FT06.word_table* words, sbyte* w1, sbyte* w2, sbyte* w3)
    {
        // Three-word form: follows the +4 link twice, so at least three nodes are needed.
        FT06.word_table* next_word = words;
        int num1 = Module.Weight(next_word, w1);
        next_word = *(FT06.word_table**)((nint)next_word + 4);
        num1 += Module.Weight(next_word, w2);
        next_word = *(FT06.word_table**)((nint)next_word + 4);
        num1 += Module.Weight(next_word, w3);

        return num1;
    }

    /// <summary>
    /// Calls the other weight function once for each word in the current word set
    /// and sums the results.
    /// </summary>
    public unsafe static int Weight(FT06.word_table* words, sbyte* w1, sbyte* w2)
    {
        // Two-word form: follows the +4 link once, so at least two nodes are needed.
        FT06.word_table* next_word = words;
        int num1 = Module.Weight(next_word, w1);
        next_word = *(FT06.word_table**)((nint)next_word + 4);
        num1 += Module.Weight(next_word, w2);

        return num1;
    }

    public unsafe static ValueS* cwf(ValueS* l, sbyte* flName, Value* flVal)
    {
        // Copies flName into a new buffer of its length plus one for the NUL, so the caller keeps
        // its own string; the Value pointer is stored as given, and cwg frees both later.
        void* p = dha(Module.strlen(flName) + 1u);
        *(void**)l = p;

        Module.strcpy(*(sbyte**)l, flName);

        *(Value**)((nint)l + 4) = flVal;
        *(int*)((nint)l + 8) = 0;
        *(int*)((nint)l + 12) = 0;

        return l;
    }

    public unsafe static void cwg(ValueS* l)
    {
        // Frees the name, then the Value through cwh with flag 1 when one is set.
        Module.delete(*(void**)l);

        Value* value = *(Value**)((nint)l + 4);
        if (value != null) {
            Module.cwh(value, 1u);
        }
    }

    public unsafe static void* cwh(Value* l, uint p)
    {
        cwl(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static Value* cwi(Value* l)
    {
        cwy((ls*)l);

        return l;
    }

    public unsafe static void cwk(ValueS* l, int position, std.ofstream* ofile)
    {
        // Writes the name to the stream and then calls endl on it. The nested value is written with
        // its indent raised by 2.
        Module.write((std.ostream*)ofile, *(sbyte**)l, (int)Module.strlen(*(sbyte**)l));
        Module.endl((std.ostream*)ofile);

        // Recurses only when a Value is attached, passing position two greater for the nested
        // level.
        if (*(int*)((nint)l + 4) != 0) {
            cwj(*(Value**)((nint)l + 4), position + 2, ofile);
        }
    }

    public unsafe static la* cws(la* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cwt(la* l)
    {
        cxb(l);
    }

    public unsafe static lb* cwu(lb* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cwv(lb* l)
    {
        cxd(l);
    }

    public unsafe static kx* cww(kx* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cwx(kx* l)
    {
        cxf(l);
    }

    public unsafe static ls* cwy(ls* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cwz(ls* l)
    {
        cxh(l);
    }

    public unsafe static void cxb(la* l)
    {
        // Drains the record_table list; cvw frees each node's buffer before the node is freed.
        FT06.record_table* ptr1 = *(FT06.record_table**)l;
        while (ptr1 != null) {
            ptr1 = cxi(l, ptr1);
            Module.cvw(ptr1);
            Module.delete(ptr1);
            ptr1 = *(FT06.record_table**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
        return;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cxd(lb* l)
    {
        FT06.word_table* ptr1 = *(FT06.word_table**)l;
        while (ptr1 != null) {
            ptr1 = cxj(l, ptr1);
            Module.cvv(ptr1);
            Module.delete(ptr1);
            ptr1 = *(FT06.word_table**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static void cxf(kx* l)
    {
        outputstruct* ptr1 = *(outputstruct**)l;
        while (ptr1 != null) {
            ptr1 = cxk(l, ptr1);
            Module.cvu(ptr1);
            Module.delete(ptr1);
            ptr1 = *(outputstruct**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cxh(ls* l)
    {
        ValueS* ptr1 = *(ValueS**)l;
        while (ptr1 != null) {
            ptr1 = cxl(l, ptr1);
            Module.cwg(ptr1);
            Module.delete(ptr1);
            ptr1 = *(ValueS**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static bool cxm(Directory.CPC_entry* l, Directory.CPC_entry* rhs)
    {
        bool result;
        // Compares the entry field by field, stopping at the first difference, including the
        // leading 7 bytes and the 2 bytes at +232. The next pointer at +236 is not compared, so
        // equal entries at different places in a list compare equal.
        if (Module.memcmp(l, rhs, 7u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 7), (void*)((nint)rhs + 7), 3u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 10), (void*)((nint)rhs + 10), 3u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 13), (void*)((nint)rhs + 13), 31u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 44), (void*)((nint)rhs + 44), 31u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 75), (void*)((nint)rhs + 75), 31u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 106), (void*)((nint)rhs + 106), 7u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 113), (void*)((nint)rhs + 113), 3u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 116), (void*)((nint)rhs + 116), 7u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 123), (void*)((nint)rhs + 123), 2u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 125), (void*)((nint)rhs + 125), 2u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 127), (void*)((nint)rhs + 127), 7u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 134), (void*)((nint)rhs + 134), 7u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 141), (void*)((nint)rhs + 141), 7u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 148), (void*)((nint)rhs + 148), 31u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 179), (void*)((nint)rhs + 179), 6u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 185), (void*)((nint)rhs + 185), 16u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 201), (void*)((nint)rhs + 201), 6u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 207), (void*)((nint)rhs + 207), 6u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 213), (void*)((nint)rhs + 213), 3u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 216), (void*)((nint)rhs + 216), 5u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 221), (void*)((nint)rhs + 221), 7u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 228), (void*)((nint)rhs + 228), 2u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 230), (void*)((nint)rhs + 230), 2u) != 0) {
            result = false;
        } else if (Module.memcmp((void*)((nint)l + 232), (void*)((nint)rhs + 232), 2u) != 0) {
            result = false;
        } else {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cxn(FT08s* l)
    {
        return;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cxo(FT09s* l)
    {
        return;
    }

    public unsafe static int fcmp(void* current, void* next, int comparesize)
    {
        // Compares bytes as signed values, unlike memcmp: 0x80 against 0x7F gives -1 here, since
        // -128 < 127, while memcmp ranks 0x80 higher.
        for (int i = 0; i < comparesize; i += 1) {
            sbyte b1 = *(sbyte*)((nint)current + i);
            sbyte b2 = *(sbyte*)((nint)next + i);
            if (b1 < b2) {
                return -1;
            }

            if (b1 > b2) {
                return 1;
            }
        }

        return 0;
    }

    public unsafe static void cxp(FT09* l, FT09s* cur)
    {
        // An empty list makes cur both head and tail, clears its links at +32 and +36, and adds
        // one to the count at +8.
        if (*(int*)l == 0) {
            *(FT09s**)l = cur;
            *(FT09s**)((nint)l + 4) = cur;
            *(int*)((nint)cur + 32) = 0;
            *(int*)((nint)cur + 36) = 0;
            *(int*)((nint)l + 8) = *(int*)((nint)l + 8) + 1;
            return;
        }

        FT09s* ptr1 = *(FT09s**)l;
        // num1 is 1 plus the number of leading nodes whose first int is greater than cur's, and is
        // handed to cyf as a 1-based place. Example: values 9, 7, 3 and a new 5 give 3.
        int num1 = 1;
        while (ptr1 != null && *(int*)ptr1 > *(int*)cur)  {
            num1 += 1;
            ptr1 = *(FT09s**)((nint)ptr1 + 32);
        }

        cyf((lu*)l, cur, num1);
        return;
    }

    /// <summary>
    /// Returns true only when the 5-byte bit strings at +5 to +9 have no set bit in common; 0x80
    /// and 0x40 in the first byte do not clash.
    /// </summary>
    public unsafe static bool CheckWordBits(FT09s* A_ptr, FT09s* B_ptr)
    {
        if ((*(sbyte*)((nint)A_ptr + 5) & *(sbyte*)((nint)B_ptr + 5)) == 0
            && (*(sbyte*)((nint)A_ptr + 6) & *(sbyte*)((nint)B_ptr + 6)) == 0
            && (*(sbyte*)((nint)A_ptr + 7) & *(sbyte*)((nint)B_ptr + 7)) == 0
            && (*(sbyte*)((nint)A_ptr + 8) & *(sbyte*)((nint)B_ptr + 8)) == 0
            && (*(sbyte*)((nint)A_ptr + 9) & *(sbyte*)((nint)B_ptr + 9)) == 0) {
            return true;
        }

        return false;
    }

    public unsafe static void* cxw(lt* l, uint p)
    {
        cyc(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static lu* cxz(lu* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cya(lu* l)
    {
        cye(l);
    }

    public unsafe static lt* cyb(lt* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cyc(lt* l)
    {
        cyh(l);
    }

    public unsafe static void cye(lu* l)
    {
        // Drains the FT09s list; cxo does nothing, so each node is simply freed.
        FT09s* ptr1 = *(FT09s**)l;
        while (ptr1 != null) {
            ptr1 = cyi(l, ptr1);
            Module.cxo(ptr1);
            Module.delete(ptr1);
            ptr1 = *(FT09s**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cyh(lt* l)
    {
        // Drains the FT08s list; cxn does nothing, so each node is simply freed.
        FT08s* ptr1 = *(FT08s**)l;
        while (ptr1 != null) {
            ptr1 = cyk(l, ptr1);
            Module.cxn(ptr1);
            Module.delete(ptr1);
            ptr1 = *(FT08s**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cym(Directory.valid_alternates* l)
    {
        // Frees the two strings of a valid_alternates node; czf frees the node itself.
        Module.delete(*(void**)l);
        Module.delete(*(void**)((nint)l + 4));

        return;
    }

    public unsafe static void cyn(ft14word* l)
    {
        return;
    }

    public unsafe static void cyo(FT14s* l)
    {
        // Releases the word list at +28 when set; flag 1 frees the list block after its cleanup.
        cr* words = *(cr**)((nint)l + 28);
        if (words != null) {
            Module.cyp(words, 1u);
        }
    }

    public unsafe static void* cyp(cr* l, uint p)
    {
        cyw(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static sbyte* testing(sbyte* abc)
    {
        return abc;
    }

    public unsafe static void* cyr(at* l, uint p)
    {
        cyz(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    /// <summary>
    /// The purpose of this routine is to prevent setting the error level if the error
    /// has already been set.
    /// </summary>
    public unsafe static void setError(int new_error_level, sbyte* old_level)
    {
        // -1 resets the level to -1 whatever it was before.
        if (new_error_level == -1) {
            *old_level = -1;
            return;
        }

        // 0 replaces only -1.
        if (new_error_level == 0 && *old_level == -1) {
            *old_level = 0;
            return;
        }

        // 1 replaces -1 or 0 and never a higher level.
        if (new_error_level == 1) {
            if (*old_level == -1 || *old_level == 0) {
                *old_level = 1;
                return;
            }

            return;
        }

        // 2 replaces any level below 2, including 1.
        if (new_error_level == 2) {
            if (*old_level < 2) {
                *old_level = 2;
                return;
            }

            return;
        }

        // 3 replaces any level below 3 except 2, so levels 2 and 3 never replace each other: level
        // 2 followed by 3 stays 2, and level 3 followed by 2 stays 3.
        if (new_error_level == 3) {
            if (*old_level != 2 && *old_level < 3) {
                *old_level = 3;
                return;
            }

            return;
        }

        // 4 replaces any level below 4; any other value, such as 5, changes nothing.
        if (new_error_level == 4) {
            if (*old_level < 4) {
                *old_level = 4;
                return;
            }

            return;
        }
    }

    public unsafe static FT14s* cyt(FT14* l, FT02* ft02, sbyte synclass)
    {
        // Calls cyu with synclass first, and only then reads the head of the FT14 list.
        Module.cyu(l, synclass);

        int i = 0;
        FT14s* current = *(FT14s**)l;
        // Walks 10 bytes of the bit string at +12, 80 bits, most significant bit first; bit number
        // i maps to word i - 1, the numbering setbits uses. Each marked word gets the tag byte
        // from +4 and the byte from +22.
        for (int j = 0; j < 10; j += 1) {
            for (byte b = 128; b > 0; b >>= 1) {
                i += 1;
                if ((b & (byte)*(sbyte*)((nint)current + 12 + j)) != 0) {
                    FT02s* ptr1 = GetWord((iw*)ft02, i - 1);

                    *(sbyte*)((nint)ptr1 + 20) = *(sbyte*)((nint)current + 4);
                    *(sbyte*)((nint)ptr1 + 21) = *(sbyte*)((nint)current + 22);
                }
            }
        }

        return current;
    }

    public unsafe static bool check_word_bits(sbyte* bits, FT02* ft02)
    {
        // Returns false as soon as a set bit marks a word whose tag byte at +20 is nonzero; 40
        // bits across 5 bytes are checked.
        int i = 1;
        for (int j = 0; j < 5; j += 1) {
            for (byte b = 128; b > 0; b >>= 1) {
                if ((b & (byte)*(sbyte*)((nint)bits + j)) != 0 &&
                    *(sbyte*)((nint)GetWord((iw*)ft02, i - 1) + 20) != 0) {
                    return false;
                }

                i += 1;
            }
        }

        return true;
    }

    public unsafe static int check_wordbits(sbyte* bits)
    {
        // Counts the set bits in 5 bytes; 0x81, 0, 0, 0, 0x01 gives 3.
        int i = 0;
        for (int j = 0; j < 5; j += 1) {
            for (byte b = 128; b > 0; b >>= 1) {
                if ((b & (byte)*(sbyte*)((nint)bits + j)) != 0) {
                    i += 1;
                }
            }
        }

        return i;
    }

    public unsafe static cr* cyv(cr* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cyw(cr* l)
    {
        czc(l);
    }

    public unsafe static lw* cyx(lw* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void cyy(lw* l)
    {
        cze(l);
    }

    public unsafe static void cyz(at* l)
    {
        czf(l);
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void czc(cr* l)
    {
        // Drains the ft14word list; cyn does nothing, so each node is simply freed.
        ft14word* ptr1 = *(ft14word**)l;
        while (ptr1 != null) {
            ptr1 = czg(l, ptr1);
            Module.cyn(ptr1);
            Module.delete(ptr1);
            ptr1 = *(ft14word**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void cze(lw* l)
    {
        FT14s* ptr1 = *(FT14s**)l;
        while (ptr1 != null) {
            ptr1 = czh(l, ptr1);
            Module.cyo(ptr1);
            Module.delete(ptr1);
            ptr1 = *(FT14s**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void czf(at* l)
    {
        Directory.valid_alternates* ptr1 = *(Directory.valid_alternates**)l;
        while (ptr1 != null) {
            ptr1 = czi(l, ptr1);
            Module.cym(ptr1);
            Module.delete(ptr1);
            ptr1 = *(Directory.valid_alternates**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static void czl(reconstruction_field* l)
    {
        return;
    }

    public unsafe static void czm(Messages* l)
    {
        return;
    }

    public unsafe static void czo(ReconstructionInformation* l)
    {
        // Releases the message list at +140 when set, then runs the cleanup for the 15
        // reconstruction fields laid out 8 bytes apart from +0 to +112.
        ct* ptr = *(ct**)((nint)l + 140);
        if (ptr != null) {
            Module.czp(ptr, 1u);
        }

        Module.czl((reconstruction_field*)l);
        Module.czl((reconstruction_field*)((nint)l + 8));
        Module.czl((reconstruction_field*)((nint)l + 16));
        Module.czl((reconstruction_field*)((nint)l + 24));
        Module.czl((reconstruction_field*)((nint)l + 32));
        Module.czl((reconstruction_field*)((nint)l + 40));
        Module.czl((reconstruction_field*)((nint)l + 48));
        Module.czl((reconstruction_field*)((nint)l + 56));
        Module.czl((reconstruction_field*)((nint)l + 64));
        Module.czl((reconstruction_field*)((nint)l + 72));
        Module.czl((reconstruction_field*)((nint)l + 80));
        Module.czl((reconstruction_field*)((nint)l + 88));
        Module.czl((reconstruction_field*)((nint)l + 96));
        Module.czl((reconstruction_field*)((nint)l + 104));
        Module.czl((reconstruction_field*)((nint)l + 112));
    }

    public unsafe static void* czp(ct* l, uint p)
    {
        dbm(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public static unsafe bool czq(validation_entry* l)
    {
        // True when the byte at +12 holds 49, the ASCII digit 1.
        return *(sbyte*)((nint)l + 12) == 49;
    }

    public unsafe static void czr(validation_entry* l)
    {
        return;
    }

    /// <summary>
    /// Counts the words in the sentence word, separated by spaces or dashes.
    /// </summary>
    public unsafe static int CommunityConfidence(sbyte* word)
    {
        // Like countwords, but dashes also split words: "SAINT-JEAN SUR" gives 3.
        sbyte* ptr = word;
        int num1 = 0;
        while (*ptr != 0) {
            while ((*ptr == 32 || *ptr == 45) && *ptr != 0) {
                ptr += 1;
            }

            if (*ptr != 0) {
                num1 += 1;
            }

            while (*ptr != 0 && *ptr != 32 && *ptr != 45) {
                ptr += 1;
            }
        }

        return num1;
    }

    public unsafe static sbyte* zp(numeric_compare* nc)
    {
        // Returns a new 27-byte string that the caller frees. It holds the three 6-byte groups of
        // nc, each between apostrophes and separated by a space, then a NUL. Example: ABCDEF,
        // GHIJKL and MNOPQR give 'ABCDEF' 'GHIJKL' 'MNOPQR'.
        sbyte* ptr = (sbyte*)Module.dha(27u);

        Module.memset(ptr, 0, 27u);
        *(sbyte*)ptr = 39;
        *(sbyte*)((nint)ptr + 7) = 39;
        *(sbyte*)((nint)ptr + 8) = 32;
        *(sbyte*)((nint)ptr + 9) = 39;
        *(sbyte*)((nint)ptr + 16) = 39;
        *(sbyte*)((nint)ptr + 17) = 32;
        *(sbyte*)((nint)ptr + 18) = 39;
        *(sbyte*)((nint)ptr + 25) = 39;
        *(sbyte*)((nint)ptr + 26) = 0;
        Module.memcpy((void*)((nint)ptr + 1), nc, 6u);
        Module.memcpy((void*)((nint)ptr + 10), (void*)((nint)nc + 6), 6u);
        Module.memcpy((void*)((nint)ptr + 19), (void*)((nint)nc + 12), 6u);

        return ptr;
    }

    public unsafe static bool isCombined(FT02s* current1, FT02s* current2)
    {
        if (current1 != null && current2 != null) {
            // Both words must share the int at +4, and one must start where the other ends by the
            // +16 plus +12 sum, in either order; 4 + 3 against 7 is true in either direction.
            if (*(int*)((nint)current1 + 4) == *(int*)((nint)current2 + 4) && (*(int*)((nint)current1 + 16) + *(int*)((nint)current1 + 12) == *(int*)((nint)current2 + 16) || *(int*)((nint)current2 + 16) + *(int*)((nint)current2 + 12) == *(int*)((nint)current1 + 16))) {
                return true;
            }

            return false;
        }

        // A missing word counts as combined, so the result is true whenever either pointer is
        // null.
        return true;
    }

    /// <summary>
    /// This function puts the string in question into a right justified format (for
    /// input to ADD).
    /// </summary>
    public unsafe static void RightJustify(sbyte* fld, int len)
    {
        // Finds the last non-space byte of the len-byte field; an all-space field is left as it
        // is.
        sbyte* p = fld + len - 1;
        while (*p == 32 && (nuint)p >= (nuint)fld) {
            p -= 1;
        }

        if ((nuint)p < (nuint)fld) {
            return;
        }

        // Builds a space-filled copy with the text at its end, then copies it back: "AB  " with
        // len 4 becomes "  AB".
        sbyte* ptr = (sbyte*)Module.dha((uint)len);
        Module.memset(ptr, 32, (uint)len);
        Module.memcpy(ptr + len - (p - fld) - 1, fld, (uint)(p - fld + 1));
        Module.memcpy(fld, ptr, (uint)len);
        Module.dhf(ptr);

        return;
    }

    /// <summary>
    /// This function puts the string in question into a left justified format (for
    /// input to ADD).
    /// </summary>
    public unsafe static void LeftJustify(sbyte* fld, int len)
    {
        // Trims a NUL-terminated copy through trim, copies len bytes back, then pads with spaces
        // from the first NUL up to len, so "  AB" with len 4 becomes "AB  ".
        sbyte* ptr1 = (sbyte*)Module.dha((uint)(len + 1));
        *(sbyte*)((nint)ptr1 + len) = 0;
        Module.memcpy(ptr1, fld, (uint)len);
        Module.trim(ptr1);
        Module.memcpy(fld, ptr1, (uint)len);

        sbyte* cptr = fld + Module.strlen((sbyte*)fld);
        while ((nuint)cptr < (nuint)(fld + len)) {
            *(sbyte*)cptr = 32;
            cptr += 1;
        }

        Module.delete(ptr1);
    }

    public unsafe static void* czt(FT09* l, uint p)
    {
        cxy(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static FT19s* czy(FT19s* l)
    {
        // Initializes the embedded list header through dbn; czz releases it through dbo.
        Module.dbn((mg*)l);

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void czz(FT19s* l)
    {
        Module.dbo((mg*)l);
    }

    public unsafe static int GetOptimization(FT19* l)
    {
        int result;
        // When the bit with value 4 is set the result is 2; otherwise the whole int is returned,
        // so 5 gives 2 and 3 gives 3.
        if ((*(int*)((nint)l + 32) & 4) != 0) {
            result = 2;
        } else {
            result = *(int*)((nint)l + 32);
        }

        return result;
    }

    /// <summary>
    /// This is a specialized comparison routine that determines which ft19 is the
    /// most important.  The returns are made so that the most important record is
    /// sorted to the end of the list.
    /// </summary>
    public unsafe static int ft19compare(void* ar1, void* ar2)
    {
        // Orders by the int at +0 ascending, then the byte at +4 descending, then the 6 bytes at
        // +5 by memcmp. Example: with equal ints, bytes 2 and 5 at +4 give 1 for the record
        // holding 2, which sorts it after the other.
        int result = 0;
        if (*(int*)ar1 > *(int*)ar2) {
            result = 1;
            return result;
        } else if (*(int*)ar1 < *(int*)ar2) {
            result = -1;
            return result;
        } else if (*(sbyte*)((nint)ar1 + 4) < *(sbyte*)((nint)ar2 + 4)) {
            result = 1;
            return result;
        } else if (*(sbyte*)((nint)ar1 + 4) > *(sbyte*)((nint)ar2 + 4)) {
            result = -1;
            return result;
        }

        return Module.memcmp((void*)((nint)ar1 + 5), (void*)((nint)ar2 + 5), 6u);
    }

    public unsafe static validation_entry* dag(validation_entry* l)
    {
        // Clears the embedded CPC_entry at +4 through cpr, zeroes the pointers that dah frees, and
        // sets the flag bytes, some to 0 and others to -1.
        Module.cpr((Directory.CPC_entry*)((nint)l + 4));

        *(int*)l = 0;
        *(int*)((nint)l + 284) = 0;
        *(int*)((nint)l + 288) = 0;
        *(int*)((nint)l + 292) = 0;
        *(int*)((nint)l + 296) = 0;
        *(sbyte*)((nint)l + 333) = 0;
        *(sbyte*)((nint)l + 334) = 0;
        *(sbyte*)((nint)l + 338) = 0;
        *(sbyte*)((nint)l + 339) = 0;
        *(sbyte*)((nint)l + 340) = 0;
        *(sbyte*)((nint)l + 341) = 0;
        *(sbyte*)((nint)l + 342) = 0;
        *(sbyte*)((nint)l + 348) = 0;
        *(sbyte*)((nint)l + 349) = 0;
        *(sbyte*)((nint)l + 350) = 0;
        *(sbyte*)((nint)l + 351) = 0;
        *(sbyte*)((nint)l + 352) = 0;
        *(sbyte*)((nint)l + 353) = 0;
        *(sbyte*)((nint)l + 354) = 0;
        *(sbyte*)((nint)l + 355) = 0;
        *(sbyte*)((nint)l + 336) = -1;
        *(sbyte*)((nint)l + 337) = -1;
        *(sbyte*)((nint)l + 343) = -1;
        *(sbyte*)((nint)l + 344) = -1;
        *(sbyte*)((nint)l + 345) = -1;
        *(sbyte*)((nint)l + 346) = -1;
        *(sbyte*)((nint)l + 347) = -1;
        *(sbyte*)((nint)l + 356) = -1;
        *(sbyte*)((nint)l + 357) = -1;
        *(sbyte*)((nint)l + 358) = -1;
        *(sbyte*)((nint)l + 359) = -1;
        *(sbyte*)((nint)l + 360) = -1;
        *(sbyte*)((nint)l + 361) = -1;
        *(sbyte*)((nint)l + 362) = -1;
        *(sbyte*)((nint)l + 363) = -1;
        *(sbyte*)((nint)l + 248) = 0;
        *(int*)((nint)l + 252) = 0;
        *(int*)((nint)l + 256) = 0;

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dah(validation_entry* l)
    {
        // Frees the buffer at +0 and the four at +284 to +296; dag zeroed them all, so any never
        // filled are null.
        Module.delete(*(void**)l);
        Module.dhf(*(void**)((nint)l + 284));
        Module.dhf(*(void**)((nint)l + 288));
        Module.dhf(*(void**)((nint)l + 292));
        Module.dhf(*(void**)((nint)l + 296));

        return;
    }

    /// <summary>
    /// Tags each word of ft02 whose bit is set in word_bits with the given type
    /// and error level.
    /// </summary>
    public unsafe static void TagFT02byBits(FT00* ft00, sbyte* word_bits, sbyte word_type, sbyte error_level)
    {
        // Walks 40 bits of word_bits, most significant first. For each set bit, word num1 - 1 of
        // the FT02 list held at ft00 +16 gets the type at +20 and the error level at +21.
        int num1 = 0;
        for (int i = 0; i < 5; i += 1) {
            for (byte b = 128; b > 0; b >>= 1) {
                num1 += 1;
                if ((b & (byte)*(sbyte*)((nint)word_bits + i)) != 0) {
                    FT02s* ptr = GetWord((iw*)*(FT02**)((nint)ft00 + 16), num1 - 1);
                    *(sbyte*)((nint)ptr + 20) = word_type;
                    *(sbyte*)((nint)ptr + 21) = error_level;
                }
            }
        }
    }

    public unsafe static bool ClearWords(sbyte* word_bits, FT02* ft02)
    {
        // Same test as check_word_bits, but it scans every bit without stopping early; the result
        // is the same.
        bool result = true;
        int word = 0;
        for (int i = 0; i < 5; i += 1) {
            for (byte b = 128; b > 0; b >>= 1) {
                word += 1;
                if ((b & (byte)*(sbyte*)((nint)word_bits + i)) != 0 && *(sbyte*)((nint)GetWord((iw*)ft02, word - 1) + 20) != 0) {
                    result = false;
                }
            }
        }

        return result;
    }

    public unsafe static void dak(validation_entry* l, sbyte type, sbyte found, bool required)
    {
    }

    /// <summary>
    /// Finds the first word tagged with search_code and returns the word before it
    /// when searching from the front ('B'), otherwise the word after it when
    /// searching from the back.
    /// </summary>
    public unsafe static FT02s* findcode(sbyte search_code, FT02* ft02, sbyte before_after)
    {
        FT02s* result = null;
        // When before_after is 66 the search runs from the head forward by the +32 link and
        // returns the match's +40 link. Otherwise it starts at the tail at +16, moves by +40 and
        // returns the +32 link. Null comes back when nothing carries search_code or the match has
        // no neighbour on that side.
        if (before_after == 66) {
            result = *(FT02s**)ft02;
            while (result != null) {
                if (*(sbyte*)((nint)result + 20) == search_code) {
                    return *(FT02s**)((nint)result + 40);
                }
                result = *(FT02s**)((nint)result + 32);
            }

            return null;
        }

        result = *(FT02s**)((nint)ft02 + 16);
        while (result != null) {
            if (*(sbyte*)((nint)result + 20) == search_code) {
                return *(FT02s**)((nint)result + 32);
            }

            result = *(FT02s**)((nint)result + 40);
        }

        return null;
    }

    public unsafe static void* dan(FT14* l, uint p)
    {
        cys(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    /// <summary>
    /// This function checks to see if the due-diligence check has passed for
    /// the postal code specified in the input stream.  If it has passed, then
    /// a value of 0 is returned.  If it has failed, then a code of 1, 2, 3, or 6 is
    /// returned (indicating which variable failed the check).  If either of the
    /// postal code fields are blank, return 5.  This will cut down on the incorrect
    /// error messages because Canada Post did not know the correct answer.
    /// </summary>
    public unsafe static int validate_postal_code(sbyte* checkpc, FT00* ft00)
    {
        int result;
        // A blank or NUL first character in the input code gives 5 before any comparison.
        if (*(sbyte*)((nint)ft00 + 40) == 32 || *(sbyte*)((nint)ft00 + 40) == 0) {
            result = 5;
        } else if (Module.memcmp(checkpc, (void*)((nint)ft00 + 40), 6u) == 0) {
            // A full 6-byte match passes with 0; the later tests run only when it fails.
            result = 0;
        } else if (*(sbyte*)((nint)checkpc + 1) != 48 && *(sbyte*)((nint)ft00 + 41) == 48) {
            // Code 1: checkpc's second character is not the digit 0 while the input's is.
            result = 1;
        } else if (Module.memcmp(checkpc, (void*)((nint)ft00 + 40), 3u) == 0) {
            // Code 3: only the first 3 bytes agree; K1A0B1 against K1A0B2 gives 3.
            result = 3;
        } else if (Module.spellcheck(checkpc, (sbyte*)((nint)ft00 + 40)) <= 20) {
            // Code 2 when spellcheck scores the pair at 20 or less.
            result = 2;
        } else {
            // Any other mismatch gives 6.
            result = 6;
        }

        return result;
    }

    /// <summary>
    /// Converts the field to proper case.  A negative fldsize processes the whole
    /// string.
    /// </summary>
    public unsafe static void ProperCase1(sbyte* changethis, int fldsize, FT06* ft06)
    {
        byte* uptoptr = (byte*)changethis;
        byte* endptr = (byte*)(changethis + fldsize);
        // With a negative size the end pointer moves one ahead on each pass, so only the NUL stops
        // the loop. Otherwise bytes up to changethis + fldsize, fldsize + 1 of them, are handled
        // unless a NUL comes first.
        if (fldsize < 0) {
            endptr = (byte*)(changethis + 1);
        }

        // upper says whether the next byte is upper-cased; it starts true so the first letter
        // becomes a capital.
        bool upper = true;
        while (*uptoptr != 0 && (nuint)uptoptr <= (nuint)endptr) {
            if (fldsize < 0) {
                endptr = uptoptr + 1;
            }

            if (upper) {
                *(sbyte*)uptoptr = (sbyte)Module.toupper(*uptoptr);
            } else {
                *(sbyte*)uptoptr = (sbyte)Module.tolower(*uptoptr);
                // After lowering a letter, LowerAccent maps the upper-case accented form to its
                // lower-case form.
                Module.LowerAccent(ft06, uptoptr);
            }

            // Space, dash and period start a new word, so the next letter is upper-cased.
            if (*uptoptr == 32 || *uptoptr == 45 || *uptoptr == 46) {
                upper = true;
            } else if (*uptoptr == 39 && (nint)uptoptr - 1 == (nint)changethis) {
                *(sbyte*)((nint)uptoptr - 1) = (sbyte)Module.tolower(*(uptoptr - 1));
                // An apostrophe as the second byte lowers the first byte and capitalises the next,
                // so "L'ABBE" becomes "l'Abbe".
                upper = true;
            } else if (*uptoptr == 80 && *(uptoptr + 1) == 79 && *(uptoptr + 2) == 32) {
                // The two-letter checks look at the byte just cased and at the two raw bytes after
                // it, so they match only at the start of a word, where that byte was upper-cased.
                // Example: "PO BOX" keeps upper set, giving "PO Box".
                upper = true;
            } else if (*uptoptr == 82 && *(uptoptr + 1) == 82 && *(uptoptr + 2) == 32 ||
                       *uptoptr == 82 && *(uptoptr + 1) == 82 && *(uptoptr + 2) == 0 ||
                       *uptoptr == 80 && *(uptoptr + 1) == 82 && *(uptoptr + 2) == 32 ||
                       *uptoptr == 80 && *(uptoptr + 1) == 82 && *(uptoptr + 2) == 0 ||
                       *uptoptr == 77 && *(uptoptr + 1) == 82 && *(uptoptr + 2) == 32 ||
                       *uptoptr == 77 && *(uptoptr + 1) == 82 && *(uptoptr + 2) == 0 ||
                       *uptoptr == 83 && *(uptoptr + 1) == 83 && *(uptoptr + 2) == 32 ||
                       *uptoptr == 83 && *(uptoptr + 1) == 83 && *(uptoptr + 2) == 0 ||
                       *uptoptr == 73 && *(uptoptr + 1) == 82 && *(uptoptr + 2) == 32 ||
                       *uptoptr == 73 && *(uptoptr + 1) == 82 && *(uptoptr + 2) == 0) {
                // RR, PR, MR, SS and IR followed by a space or the end keep the second letter
                // capital in the same way.
                upper = true;
            } else if (*uptoptr == 71 && *(uptoptr + 1) == 68 && (*(uptoptr + 2) == 32 || *(uptoptr + 2) == 0)) {
                // GD is treated the same way, as are NW, NE, SW and SE in the next two branches.
                upper = true;
            } else if (*uptoptr == 78 && (*(uptoptr + 1) == 87 || *(uptoptr + 1) == 69) && (*(uptoptr + 2) == 32 || *(uptoptr + 2) == 0)) {
                upper = true;
            } else if (*uptoptr == 83 && (*(uptoptr + 1) == 87 || *(uptoptr + 1) == 69) && (*(uptoptr + 2) == 32 || *(uptoptr + 2) == 0)) {
                upper = true;
            } else if (*uptoptr >= 192) {
                // The first byte of a UTF-8 letter: the next byte takes the letter's case.
            } else {
                // Any other byte makes the next one lower case.
                upper = false;
            }

            uptoptr = uptoptr + 1;
        }
    }

    /// <summary>
    /// Converts the whole string to proper case.
    /// </summary>
    public unsafe static void ProperCase1(sbyte* changethis, FT06* ft06)
    {
        // Create fields with -1 being length of string.
        Module.ProperCase1(changethis, -1, ft06);
    }

    /// <summary>
    /// This function returns the appropriate code for the element character.
    /// Returns a default of 99.
    /// </summary>
    public static int GetCode(sbyte element, int found)
    {
        // Maps element by its offset from 35: element 48 gives case 13 and code 26, while element
        // 83 gives case 48 and the default 99.
        int num = element;
        switch (num - 35) {
            case 13:
                return 26;
            case 14:
                return 21;
            case 15:
                return 22;
            case 16:
                return 23;
            case 28:
                return 8;
            case 29:
                return 1;
            case 30:
                return 2;
            case 32:
                return 5;
            case 33:
                return 6;
            case 35:
                return 3;
            case 37:
                return 4;
            case 41:
                return 14;
            case 42:
                return 16;
            case 52:
                return 11;
            case 53:
                return 15;
            case 54:
                return 20;
            case 55:
                return 17;
            default:
                return 99;
        }
    }

    public unsafe static void daz(user_word_block* l)
    {
        return;
    }

    public unsafe static void* dbb(me* l, uint p)
    {
        dbq(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    /// <summary>
    /// This function determines if the corrected address is in French.
    /// </summary>
    public unsafe static bool isFrench(ReconstructionInformation* info, FT06* ft06, FT02* ft02, sbyte street_found)
    {
        // A missing or empty string at +36 ends the test with false.
        sbyte* ptr = *(sbyte**)((nint)info + 36);
        if (ptr == null || *ptr == 0) {
            return false;
        }

        // For street_found 0 or 1, the first word tagged 72 and the first tagged 67 are found. If
        // the 67 word comes first, ordered by +4 and then +16, the answer is true without a table
        // lookup.
        if (street_found == 0 || street_found == 1) {
            FT02s* ptr1 = *(FT02s**)ft02;
            FT02s* ptr2 = *(FT02s**)ft02;
            while (ptr1 != null && *(sbyte*)((nint)ptr1 + 20) != 72) {
                ptr1 = *(FT02s**)((nint)ptr1 + 32);
            }

            while (ptr2 != null && *(sbyte*)((nint)ptr2 + 20) != 67) {
                ptr2 = *(FT02s**)((nint)ptr2 + 32);
            }

            if (ptr1 != null && ptr2 != null && (*(int*)((nint)ptr2 + 4) < *(int*)((nint)ptr1 + 4) || *(int*)((nint)ptr2 + 4) == *(int*)((nint)ptr1 + 4) && *(int*)((nint)ptr2 + 16) < *(int*)((nint)ptr1 + 16))) {
                return true;
            }

            // Otherwise the string at +36 is looked up together with the one at +4.
            return LookupFrenchTable(*(sbyte**)((nint)info + 36), *(sbyte**)((nint)info + 4));
        }

        if (street_found == 4 || street_found == 5) {
            // street_found 4 or 5 looks up the string at +32 instead.
            return LookupFrenchTable(*(sbyte**)((nint)info + 32), *(sbyte**)((nint)info + 4));
        }

        // Any other value uses +32 when the +36 string is longer than 6 characters, else +36.
        if (Module.strlen(*(sbyte**)((nint)info + 36)) > 6u) {
            return LookupFrenchTable(*(sbyte**)((nint)info + 32), *(sbyte**)((nint)info + 4));
        }

        return LookupFrenchTable(*(sbyte**)((nint)info + 36), *(sbyte**)((nint)info + 4));
    }

    public unsafe static sbyte* Copy(sbyte* input)
    {
        int length = (int)Module.strlen(input);
        // Storage comes from characterPool rather than dha, so the copy is reclaimed with the pool
        // and not with delete.
        sbyte* result = (sbyte*)TakeFromPool(characterPool, length + 1);
        Module.memcpy(result, input, (uint)length);
        *((byte*)result + length) = 0;

        return result;
    }

    /// <summary>
    /// Returns true when the word has no FT01 entry or its codes contain anything
    /// other than F, A, N or @.
    /// </summary>
    public unsafe static bool dbh(FT19* l, FT02s* words, FT01* ft01)
    {
        FT01s* ptr1 = *(FT01s**)ft01;
        // Finds the FT01 entry whose first int equals the word's int at +4 by following the +52
        // links.
        while (ptr1 != null && *(int*)ptr1 != *(int*)((nint)words + 4)) {
            ptr1 = *(FT01s**)((nint)ptr1 + 52);
        }

        if (ptr1 == null) {
            return true;
        }

        sbyte* ptr = (sbyte*)((nint)ptr1 + 8);
        // An empty code string gives false, as if every code were allowed.
        while (*ptr != 0) {
            if (*ptr != 70 && *ptr != 65 && *ptr != 78 && *ptr != 64) {
                return true;
            }

            ptr = ptr + 1;
        }

        return false;
    }

    public unsafe static ct* dbl(ct* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dbm(ct* l)
    {
        dbs(l);
    }

    public unsafe static mg* dbn(mg* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void dbo(mg* l)
    {
        dbu(l);
    }

    public unsafe static me* dbp(me* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void dbq(me* l)
    {
        dbw(l);
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dbs(ct* l)
    {
        Messages* ptr1 = *(Messages**)l;
        while (ptr1 != null) {
            ptr1 = dby(l, ptr1);
            Module.czm(ptr1);
            Module.delete(ptr1);
            ptr1 = *(Messages**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dbu(mg* l)
    {
        // Each validation entry is taken through dbz; dbx with flag 1 then frees its strings
        // through dah and frees the entry.
        validation_entry* ptr1 = *(validation_entry**)l;
        while (ptr1 != null) {
            ptr1 = dbz(l, ptr1);
            Module.czr(ptr1);

            validation_entry* ptr2 = ptr1;
            if (ptr2 != null) {
                Module.dbx(ptr2, 1u);
            }

            ptr1 = *(validation_entry**)l;
        }

        *(nint*)((nint)l + 16) = 0;
        *(nint*)l = 0;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dbw(me* l)
    {
        user_word_block* ptr1 = *(user_word_block**)l;
        while (ptr1 != null) {
            ptr1 = dca(l, ptr1);
            Module.daz(ptr1);
            Module.delete(ptr1);

            ptr1 = *(user_word_block**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static void* dbx(validation_entry* l, uint p)
    {
        Module.dah(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dcb(output_lines* l)
    {
        return;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dcc(columns* l)
    {
        return;
    }

    public unsafe static void WriteLine(report* l, sbyte* arg)
    {
        // Counts each written line in the int at +8.
        Module.write(*(std.ostream**)((nint)l + 28), arg, (int)Module.strlen(arg));
        Module.endl(*(std.ostream**)((nint)l + 28));
        *(int*)((nint)l + 8) = *(int*)((nint)l + 8) + 1;
    }

    public unsafe static void dch(FT20* l)
    {
        // ddd releases the two column lists and frees their blocks, so these pointers are dead
        // afterwards. The four reports then go through dci with flag 1, and the buffer at +256
        // goes last.
        Module.ddd(*(mm**)((nint)l + 304));
        Module.ddd(*(mm**)((nint)l + 280));

        report* ptr = *(report**)((nint)l + 288);
        if (ptr != null) {
            Module.dci(ptr, 1u);
        }

        report* ptr1 = *(report**)((nint)l + 264);
        if (ptr1 != null) {
            Module.dci(ptr1, 1u);
        }

        report* ptr2 = *(report**)((nint)l + 296);
        if (ptr2 != null) {
            Module.dci(ptr2, 1u);
        }

        report* ptr3 = *(report**)((nint)l + 272);
        if (ptr3 != null) {
            Module.dci(ptr3, 1u);
        }

        Module.delete(*(void**)((nint)l + 256));

        return;
    }

    public unsafe static void* dci(report* l, uint p)
    {
        Module.dce(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static void* dck(mp* l, uint p)
    {
        dda(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    /// <summary>
    /// Performs itoa.  Value is converted as a base-10 number.
    /// </summary>
    public unsafe static void iformat(int value, sbyte* outstr)
    {
        // outstr must hold up to 12 bytes, since "-2147483648" is 11 characters plus the NUL.
        Module.itoa(value, outstr, 10);
    }

    public unsafe static void mem_nopc_cpy(sbyte* pc, sbyte* destination, sbyte* source, int length)
    {
        // With no postal code, source is copied unchanged.
        if (pc == null) {
            Module.memcpy(destination, source, (uint)length);
            return;
        }

        // ptr1 is the first 3 bytes of pc and ptr2 the next 3; each occurrence of either in the
        // copy is replaced by three spaces.
        sbyte* ptr1 = pc;
        sbyte* ptr2 = pc + 3;

        // The scratch copy comes from characterPool and is not freed here.
        sbyte* ptr4 = (sbyte*)Module.TakeFromPool(characterPool, length);
        Module.memset(ptr4, 0, (uint)length);

        Module.memcpy(ptr4, source, (uint)length);
        sbyte* ptr3 = ptr4;
        // Stops before the last two bytes, so every 3-byte window lies inside length. Example: pc
        // K1A0B1 and source "X K1A 0B1" give X followed by eight spaces.
        while ((nuint)ptr3 < (nuint)(ptr4 + length - 2)) {
            if (Module.memcmp(ptr3, ptr1, 3u) == 0) {
                Module.memset(ptr3, 32, 3u);
            }

            if (Module.memcmp(ptr3, ptr2, 3u) == 0) {
                Module.memset(ptr3, 32, 3u);
            }

            ptr3 += 1;
        }

        // The cleaned copy overwrites destination, which must hold length bytes.
        Module.memcpy(destination, ptr4, (uint)length);
    }

    public unsafe static void dcv(FT20* l)
    {
        return;
    }

    public unsafe static mm* dcx(mm* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dcy(mm* l)
    {
        ddc(l);
    }

    public unsafe static mp* dcz(mp* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void dda(mp* l)
    {
        ddg(l);
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void ddc(mm* l)
    {
        columns* ptr1 = *(columns**)l;
        while (ptr1 != null) {
            ptr1 = ddj(l, ptr1);
            Module.dcc(ptr1);
            Module.delete(ptr1);
            ptr1 = *(columns**)l;
        }

        *(nint*)((nint)l + 16) = 0;
        *(nint*)l = 0;
    }

    public unsafe static void ddd(mm* l)
    {
        // When the list has a head, the node that ddj returns is freed and both list fields are
        // cleared. ddi with flag 1 then runs dcy and frees the mm block itself, so the caller must
        // not use l afterwards.
        if (*(nint*)l != 0) {
            columns* ptr = ddj(l, *(columns**)l);
            Module.delete(ptr);
            *(nint*)l = 0;
            *(nint*)((nint)l + 16) = 0;
        }

        mm* ptr1 = l;
        if (ptr1 != null) {
            Module.ddi(ptr1, 1u);
        }
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void ddg(mp* l)
    {
        output_lines* ptr1 = *(output_lines**)l;
        while (ptr1 != null) {
            ptr1 = ddf(l, ptr1);
            Module.dcb(ptr1);
            Module.delete(ptr1);
            ptr1 = *(output_lines**)l;
        }

        *(int*)((nint)l + 4) = 0;
        *(int*)l = 0;
    }

    public unsafe static void* ddi(mm* l, uint p)
    {
        Module.dcy(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void ddk(Overflow* l)
    {
        Module.delete(*(void**)l);
        return;
    }

    public unsafe static GlobalCharPool* ddl(GlobalCharPool* l)
    {
        *(sbyte*)((nint)l + 12) = 0;
        // Starts with a 1,048,576-byte zeroed buffer at +24, the cursor at +32 at its start, the
        // capacity at +0, no overflow list at +40 and a zero count at +16; the storage flag at +12
        // is false.
        void* p = dha(1048576u);
        *(void**)((nint)l + 24) = p;

        Module.memset(*(void**)((nint)l + 24), 0, 1048576u);

        *(nint*)((nint)l + 32) = *(nint*)((nint)l + 24);
        *(int*)l = 1048576;
        *(nint*)((nint)l + 40) = 0;
        *(int*)((nint)l + 16) = 0;

        return l;
    }

    public unsafe static GlobalCharPool* ddl(GlobalCharPool* l, bool storage)
    {
        *(bool*)((nint)l + 12) = storage;
        // A true storage flag creates the pool with no buffer and zero capacity; ClearPool then
        // only drops the overflow list.
        if (storage) {
            *(nint*)((nint)l + 24) = 0;
            *(nint*)((nint)l + 32) = *(nint*)((nint)l + 24);
            *(int*)l = 0;
            *(nint*)((nint)l + 40) = 0;
            *(int*)((nint)l + 16) = 0;
        } else {
            void* p = dha(1048576u);
            *(void**)((nint)l + 24) = p;

            Module.memset(*(void**)((nint)l + 24), 0, 1048576u);

            *(nint*)((nint)l + 32) = *(nint*)((nint)l + 24);
            *(int*)l = 1048576;
            *(nint*)((nint)l + 40) = 0;
            *(int*)((nint)l + 16) = 0;
        }

        return l;
    }

    public unsafe static void ddm(GlobalCharPool* l)
    {
        // Frees the buffer and clears the field, so a second call does nothing.
        if (*(nint*)((nint)l + 24) != 0) {
            Module.delete(*(void**)((nint)l + 24));
            *(nint*)((nint)l + 24) = 0;
            return;
        }
    }

    public unsafe static void ClearPool(GlobalCharPool* l)
    {
        // Three cases: no overflow list and a false flag resets the cursor and zeroes the buffer;
        // an overflow list with a false flag rebuilds a larger buffer; a true flag only drops the
        // overflow list.
        if (*(nint*)((nint)l + 40) != 0 || *(byte*)((nint)l + 12) != 0) {
            if (*(byte*)((nint)l + 12) == 0) {
                ne* ptr1 = *(ne**)((nint)l + 40);
                if (ptr1 != null) {
                    Module.ddp(ptr1, 1u);
                }

                // The new capacity grows by three bytes for each unit counted at +16; 1,048,576
                // with a count of 1,000 becomes 1,051,576, and the new buffer starts zeroed.
                Module.delete(*(void**)((nint)l + 24));
                *(int*)l = *(int*)l + *(int*)((nint)l + 16) * 3;
                void* p = dha(*(uint*)l);
                *(void**)((nint)l + 24) = p;

                Module.memset(*(void**)((nint)l + 24), 0, *(uint*)l);

                *(nint*)((nint)l + 32) = *(nint*)((nint)l + 24);
                *(int*)((nint)l + 16) = 0;
                *(nint*)((nint)l + 40) = 0;
            } else {
                ne* ptr2 = *(ne**)((nint)l + 40);
                if (ptr2 != null) {
                    Module.ddp(ptr2, 1u);
                }

                *(int*)((nint)l + 16) = 0;
                *(nint*)((nint)l + 40) = 0;
            }
        } else {
            *(nint*)((nint)l + 32) = *(nint*)((nint)l + 24);
            // Reuse without growth: the cursor returns to the start and the whole capacity is
            // cleared.
            Module.memset(*(void**)((nint)l + 24), 0, *(uint*)l);
        }
    }

    public unsafe static void* ddp(ne* l, uint p)
    {
        Module.ddr(l);

        if ((p & 1u) != 0u) {
            Module.delete(l);
        }

        return l;
    }

    public unsafe static ne* ddq(ne* l)
    {
        *(int*)l = 0;
        *(int*)((nint)l + 4) = 0;
        *(int*)((nint)l + 8) = 0;

        return l;
    }

    public unsafe static void ddr(ne* l)
    {
        Module.ddt(l);
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void ddt(ne* l)
    {
        // Each Overflow node's buffer is freed by ddk before the node itself is freed.
        Overflow* ptr1 = *(Overflow**)l;
        while (ptr1 != null) {
            ptr1 = Module.ddu(l, ptr1);
            Module.ddk(ptr1);
            Module.delete(ptr1);
            ptr1 = *(Overflow**)l;
        }

        *(nint*)((nint)l + 16) = 0;
        *(nint*)l = 0;
    }

    public unsafe static Translators* ddv(Translators* l, sbyte* translatefile)
    {
        // Builds the translator from translatefile through LoadTranslators; ddw later frees its
        // two buffers.
        LoadTranslators(l, translatefile);

        return l;
    }

    public unsafe static void ddw(Translators* l)
    {
        Module.delete(*(void**)l);
        Module.delete(*(void**)((nint)l + 8));
        return;
    }

    /// <summary>
    /// This takes the normal input string and turns it into a string
    /// that works for the tree.  It is important that anything removed
    /// from the string is filled in with characters that do not process
    /// in the tree.
    /// 
    /// X = Bad Character
    /// A-Z = A
    /// a-z = A (on purpose)
    /// 0-9 = 9
    /// </summary>
    public unsafe static sbyte* deb(sbyte* inpstr)
    {
        int i = 0;

        // A 256-entry table maps every byte value: 88 by default, letters of both cases to 65,
        // digits to 57, and space to itself.
        sbyte* ptr1 = (sbyte*)Module.dha(256u);
        Module.memset(ptr1, 88, 256u);

        Module.memset(ptr1 + 97, 65, 26u);

        Module.memset(ptr1 + 65, 65, 26u);

        Module.memset(ptr1 + 48, 57, 10u);

        Module.memset(ptr1 + 32, 32, 1u);

        // The result is a new buffer the caller frees. Each input byte is read unsigned, so bytes
        // above 127 index the table and map to the default; "Ab 1-" becomes "AA 9X".
        sbyte* ptr2 = (sbyte*)Module.dha(Module.strlen(inpstr) + 1u);
        for (; i < Module.strlen(inpstr); i += 1) {
            *(sbyte*)(ptr2 + i) = *(sbyte*)(ptr1 + (byte)*(sbyte*)(inpstr + i));
        }

        *(sbyte*)(ptr2 + i) = 0;
        Module.dhf(ptr1);

        return ptr2;
    }

    /// <summary>
    /// This function sets a bit in the bit string of characters.
    /// </summary>
    public unsafe static void setbits(sbyte* bit_string, int string_size, int set_bit)
    {
        // Bits are numbered from 1, most significant first: bit 1 gives byte 0 with mask 0x80, and
        // bit 10 gives byte 1 with mask 0x40. Bit 0 computes a shift of 8, whose bit falls outside
        // the byte, so nothing changes.
        uint loc = (uint)((set_bit - 1) / 8);
        // A bit past the string's last byte is ignored.
        if ((int)loc >= string_size) {
            return;
        }

        uint bit = (uint)(set_bit - loc * 8);
        *(sbyte*)(bit_string + loc) = (sbyte)(1 << (int)(8 - bit) | *(sbyte*)(bit_string + loc));
    }

    /// <summary>
    /// This function takes a string and trims the spaces off both ends.
    /// </summary>
    public unsafe static void trim(sbyte* cptr)
    {
        sbyte* ptr = cptr;

        /* Remove leading spaces */
        while (ptr != null && *ptr == 32) {
            // Each leading space is removed by shifting the rest of the string, NUL included, one
            // byte left.
            Module.memcpy(ptr, ptr + 1, Module.strlen(ptr) + 1u);
        }

        // Trailing spaces become NULs from the end, stopping at the first byte, so a one-character
        // string is kept.
        ptr = ptr + Module.strlen(ptr) - 1;

        /* Remove trailing spaces */
        while (*ptr == 32 && (nuint)ptr > (nuint)cptr) {
            *ptr = 0;
            ptr -= 1;
        }
    }

    /// <summary>
    /// Inline function for deciding if two GUIDs are identical.
    /// </summary>
    public unsafe static int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        int result;
        // Compares the 16 bytes as four ints and gives 1 or 0, the same answer IsEqualGUID gets
        // from memcmp.
        if (*(int*)rguid1 == *(int*)rguid2 && *(int*)((nint)rguid1 + 4) == *(int*)((nint)rguid2 + 4) && *(int*)((nint)rguid1 + 8) == *(int*)((nint)rguid2 + 8) && *(int*)((nint)rguid1 + 12) == *(int*)((nint)rguid2 + 12)) {
            result = 1;
        } else {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Is checking two GUIDs to see if they are the same.
    /// </summary>
    public unsafe static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        return Module.memcmp(rguid1, rguid2, 16u) == 0 ? 1 : 0;
    }

    public unsafe static int ocslen(ushort* x)
    {
        return Module.lstrlenW(x);
    }

    /// <summary>
    /// Returns the position of the next character.
    /// </summary>
    public unsafe static ushort* CharNextO(ushort* lp)
    {
        nint result;
        // Advances one UTF-16 unit, 2 bytes; at the terminator it stays put, so loops cannot run
        // past the end.
        if (*lp != 0) {
            result = (nint)lp + 2;
        } else {
            result = (nint)lp;
        }

        return (ushort*)result;
    }

    public unsafe static int def(ATL.CComCriticalSection* l)
    {
        // Waits until the section is owned and reports 0; dgy sets its locked flag on that result.
        Module.EnterCriticalSection((_RTL_CRITICAL_SECTION*)l);
        return 0;
    }

    public unsafe static int deg(ATL.CComCriticalSection* l)
    {
        Module.LeaveCriticalSection((_RTL_CRITICAL_SECTION*)l);
        return 0;
    }

    public static int deh()
    {
        // Wraps a Win32 error code as a failure HRESULT: low 16 bits, facility 7, high bit set, so
        // 5 gives 0x80070005. 0 and values already negative as an int come back unchanged.
        uint num = Module.GetLastError();
        if ((int)num <= 0) {
            return (int)num;
        }

        return (int)(num & 65535 | 458752 | 2147483648u);
    }

    public unsafe static ATL.CComBSTR* dei(ATL.CComBSTR* l)
    {
        *(int*)l = 0;

        return l;
    }

    public unsafe static ushort* dej(ATL.CComBSTR* l)
    {
        return *(ushort**)l;
    }

    public unsafe static ushort** dek(ATL.CComBSTR* l)
    {
        return (ushort**)l;
    }

    public unsafe static uint del(int* p)
    {
        // Returns the incremented value as unsigned; det uses it for the module lock count at +8.
        int num = Module.InterlockedIncrement(p);
        return (uint)num;
    }

    public unsafe static uint dem(int* p)
    {
        int num = Module.InterlockedDecrement(p);
        return (uint)num;
    }

    /// <summary>
    /// Helper for registering DLL server.
    /// </summary>
    public unsafe static int den(ATL.CAtlComModule* l, int bRegTypeLib, _GUID* pCLSID)
    {
        // Forwards to dfj with the module viewed as its _ATL_COM_MODULE70 layout and passes the
        // result back.
        int num = dfj((ATL._ATL_COM_MODULE70*)l, bRegTypeLib, pCLSID);
        return num;
    }

    public unsafe static int deo(ATL.CAtlComModule* l, int bRegTypeLib, _GUID* pCLSID)
    {
        int num = dfk((ATL._ATL_COM_MODULE70*)l, bRegTypeLib, pCLSID);
        return num;
    }

    public unsafe static ATL.CAtlModule* deq(ATL.CAtlModule* l)
    {
        // dex clears the critical section at +4 + 12, which is +16 of the module, the same address
        // csf initializes below.
        dex((ATL._ATL_MODULE70*)((nint)l + 4));
        *(int*)((nint)l + 4) = 36;
        *(int*)((nint)l + 12) = 0;
        *(int*)((nint)l + 8) = 0;
        // Stores the module in the static AtlModule.
        AtlModule = l;

        // A critical section that fails to initialize is recorded in CriticalSectionFailed, so that
        // dgf can refuse process attach.
        if (Module.csf((ATL.CComCriticalSection*)((nint)l + 16)) < 0) {
            CriticalSectionFailed = true;
        }

        *(int*)((nint)l + 40) = 0;

        return l;
    }

    public unsafe static void des(ATL.CAtlModule* l)
    {
        Module.der(l);
        return;
    }

    public unsafe static int det(ATL.CAtlModule* l)
    {
        // The lock count at +8 changes atomically here; deu decreases it and dev reads it without
        // a lock.
        uint num = Module.del((int*)((nint)l + 8));
        return (int)num;
    }

    public unsafe static int deu(ATL.CAtlModule* l)
    {
        uint num = Module.dem((int*)((nint)l + 8));
        return (int)num;
    }

    public unsafe static int dev(ATL.CAtlModule* l)
    {
        return *(int*)((nint)l + 8);
    }

    public unsafe static ATL._ATL_MODULE70* dex(ATL._ATL_MODULE70* l)
    {
        Module.cse((ATL.CComCriticalSection*)((nint)l + 12));
        return l;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public unsafe static ATL.CRegKey* dey(ATL.CRegKey* l)
    {
        *(int*)l = 0;

        return l;
    }

    public unsafe static ATL.CRegKey* dey(ATL.CRegKey* l, HKEY__* hKey)
    {
        *(HKEY__**)l = hKey;

        return l;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dez(ATL.CRegKey* l)
    {
        Module.dfc(l);

        return;
    }

    public unsafe static HKEY__* dfa(ATL.CRegKey* l)
    {
        return *(HKEY__**)l;
    }

    public unsafe static int dfb(ATL.CRegKey* l, sbyte* lpszSubKey)
    {
        int num = Module.RegDeleteKeyA(*(HKEY__**)l, lpszSubKey);
        return num;
    }

    public unsafe static int dfc(ATL.CRegKey* l)
    {
        int num = 0;
        // Closes only a set key and clears it, so a second call returns 0 without another
        // RegCloseKey.
        if (*(int*)l != 0) {
            num = Module.RegCloseKey(*(HKEY__**)l);
            *(int*)l = 0;
        }

        return num;
    }

    /// <summary>
    /// Returns the index where the file name portion of the specified path starts.
    /// </summary>
    public unsafe static uint dfe(ushort* lpszPathName)
    {
        // A null path gives 0.
        if (lpszPathName == null) {
            return 0u;
        }

        ushort* ptr = lpszPathName;
        ushort* ptr1 = lpszPathName;
        // Remembers the position after the last backslash, slash or colon, counted in UTF-16
        // units. Example: C:\dir\file.txt gives 7, and C:file gives 2.
        while (*ptr != 0) {
            ushort* ptr2 = CharNextO(ptr);
            if (*ptr == 92 || *ptr == 47 || *ptr == 58) {
                ptr1 = ptr2;
            }

            ptr = ptr2;
        }

        return (uint)(ptr1 - lpszPathName);
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dfh(ATL.du* l)
    {
        dfv((ATL.gs*)l);

        return;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dfm(ATL.dv* l)
    {
        dga((ATL.gt*)l);

        return;
    }

    /// <summary>
    /// Destructor.
    /// </summary>
    public unsafe static void dfs(CWinDrqModule* l)
    {
        dge((ATL.nm*)l);
        return;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public unsafe static ATL.du* dfu(ATL.du* l)
    {
        dgm((ATL.gs*)l);

        return l;
    }

    public unsafe static ITypeLib* dfw(ATL.gs* l)
    {
        return *(ITypeLib**)l;
    }

    public unsafe static ITypeLib** dfx(ATL.gs* l)
    {
        return (ITypeLib**)l;
    }

    public unsafe static ATL.jb* dfy(ATL.gs* l)
    {
        return *(ATL.jb**)l;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public unsafe static ATL.dv* dfz(ATL.dv* l)
    {
        dgn((ATL.gt*)l);

        return l;
    }

    public unsafe static ICatRegister** dgb(ATL.gt* l)
    {
        return (ICatRegister**)l;
    }

    public unsafe static ATL.jc* dgc(ATL.gt* l)
    {
        return *(ATL.jc**)l;
    }

    public unsafe static int dgf(ATL.nm* l, uint dwReason, void* __unnamed001)
    {
        int result;
        // On process attach, reason 1, a critical section that failed in deq makes the call return
        // 0; every other case returns 1.
        if (dwReason == 1 && CriticalSectionFailed) {
            result = 0;
        } else {
            result = 1;
        }

        return result;
    }

    public unsafe static int dgh(ATL.nm* l, _GUID* rclsid, _GUID* riid, void** ppv)
    {
        CWinDrqModule* module = (CWinDrqModule*)l;
        int num = dgo((ATL.nm*)module, rclsid, riid, ppv);
        return num;
    }

    public unsafe static int dgi(ATL.nm* l, int bRegTypeLib)
    {
        int num;
        CWinDrqModule* module = (CWinDrqModule*)l;
        // Registers through dgs, which returns 0 through dgv, then the object map through dgq; a
        // negative result from the first step skips the second.
        num = dgs((ATL.nn*)module);

        if (num >= 0) {
            num = dgq((ATL.nn*)module, bRegTypeLib, (ATL.du.__ATL_OBJMAP_ENTRY70*)null);
        }

        return num;
    }

    public unsafe static int dgj(ATL.nm* l, int bUnRegTypeLib)
    {
        int num;
        CWinDrqModule* module = (CWinDrqModule*)l;
        // Unregisters the object map first and calls dgt only when that succeeds.
        num = dgr((ATL.nn*)module, bUnRegTypeLib, (ATL.du.__ATL_OBJMAP_ENTRY70*)null);

        if (num >= 0) {
            num = dgt((ATL.nn*)module);
        }

        return num;
    }

    public unsafe static void dgl(ATL.nn* l)
    {
        Module.des((ATL.CAtlModule*)l);
        return;
    }

    public unsafe static ATL.gs* dgm(ATL.gs* l)
    {
        *(int*)l = 0;

        return l;
    }

    public unsafe static ATL.gt* dgn(ATL.gt* l)
    {
        *(int*)l = 0;

        return l;
    }

    public unsafe static int dgs(ATL.nn* l)
    {
        int num = dgv(1);
        return num;
    }

    public unsafe static int dgt(ATL.nn* l)
    {
        int num = dgv(0);
        return num;
    }

    public static int dgv(int __unnamed000)
    {
        // Returns 0 whatever its argument, so dgs and dgt report success.
        return 0;
    }

    public unsafe static ATL.dw* dgw(ATL.dw* l, ATL.CComCriticalSection* cs, bool bInitialLock)
    {
        *(ATL.CComCriticalSection**)l = cs;
        *(sbyte*)((nint)l + 4) = 0;

        // The lock object keeps the critical section at +0 and a locked flag at +4 that starts
        // clear; a failed initial lock is passed to csd.
        if (bInitialLock) {
            int result = dgy(l);

            if (result < 0) {
                Module.csd(result);
            }
        }

        return l;
    }

    public unsafe static void dgx(ATL.dw* l)
    {
        // Unlocks only when the flag shows the lock is held, so an object that never locked
        // releases nothing.
        if (*(byte*)((nint)l + 4) != 0) {
            dgz(l);

            return;
        }
    }

    public unsafe static int dgy(ATL.dw* l)
    {
        // The flag is set only after def succeeds.
        int num = Module.def(*(ATL.CComCriticalSection**)l);
        int result;
        if (num < 0) {
            result = num;
        } else {
            *(sbyte*)((nint)l + 4) = 1;
            result = 0;
        }

        return result;
    }

    public unsafe static void dgz(ATL.dw* l)
    {
        // Leaves the section and clears the flag, so a later dgx does not leave it twice.
        Module.deg(*(ATL.CComCriticalSection**)l);
        *(sbyte*)((nint)l + 4) = 0;
        return;
    }
}
