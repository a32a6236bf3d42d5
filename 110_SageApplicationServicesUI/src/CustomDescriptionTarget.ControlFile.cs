using Sage.Activation;

namespace Sage.ApplicationServices.UI
{
	internal partial class CustomDescriptionTarget
	{
		/// <summary>
		/// The control file of the company data folder that the data connection is open on.
		/// </summary>
		private Interop.tsGoldControlFile.ICustomDescriptions ControlFile
		{
			get
			{
				if (_controlFile == null)
				{
					if (_dataConnection == null)
					{
						SetDataFolder(null);
					}

					_controlFile = (Interop.tsGoldControlFile.ICustomDescriptions)TypeFactory.CreateCOMComponent(CONTROLFILE_PROGID);
					_controlFile.DataConnection = _dataConnection;
				}

				return _controlFile;
			}
		}
	}
}
