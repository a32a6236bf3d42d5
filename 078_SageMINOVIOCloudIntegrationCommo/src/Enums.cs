/*
 * Two enumerations numbered from one: category usage (always or never) and six cost kinds.
 */
namespace Sage.MINOVIO.CloudIntegration.Common
{
    public enum CategoryUsage
    {
        Always = 1,
        Never = 2,
    }

    public enum CostType
    {
        Labor = 1,
        Material = 2,
        Subcontract = 3,
        Equipment = 4,
        Overhead = 5,
        Other = 6,
    }
}
