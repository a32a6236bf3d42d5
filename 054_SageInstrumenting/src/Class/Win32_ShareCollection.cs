using System;

using System.Management;

namespace Sage.Instrumenting.Class
{
	/// <summary>
	/// Win32_ShareCollection manages a collection of Win32_Share management objects.  When calling fetch, only properties
	/// marked with a ParseValueAttribute are parsed from the management object.
	/// </summary>
	public class Win32_ShareCollection : BaseWmiObjectCollection<Win32_Share>
	{
		#region public constructors

		public Win32_ShareCollection() { }

		/// <summary>
		/// Creates a collection and sets up a condition clause built from the sharename.
		/// </summary>
		/// <param name="shareName"></param>
		public Win32_ShareCollection(string shareName)
		{
			m_conditionClause = shareName;
		}

		#endregion

		#region protected properties

		/// <summary>
		/// This is the inherited condition clause.  It create the 'WHERE' statement that allows the fetch method to narrow in on one or more
		/// specific instances to instantiate.  If this method returns a NULL string then the fetch is for all instances.  Otherwise, it is for only certain.
		/// </summary>
		protected override string ConditionClause
		{
			get {
					if (string.IsNullOrEmpty(m_conditionClause) == false)
					{
						// Backslashes are escaped before quotes so the added escapes are not
						// doubled; for example C$ gives Name = 'C$'.
						return String.Format("Name = '{0}'", m_conditionClause.Replace("\\", "\\\\").Replace("'", "\\'"));
					}
					else
					{
						return null;
					}
				}
		}

		/// <summary>
		/// This is the inherited class name property.  It returns the value that should be used as part of the WMI column indicator to
		/// perform the WMI search.  In this case it is the same as this object and is 'Win32_Share'.
		/// </summary>
		protected override string ClassName
		{
			get { return m_wmiClassName; }
		}

		#endregion

		#region public methods
		/// <summary>
		/// This method is a local delete method that calls the actual Win32_Share object's delete method.  If the delete succeeds,
		/// the share is also removed from the collection.
		/// </summary>
		/// <param name="share"></param>
		/// <returns></returns>
		public bool DeleteShare(Win32_Share share)
		{
			if (share.Delete() == Win32_Share.MethodStatus.Success)
			{
				// The share may have come from another collection, so removal is skipped when it
				// is not held here.
				if (this.Contains(share) == true)
				{
					this.Remove(share);
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Creates a new share.  The default share type is 'DiskDrive' and not 'DiskDriveAdmin'.  If you want an administration
		/// share, use the proper overload.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		public Win32_Share CreateShare(string name, string description, string path)
		{
			return CreateShare(name, description, path, Win32_Share.ShareType.DiskDrive);
		}

		/// <summary>
		/// Creates a new share.  It then searches for the share and returns the matching WMI object,
		/// or null if the share could not be created or found.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="path"></param>
		/// <param name="shareType"></param>
		/// <returns></returns>
		public Win32_Share CreateShare(string name, string description, string path, Win32_Share.ShareType shareType)
		{
			try
			{
				// Uses the static class, not an instance, because Create is a class method that
				// makes a new share.
				ManagementClass mc = new ManagementClass(this.ClassName);
				ManagementBaseObject inParams = mc.GetMethodParameters("Create");

				inParams["Description"] = description;
				inParams["Name"] = name; // Alias
				inParams["Path"] = path; // Actual Path
				// The provider expects the type as a uint, so the enum is converted explicitly.
				inParams["Type"] = (uint)shareType;

				ManagementBaseObject outParams = mc.InvokeMethod("Create", inParams, null);

				if ((Win32_Share.MethodStatus)outParams.Properties["ReturnValue"].Value == Win32_Share.MethodStatus.Success)
				{
					// now search for the share
					Win32_ShareCollection newSearchShare = new Win32_ShareCollection(name);
					newSearchShare.SafeFetch();

					if (newSearchShare.Count > 0)
					{
						// The first match is added here and returned, so the caller and this
						// collection share the same object.
						this.Add(newSearchShare[0]);
						return newSearchShare[0];
					}

					// failure
					return null;
				}

				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		#endregion

		#region private members

		private string m_conditionClause;
		private string m_wmiClassName = "Win32_Share";
		#endregion
	}
}
