// Stand-in for the forms vendor's registration API: what a registration asks for.
namespace Sage.MINOVIO.IxteDex
{
    public class UserRegCode
    {
        public int Month { get; set; }
        public int Year { get; set; }
        public char State1 { get; set; }
        public char State2 { get; set; }
        public char State3 { get; set; }
        public CompanyTierEnum CompanyTier { get; set; }
        public EmployeeTierEnum EmployeeTier { get; set; }
        public int FileOptEfile { get; set; }
        public int FileOptPrint { get; set; }
        public int PlainPaper { get; set; }
        public int CatFederal { get; set; }
        public int CatState { get; set; }
        public int CatW2 { get; set; }
        public int Cat1099 { get; set; }
        public int CatHumanResources { get; set; }
    }
}
