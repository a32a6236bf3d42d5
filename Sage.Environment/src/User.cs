using System.Security.Principal;

namespace Sage.Environment
{
    /// <summary>
    /// The account this process runs for.
    /// </summary>
    public static class User
    {
        /// <summary>
        /// The logged-in user, as DOMAIN\name.
        /// </summary>
        public static string Name()
        {
            return System.Environment.UserDomainName + "\\" + System.Environment.UserName;
        }

        /// <summary>
        /// The account whose security context the process runs under.
        /// </summary>
        public static string RunAs()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return identity.Name;
            }
        }

        public static bool InAdministratorsRole()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }
}
