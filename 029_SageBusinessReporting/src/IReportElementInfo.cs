/*
 * Declares the contract for one report menu entry: a sub-menu name, title, ID, file path and
 * activity id, each readable and writable as a string.
 */
namespace Sage.Business.Reporting
{
	public interface IReportElementInfo
	{
		#region Properties

        string SubMenu
        {
            get;
            set;
        }

        string Title
        {
            get;
            set;
        }

        string ID
        {
            get;
            set;
        }

        string FilePath
        {
            get;
            set;
        }

        string ActivityId
        {
            get;
            set;
        }
		#endregion
    }
}
