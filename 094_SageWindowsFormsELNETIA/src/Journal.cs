/*
 * Plain data holder implementing IJournal, carried through the wizard's working set under the
 * IJournal key. Strings start empty, Settings starts null and Status starts at the enum's default
 * value until a page assigns them.
 */
using System;
using System.Drawing.Printing;
using Sage.Business.ELNETIA;


namespace Sage.Windows.Forms.ELNETIA
{
	#region Journal Class
	public class Journal : IJournal
	{
    /// <summary>
    /// The journal page sets this to null when the user chooses saving to a file, and to the print
    /// dialog's settings when the user chooses printing.
    /// </summary>
    private PrinterSettings _settings = null;
    private JournalStatus _status;
    private String _dataType = String.Empty;
    private String _title = String.Empty;
    private String _criteriaDescription = String.Empty;
    private String _filePath = String.Empty;

		public Journal()
		{
		}

    #region Properties
    public String DataType
    {
      get { return (_dataType); }
      set { _dataType = value; }
    }

    public String Title
    {
      get { return (_title); }
      set { _title = value;  }
    }

    public String FilePath
    {
      get { return (_filePath); }
      set { _filePath = value; }
    }

    public PrinterSettings Settings
    {
      get { return _settings; }
      set { _settings = value; }
    }

    public String CriteriaDescription
    {
      get { return (_criteriaDescription); }
      set { _criteriaDescription = value; }
    }

    public JournalStatus Status
    {
      get { return _status; }
      set { _status = value; }
    }
    #endregion
	}
	#endregion
}
