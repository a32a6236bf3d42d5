/*
 * A COM-creatable class whose ClassInterfaceType.None setting exposes only the
 * ITestSMTPDialogLauncher members to COM clients.
 */
using System.Runtime.InteropServices;

namespace Sage.MINOVIO.TestSMTPMail
{
    [Guid("3DFF3CAC-4B70-4093-BBFF-66B0A5EE3C9E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class TestSMTPDialogLauncher : ITestSMTPDialogLauncher
    {
        public void ShowTestSMTPDialog(string accountName, string fromAddress, string password, int port, string serverName, bool bUseTLS)
        {
            TestSMTPDialog testSMTPDialog = new TestSMTPDialog()
            {
                AccountName = accountName,
                FromAddress = fromAddress,
                Password = password,
                Port = port,
                ServerName = serverName,
                UseTLS = bUseTLS
            };
            // Blocks until the user closes the modal dialog. Values entered there remain in the
            // static store afterward.
            testSMTPDialog.ShowDialog();
        }
    }
}
