/*
 * Supplies the EQ application abbreviation with the EquipmentCost and Master resource strings.
 */
namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal static class EQM
    {
        public static string ApplAbbr { get { return "EQ"; } }
        public static string Application { get { return StringResource.EquipmentCost; } }
        public static string FileType { get { return StringResource.Master; } }
    }
}
