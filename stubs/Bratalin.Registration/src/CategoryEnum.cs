// Stand-in for the forms vendor's registration API.
namespace Sage.MINOVIO.IxteDex
{
    public enum CategoryEnum
    {
        HR
    }
}
