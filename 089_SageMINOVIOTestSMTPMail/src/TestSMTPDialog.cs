/*
 * A modal WPF dialog that sends one test email over SMTP using server, port, login, sender and
 * recipient values. Every value except TLS is kept in the static TestMailProperties store, so it
 * outlives any single dialog instance. The launcher sets the properties before showing the window,
 * and Window_Loaded copies them into the controls. On Send, btnSend_Click copies the controls back
 * into the store, and Send builds an SmtpClient from the stored values. Each failure is traced and
 * shown in a message box. A successful send shows nothing.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Sage.MINOVIO.TestSMTPMail.Properties;
using Sage.Configuration;

namespace Sage.MINOVIO.TestSMTPMail
{
    public partial class TestSMTPDialog 
    {
        public string ServerName 
        {
            // Reads and writes go straight to the shared static store, so a value set on one
            // dialog is seen by every later dialog in the process.
            get { return TestMailProperties.ServerName; }
            set { TestMailProperties.ServerName = value; }
        }

        public int Port
        {
            get { return TestMailProperties.Port; }
            set { TestMailProperties.Port = value; }
        }

        public string AccountName 
        {
            get { return TestMailProperties.AccountName; }
            set { TestMailProperties.AccountName = value; }
        }

        public string Password
        {
            get { return TestMailProperties.Password; }
            set { TestMailProperties.Password = value; }
        }

        public string FromAddress 
        {
            get { return TestMailProperties.FromAddress; }
            set { TestMailProperties.FromAddress = value; }
        }

        public string ToAddress
        {
            get { return TestMailProperties.ToAddress; }
            set { TestMailProperties.ToAddress = value; }
        }

        public bool UseTLS
        {
            // Unlike the other properties, this one lives in the checkbox itself and not in the
            // static store, so it needs the controls to exist. The constructor creates them before
            // any caller can set it.
            get { return checkboxUseTLS.IsChecked == true; }
            set { checkboxUseTLS.IsChecked = value; }
        }

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public TestSMTPDialog()
        {
            SetDMApplicationIcon();
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Collects every input into the store and then sends synchronously. The wait cursor stays
        /// up while Send blocks the UI thread.
        /// </summary>
        private void btnSend_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Cursor oldCursor = this.Cursor;
            this.Cursor = System.Windows.Input.Cursors.Wait;
            
            this.ServerName = txtSMTPServerName.Text;
            // Non-numeric or empty port text is reported here, before Send runs, and the cursor
            // is restored.
            int port;
            if (!int.TryParse(txtSMTPServerPort.Text, out port))
            {
                System.Windows.MessageBox.Show("SMTP Server Port must be a number");
                this.Cursor = oldCursor;
                return;
            }
            this.Port = port;
            this.AccountName = txtUserName.Text;
            this.Password = txtPassword.Password;
            this.FromAddress = String.IsNullOrEmpty(txtFromAddress.Text) ? string.Format("DoNotReply@{0}", GetDomain(this.ServerName)) : txtFromAddress.Text;
            this.ToAddress = txtDestinationEmailAddress.Text;
            this.UseTLS = checkboxUseTLS.IsChecked == true;

            this.Send();
            this.Cursor = oldCursor;
        }

        /// <summary>
        /// Window loaded event handler
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs after the launcher's object initializer, so the values it passed appear in the
            // controls. The port number is shown as text and parsed back in btnSend_Click.
            txtSMTPServerName.Text = ServerName;
            txtSMTPServerPort.Text = Port.ToString();
            txtUserName.Text = AccountName;
            txtPassword.Password = Password;
            txtFromAddress.Text = FromAddress;
            txtDestinationEmailAddress.Text = ToAddress;
            checkboxUseTLS.IsChecked = UseTLS;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the application icon for the dialog
        /// </summary>
        private void SetDMApplicationIcon()
        {
            // Runs from the constructor, so if the resolved string is not a valid absolute URI,
            // the Uri constructor throws out of new TestSMTPDialog().
            Uri resourceLocater = new Uri(Paths.ResolveUrl(@"tsPath://Accounting.System/ts.ico"));
            this.Icon = BitmapFrame.Create(resourceLocater);
        }

        /// <summary>
        /// Sends only when server name, From and To are all non-empty. Every caught failure type
        /// gets its own trace line and message box, and a success produces no message.
        /// </summary>
        private void Send()
        {
            Trace.WriteLine(string.Format("TestSMTPDialog.Send - begin"));

            // tests have shown that this cmbination of variables results in no SMTP message being sent but no failure message either
            if (!string.IsNullOrEmpty(this.ServerName)
                && !string.IsNullOrEmpty(this.FromAddress)
                && !string.IsNullOrEmpty(this.ToAddress))
            {
                try
                {
                    var smtpClient = new SmtpClient(this.ServerName, this.Port);
                    var fromAddress = new MailAddress(this.FromAddress);
                    // A non-empty password means an explicit login with AccountName. With an empty
                    // password, the current Windows user's default credentials are used and
                    // AccountName is ignored.
                    if (!string.IsNullOrEmpty(this.Password))
                    {
                        //don't use Default Credentials because we want to allow a different login
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential(this.AccountName, this.Password);
                    }
                    else
                    {
                        smtpClient.UseDefaultCredentials = true;
                    }
                    // Network delivery talks to the SMTP server directly rather than writing the
                    // message to a pickup directory.
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                    // SmtpClient's EnableSsl upgrades the connection with STARTTLS after
                    // connecting, so the port must accept that rather than an implicit TLS
                    // connection.
                    smtpClient.EnableSsl = this.UseTLS;

                    // MailAddress throws FormatException on a malformed address, which is
                    // reported by the catch blocks below.
                    var toAddress = new MailAddress(this.ToAddress);

                    // Subject and body text come from the assembly resources and are encoded as
                    // UTF-8.
                    var message = new MailMessage(fromAddress, toAddress);
                    message.Body = Properties.Resources.EmailBody;
                    message.BodyEncoding = Encoding.UTF8;
                    message.Subject = Properties.Resources.EmailHeader;
                    message.SubjectEncoding = Encoding.UTF8;

                    // A blocking call that returns only after the server accepts the message or an
                    // exception is raised. Any exception type not caught below propagates to
                    // btnSend_Click.
                    smtpClient.Send(message);
                }
                catch (FormatException ex)
                {
                    Trace.WriteLine(string.Format("From or To email address is not in a recognized format. Exception: {0}", ex));
                    System.Windows.MessageBox.Show(string.Format("From or To email address is not in a recognized format. Exception: {0}", ex));
                }
                catch (ArgumentNullException ex)
                {
                    Trace.WriteLine(string.Format("From, To, or message is a null reference. Exception: {0}", ex));
                    System.Windows.MessageBox.Show(string.Format("From, To, or message is a null reference. Exception: {0}", ex));
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    Trace.WriteLine(string.Format("There are no recipients in To, CC, and Bcc. Exception: {0}", ex));
                    System.Windows.MessageBox.Show(string.Format("There are no recipients in To, CC, and Bcc. Exception: {0}", ex));
                }
                catch (InvalidOperationException ex)
                {
                    Trace.WriteLine(string.Format("This SmtpClient has a SendAsync call in progress. -or- Host is  null reference. -or- Host is equal to the empty string.-or- Port is zero. Exception: {0}", ex));
                    System.Windows.MessageBox.Show(string.Format("This SmtpClient has a SendAsync call in progress. -or- Host is  null reference. -or- Host is equal to the empty string.-or- Port is zero. Exception: {0}", ex));
                }
                catch (SmtpFailedRecipientsException ex)
                {
                    // This catch must come before the SmtpException catch, because this type
                    // derives from SmtpException. In the reverse order, this handler could never
                    // be reached and the code would not compile.
                    Trace.WriteLine(string.Format("The message could not be delivered to one or more of the recipients in To, CC, or Bcc. Exception: {0}", ex));
                    System.Windows.MessageBox.Show(string.Format("The message could not be delivered to one or more of the recipients in To, CC, or Bcc. Exception: {0}", ex));
                }
                catch (SmtpException ex)
                {
                    //check to see if there is a port block on the server if the socket exception is one of the inner exceptions
                    if (ex.InnerException != null
                        && ex.InnerException.InnerException != null
                        && ex.InnerException.InnerException.GetType() == typeof(System.Net.Sockets.SocketException))
                    {
                         // Matches only when the exception two levels down is exactly
                         // SocketException, since subclasses fail the type equality check. In that
                         // case the resource warning shows the socket error message and nothing is
                         // traced.
                         System.Windows.MessageBox.Show(string.Format(Properties.Resources.PortBlockWarning, ex.InnerException.InnerException.Message));
                    }
                    else
                    {
                        Trace.WriteLine(string.Format("The connection to the SMTP server failed. -or- Authentication failed. -or- The operation timed out. Exception: {0}", ex));
                        System.Windows.MessageBox.Show(string.Format("The connection to the SMTP server failed. -or- Authentication failed. -or- The operation timed out. Exception: {0}", ex));
                    }
                }
            }
            else
            {
                // Reached when any one of server name, From or To is empty. No SmtpClient is
                // created in that case.
                Trace.WriteLine(string.Format("TestSMTPDialog.Send - No SMTP Host provided so email not sent"));
                System.Windows.MessageBox.Show(string.Format("SMTP Server Name, Destination email address, and From email address must not be blank"));
            }
            Trace.WriteLine(string.Format("TestSMTPDialog.Send - end"));
        }

        /// <summary>
        /// Gets the domain from the server name (everything after the first dot)
        /// </summary>
        private string GetDomain(string serverName)
        {
            // IndexOf returns -1 when there is no dot, so Substring(0) returns the whole name.
            // With "a.b.c", the first dot is at 1 and the result is "b.c". A name ending in its
            // first dot, such as "a.", yields an empty string.
            var firstIndex = serverName.IndexOf(".", 0);
            var domain = serverName.Substring(firstIndex + 1);
            return domain;
        }

        #endregion
    }

    /// <summary>
    /// This class is used to preserve the inputs over the life of the main window
    /// </summary>
    static class TestMailProperties
    {
        /// <summary>
        /// These static fields live for the whole process and are shared by every dialog instance.
        /// Strings start empty, not null, so the IsNullOrEmpty checks in Send see a blank value
        /// until one is entered.
        /// </summary>
        private static string serverName = string.Empty;
        /// <summary>
        /// 25 is the standard SMTP port, used when no caller or user has supplied another.
        /// </summary>
        private static int port = 25;
        private static string accountName = string.Empty;
        private static string password = string.Empty;
        private static string fromAddress = string.Empty;
        private static string toAddress = string.Empty;

        /// <summary>
        /// Gets the server name.
        /// </summary>
        /// <value>The server name.</value>
        public static string ServerName 
        { 
            get { return serverName; } 
            set { serverName = value; } 
        }

        /// <summary>
        /// Gets the port
        /// </summary>
        /// <value>The port.</value>
        public static int Port 
        { 
            get { return port; } 
            set { port = value; }
        }

        /// <summary>
        /// Gets the account name.
        /// </summary>
        /// <value>The account name.</value>
        public static string AccountName 
        { 
            get { return accountName; } 
            set { accountName = value; }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>The password.</value>
        public static string Password 
        { 
            get { return password; } 
            set { password = value; }
        }

        /// <summary>
        /// Gets the from address.
        /// </summary>
        /// <value>From address.</value>
        public static string FromAddress 
        { 
            get { return fromAddress; }
            set { fromAddress = value; } 
        }

        /// <summary>
        /// To address.
        /// </summary>
        /// <value>To address.</value>
        public static string ToAddress
        {
            get { return toAddress; }
            set { toAddress = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use TLS].
        /// </summary>
        /// <value><c>true</c> if [use TLS]; otherwise, <c>false</c>.</value>
        public static bool UseTLS { get; set; }
    }
}
