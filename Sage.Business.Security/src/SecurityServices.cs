using System;
using System.Collections.Generic;
using Interop.tsAuthInterfaces;
using Sage.Activation;

namespace Sage.Business.Security
{
	/// <summary>
	/// Answers who the user is and what the user may do. Whether restrictions are enforced is the
	/// installation's security manager's to say; the roles and the activities they are granted come from
	/// the company's security data. Answers are cached until ForceCacheRefresh.
	/// </summary>
	public static class SecurityServices
	{
		private const string SecurityManagerProgId = "tsGoldSecurityManager.SecurityManager";

		private static readonly Dictionary<string, bool> Cache = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
		private static string _loggedInUser;

		/// <summary>
		/// The user who logged in (UserServices.ValidateCredentials, else the installation's security manager, as its
		/// log-in dialog does), else the session's user.
		/// </summary>
		public static string CurrentUserIdentifier()
		{
			return _loggedInUser ?? SecurityManagerUser() ?? SecuritySetup.RetrieveSession().UserName;
		}

		/// <summary>The user logged in to the security manager; null where no security manager is installed.</summary>
		private static string SecurityManagerUser()
		{
			try
			{
				return ((ISecurity)TypeFactory.CreateCOMComponent(SecurityManagerProgId)).GetUserID();
			}
			catch (TypeFactoryException)
			{
				return null;
			}
		}

		/// <summary>True when security is set up and switched on, so restrictions apply.</summary>
		public static bool EnforceSecurityRestrictions()
		{
			return ((ISecurity)TypeFactory.CreateCOMComponent(SecurityManagerProgId)).IsSecurityEnabled();
		}

		/// <summary>True when the user holds the role of that name.</summary>
		public static bool UserIsRoleMember(string userIdentifier, string roleName)
		{
			return Cached("role|" + userIdentifier + "|" + roleName, delegate(SecurityData data)
			{
				return data.Scan("SEC_USER_ROLES, SEC_ROLES", "SEC_USER_ROLES.USER_ID = __user AND SEC_ROLES.ROLE_NAME = __role",
					SecurityData.Parameters("__user", userIdentifier, "__role", roleName),
					SecurityData.Parameters("SEC_USER_ROLES.ROLE_ID", "SEC_ROLES.ROLE_ID")).Rows.Count > 0;
			});
		}

		/// <summary>
		/// True when restrictions are not enforced, or a role of the user who logged in is granted the
		/// activity. No one logged in is refused.
		/// </summary>
		public static bool AccessAllowed(string activityName)
		{
			if (!EnforceSecurityRestrictions())
			{
				return true;
			}
			string user = _loggedInUser;
			if (user == null)
			{
				return false;
			}
			return Cached("activity|" + user + "|" + activityName, delegate(SecurityData data)
			{
				return data.Scan("SEC_USER_ROLES, SEC_ROLE_ACTIVITIES, SEC_ACTIVITIES", "SEC_USER_ROLES.USER_ID = __user AND SEC_ACTIVITIES.ACTIVITY_NAME = __activity",
					SecurityData.Parameters("__user", user, "__activity", activityName),
					SecurityData.Parameters("SEC_USER_ROLES.ROLE_ID", "SEC_ROLE_ACTIVITIES.ROLE_ID", "SEC_ROLE_ACTIVITIES.ACTIVITY_ID", "SEC_ACTIVITIES.ACTIVITY_ID")).Rows.Count > 0;
			});
		}

		/// <summary>Drops the cached answers, so the next ones are read from the security data.</summary>
		public static void ForceCacheRefresh()
		{
			lock (Cache)
			{
				Cache.Clear();
			}
		}

		internal static void SetLoggedInUser(string userIdentifier)
		{
			_loggedInUser = userIdentifier;
			ForceCacheRefresh();
		}

		private static bool Cached(string key, Func<SecurityData, bool> read)
		{
			lock (Cache)
			{
				bool answer;
				if (!Cache.TryGetValue(key, out answer))
				{
					using (SecurityData data = new SecurityData(SecuritySetup.RetrieveSession()))
					{
						answer = read(data);
					}
					Cache[key] = answer;
				}
				return answer;
			}
		}
	}
}
