/*
 * Lists Win32_CDROMDrive instances through BaseWmiObjectCollection. It supplies the WMI class name
 * and, when a drive letter is selected, a WQL condition on Name. The indexer searches the drives
 * already held in the collection.
 */
using System.Management;
using System.Text;

namespace Sage.Instrumenting.Class
{
	public class Win32_CDROMDriveCollection : BaseWmiObjectCollection<Win32_CDROMDrive>
	{
		#region Member Vars

		private string m_selectedDriveLetter;

		#endregion

		private readonly string m_wmiClassName = "Win32_CDROMDrive";

		#region .ctors

		public Win32_CDROMDriveCollection()
		{
		}

		/// <summary>
		/// The value is normalized to a drive letter, as the SelectedDriveLetter setter does.
		/// </summary>
		public Win32_CDROMDriveCollection(string pathOrDriveLetter)
		{
			m_selectedDriveLetter = InstrumentingIOFuncts.GetDriveLetter(pathOrDriveLetter);
		}
		#endregion

		/// <summary>
		/// Normalizes the argument with InstrumentingIOFuncts.GetDriveLetter and returns the first
		/// drive whose lower-cased Name equals it. Null or empty input, or no match, gives null.
		/// </summary>
		public Win32_CDROMDrive this[string pathOrDriveLetter]
		{
			get
			{
				if (string.IsNullOrEmpty(pathOrDriveLetter))
				{
					return null;
				}

				pathOrDriveLetter = InstrumentingIOFuncts.GetDriveLetter(pathOrDriveLetter);

				foreach (Win32_CDROMDrive drive in this)
				{
					if (!string.IsNullOrEmpty(drive.Name) && drive.Name.ToLower() == pathOrDriveLetter)
					{
						return drive;
					}
				}

				return null;
			}
		}

		public bool DoesPathMapToCDROMDevice(string fullPath)
		{
			return this[fullPath] != null;
		}

		#region Properties
		public string SelectedDriveLetter
		{
			get
			{
				return m_selectedDriveLetter;
			}

			set
			{
				m_selectedDriveLetter = InstrumentingIOFuncts.GetDriveLetter(value);
			}
		}
		#endregion

		protected override string ClassName
		{
			get
			{
				return m_wmiClassName;
			}
		}

		/// <summary>
		/// Returns an empty string when no letter is selected. Otherwise backslashes are doubled
		/// and single quotes escaped for the quoted WQL literal, so D: gives Name='D:'.
		/// </summary>
		protected override string ConditionClause
		{
			get
			{
				StringBuilder condition = new StringBuilder();
				
				if (!string.IsNullOrEmpty(this.SelectedDriveLetter))
				{	
					string escapedDriveLetter = this.SelectedDriveLetter.Replace("\\", "\\\\").Replace("'", "\\'");
					condition.Append($"Name='{escapedDriveLetter}'");
				}

				return condition.ToString();
			}
		}
	}
}
