/*
 * Declares the COM-visible contract that native callers use to open the SMTP test dialog with
 * prefilled connection settings and a TLS choice.
 */
using System.Runtime.InteropServices;

namespace Sage.MINOVIO.TestSMTPMail
{
    #region Interface

    /// <summary>
    /// Defines the COM accessible interface
    /// </summary>

    [ComVisible(true)]
    [Guid("76D5D667-1617-443c-A089-1740963528A0")]
    public interface ITestSMTPDialogLauncher
    {
        void ShowTestSMTPDialog(string accountName, string fromAddress, string password, int port, string serverName, bool bUseTLS);
    }

    #endregion
}
