/*
 * Supplies the PR application abbreviation with the Payroll and System resource strings.
 */
namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal static class PRS
    {
        public static string ApplAbbr { get { return "PR"; } }
        public static string Application { get { return StringResource.Payroll; } }
        public static string FileType { get { return StringResource.System; } }
    }
}
