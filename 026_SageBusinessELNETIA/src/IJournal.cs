using System.Drawing.Printing;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// Status of a journal after printing or saving; NotStarted is the default value.
	/// </summary>
	public enum JournalStatus
	{
		NotStarted,
		SuccessfullyPrinted,
		SuccessfullySaved,
		FailedToPrint,
		FiledToSave
	}
	/// <summary>
	/// Summary description for IJournal.
	/// </summary>
	public interface IJournal
	{
		/// <summary>
		/// Get the Printer Settings object that the native COM26 Journal printer control will accept.
		/// </summary>
		PrinterSettings Settings
		{
			// Settings passed to the journal printer control.
			get; set;
		}
		/// <summary>
		/// Get or set the file path where the Journal data is to be saved.
		/// </summary>
		string FilePath
		{
			get; set;
		}
		/// <summary>
		/// Get or set the DataType - Journal, Extract, or Database Consistency Report.
		/// </summary>
		string DataType
		{
			get; set;
		}
		/// <summary>
		/// Get or set the title that will print on the Journal.
		/// </summary>
		string Title
		{
			get; set;
		}
		/// <summary>
		/// Get or set the description of the selection criteria used to generate this Journal.
		/// </summary>
		string CriteriaDescription
		{
			get; set;
		}
		/// <summary>
		/// Get or set the Journal status flag.
		/// </summary>
		JournalStatus Status
		{
			get; set;
		}
	}
}
