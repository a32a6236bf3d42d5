using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Sage.Configuration;
namespace Sage.Business.Reporting
{

    /// <summary>
    /// Helper class to check if QL and Acct are of same version
    /// </summary>
    [ComVisible(true)]
    [Guid("79CCB169-2EF2-4528-B1AE-A318F49D87AA")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Sage.Business.Reporting.DMQueryHelper")]
    public class DMQueryHelper : IDMQueryHelper
    {

        /// <summary>
        /// Determine if QL and Acct are of same version
        /// </summary>
        /// <returns>true if both are same versions, false other wise</returns>
        public bool IsDMAndAcctSameVersion()
        {
            Trace.WriteLine("ISDMandAcctSameversion:: begin");
            // Returns false when QueryLauncher.dll is absent, so a missing query tool counts as a
            // mismatch.
            if (File.Exists(PathRegistrar.ResolveUrl("tspath://shared/QueryLauncher.dll")))
            {
                Trace.WriteLine("ISDMandAcctSameversion:: after file exist ");
                // LoadFrom loads the assembly into this process and it stays loaded for the
                // process lifetime.
                Version dmVersion = Assembly.LoadFrom(PathRegistrar.ResolveUrl("tspath://shared/QueryLauncher.dll")).GetName().Version;
                Version acctVersion = Assembly.GetExecutingAssembly().GetName().Version;
                // Only major and minor are compared, so 2.1.5 and 2.1.9 count as the same version.
                string dmVersionString = string.Format("{0}.{1}", dmVersion.Major.ToString(), dmVersion.Minor.ToString());
                string acctVersionString = string.Format("{0}.{1}", acctVersion.Major.ToString(), acctVersion.Minor.ToString());
                Trace.WriteLine("ISDMandAcctSameversion:: dmversion " + dmVersionString);
                Trace.WriteLine("ISDMandAcctSameversion:: acct ver" + acctVersionString);
                if (!dmVersionString.Equals(acctVersionString))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
