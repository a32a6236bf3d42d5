using Sage.GoldInterop;

namespace Sage.ApplicationServices.Security
{
	/// <summary>
	/// An application of the suite, by abbreviation, and its registration.
	/// </summary>
	public class tsApplicationInfo
	{
		public tsApplicationInfo(string appAbbreviation)
		{
			AppAbbreviation = appAbbreviation;
		}

		public string AppAbbreviation { get; private set; }

		/// <summary>The name the suite is registered to.</summary>
		public string RegistrationName()
		{
			MINOVIOApplicationInfo info = new MINOVIOApplicationInfo();
			info.GetClientDataFromServer();
			return info.RegistrationName;
		}
	}
}
