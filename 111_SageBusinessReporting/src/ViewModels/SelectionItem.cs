/*
 * Holds an identifier string paired with its description text.
 */
namespace Sage.Business.Reporting.ViewModels
{
    public class SelectionItem
    {
        public string ID { get; set; }
        public string Description { get; set; }
    }
}
