// Stand-in for the client of the API licence server (VelreLor.API_Entitlement.LicenseValidator), which is
// not available here. Like any stand-in for a licence server it always refuses: Validate answers false for
// every API and licence, so no API object is ever marked in use; ClearAPIObjectInUse clears the marker.
namespace VelreLor.API_Entitlement
{
	public static class LicenseValidator
	{
		private static string _apiObjectInUse;

		/// <summary>The API whose object holds a licence, or null when none does.</summary>
		public static string APIObjectInUse
		{
			get { return _apiObjectInUse; }
		}

		/// <summary>
		/// Asks the licence server whether the licence lets an object of that API be used; a granted
		/// licence marks the object in use. The server can't be reached here, so the answer is no.
		/// </summary>
		public static bool Validate(string apiName, string apiLicense)
		{
			return false;
		}

		public static void ClearAPIObjectInUse()
		{
			_apiObjectInUse = null;
		}
	}
}
