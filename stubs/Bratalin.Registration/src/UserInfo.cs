// Stand-in for the forms vendor's registration API: the company being registered.
namespace Sage.MINOVIO.IxteDex
{
    public class UserInfo
    {
        public string CompanyName { get; set; }
        public string Ein { get; set; }
        public string CustomerIdentifier { get; set; }
    }
}
