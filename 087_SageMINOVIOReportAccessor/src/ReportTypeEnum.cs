/*
 * Classifies report types; UndefinedType sits apart from the zero-based kinds.
 */
namespace Sage.MINOVIO.ReportAccessor
{
    public enum ReportTypeEnum
    {
        UndefinedType = 9999,
        Solvinor = 0,
        Special = 1,
        Crystal = 2
    }
}
