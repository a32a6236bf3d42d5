/*
 * Supplies the EQ application abbreviation with the EquipmentCost and System resource strings.
 */
namespace Sage.MINOVIO.CloudIntegration.Common
{
    internal static class EQS
    {
        public static string ApplAbbr { get { return "EQ"; } }
        public static string Application { get { return StringResource.EquipmentCost; } }
        public static string FileType { get { return StringResource.System; } }
    }
}
