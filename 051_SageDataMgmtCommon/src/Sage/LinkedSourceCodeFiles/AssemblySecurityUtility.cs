using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;

namespace Sage.LinkedSourceCodeFiles
{
    /// <summary>
    /// Lets only code signed with this assembly's key call in.
    /// </summary>
    internal static class AssemblySecurityUtility
    {
        /// <summary>
        /// Throws a SecurityException unless the calling assembly carries the same public-key
        /// token as this assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ValidateCallingAssembly()
        {
            byte[] own = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();
            byte[] caller = Assembly.GetCallingAssembly().GetName().GetPublicKeyToken();
            if (own == null || caller == null || own.Length == 0 || own.Length != caller.Length)
            {
                throw new SecurityException(Assembly.GetCallingAssembly().FullName);
            }
            for (int i = 0; i < own.Length; i++)
            {
                if (own[i] != caller[i])
                {
                    throw new SecurityException(Assembly.GetCallingAssembly().FullName);
                }
            }
        }
    }
}
