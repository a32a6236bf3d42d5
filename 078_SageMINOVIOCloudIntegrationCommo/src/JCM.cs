/*
 * Supplies the JC application abbreviation with the JobCost and Master resource strings.
 */
namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal static class JCM
    {
        public static string ApplAbbr { get { return "JC"; } }
        public static string Application { get { return StringResource.JobCost; } }
        public static string FileType { get { return StringResource.Master; } }
    }
}
