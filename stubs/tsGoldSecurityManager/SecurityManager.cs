// Stand-in for the product's security manager COM server (ProgID tsGoldSecurityManager.SecurityManager),
// which is not available here. It checks users against the installation's security settings, a keyed
// value set under the application data folder (Registry\Security\Security.xml, see
// Sage.Configuration.DataRegistry):
//   section "Security", key "Enabled": "false" switches security off; when absent, security is on;
//   section "Users", key <user ID>: the SHA1 hash (Sage.Security.Cryptography.Hasher) of the password;
//   section "Access", key "<user ID>|<resource type>|<resource>": "true" lets the user use the resource.
// The login lasts for the process, as the COM server's did for its clients: every instance sees it.
using System;
using System.Runtime.InteropServices;
using Interop.tsAuthInterfaces;
using Sage.Configuration;
using Sage.Security.Cryptography;

namespace tsGoldSecurityManager
{
	[ProgId("tsGoldSecurityManager.SecurityManager")]
	[ClassInterface(ClassInterfaceType.None)]
	public class SecurityManager : ISecurity, IClientID
	{
		private static string _loggedInUser;
		private string _clientId;

		private static IKeyedValues Settings
		{
			get { return DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security"); }
		}

		public string ClientID
		{
			get { return _clientId; }
			set { _clientId = value; }
		}

		public bool IsSecurityEnabled()
		{
			return !string.Equals(Settings.GetValue("Security", "Enabled"), "false", StringComparison.OrdinalIgnoreCase);
		}

		public bool IsAuthenticated()
		{
			return _loggedInUser != null;
		}

		public bool IsAccessAllowed(string resource, string resourceType)
		{
			string user = _loggedInUser;
			return user != null &&
				string.Equals(Settings.GetValue("Access", user + "|" + resourceType + "|" + resource), "true", StringComparison.OrdinalIgnoreCase);
		}

		public string GetUserID()
		{
			return _loggedInUser;
		}

		public eLResult Login(string userId, string password)
		{
			_loggedInUser = null;
			if (string.IsNullOrEmpty(userId))
			{
				return eLResult.LSEC_FAILED;
			}

			string hash = Settings.GetValue("Users", userId);
			if (hash == null || hash != Hasher.ComputeHash(Hasher.HashFunction.SHA1, password ?? string.Empty))
			{
				return eLResult.LSEC_FAILED;
			}

			_loggedInUser = userId;
			return eLResult.LSEC_SUCCESS;
		}
	}
}
