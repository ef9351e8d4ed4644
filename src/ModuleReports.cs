// The native core's reports.
internal partial class Module
{
    public unsafe static void dcl(FT20* l, FT00* ft00, int optimize, sbyte runtype, sbyte rural)
    {
    }

    public unsafe static void dcw(FT20* l, FT00* ft00)
    {
    }

    public unsafe static void dce(report* l)
    {
    }
}
