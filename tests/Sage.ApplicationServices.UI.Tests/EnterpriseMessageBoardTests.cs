/*
 * Drives each enterprise message through EnterpriseMessageBoard.SendMessage and reads the answer
 * through EnterpriseMessageResponse. One-time setup makes a temporary data root with one company
 * folder holding a control file, and points the data folder environment variable at that root. It
 * also stores a hashed password for a test user in the global security settings and creates one
 * board that all tests share; teardown disposes the board and deletes the root. Before each test,
 * security is switched on and the session is logged out. Modal dialogs opened by a message are
 * answered from Application.Idle by queued steps, each filling named text boxes and clicking a
 * button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.ApplicationServices.UI;
using Sage.Configuration;
using Sage.Messaging;
using Sage.Security.Cryptography;
using Sage.Xml;

namespace Sage.ApplicationServices.UI.Tests
{
    /// <summary>
    /// Each message of EnterpriseMessageBoard, sent through the board as a COM client (037) does, with
    /// the product's COM servers' stand-ins and a company data folder of the test's own.
    /// </summary>
    [TestFixture]
    public class EnterpriseMessageBoardTests
    {
        private string _root;
        private string _company;
        private EnterpriseMessageBoard _board;

        [OneTimeSetUp]
        public void SetUpData()
        {
            // An 8-character slice of a fresh GUID gives each run its own root under the temp
            // folder.
            _root = Path.Combine(Path.GetTempPath(), "EMB" + Guid.NewGuid().ToString("N").Substring(0, 8));
            _company = Path.Combine(_root, "Company1");
            Directory.CreateDirectory(_company);
            // The control file carries the company name and one custom description, for section 2
            // and field 5, which the datafolder and custom-description tests read back.
            File.WriteAllText(Path.Combine(_company, "TS.CTL"),
                "<ControlFile CompanyName=\"Sample Builders\"><CustomDescription Section=\"2\" Field=\"5\">Phase</CustomDescription></ControlFile>");
            Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
            IKeyedValues security = DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security");
            // The stored value is the SHA-1 hash of the password, and the credentials dialog tests
            // log in against it.
            security.SetValue("Users", "ann", Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw1"));
            _board = new EnterpriseMessageBoard();
        }

        [OneTimeTearDown]
        public void RemoveData()
        {
            _board.Dispose();
            // Deletes the whole root, including the company folder.
            Directory.Delete(_root, true);
        }

        [SetUp]
        public void LogOut()
        {
            // Every test starts with security on and nobody logged in; tests that need security
            // off switch it off themselves.
            SetSecurity(true);
            // Empty credentials reset the login, so IsAuthenticated starts false in each test.
            new tsGoldSecurityManager.SecurityManager().Login(string.Empty, string.Empty);
        }

        private static void SetSecurity(bool enabled)
        {
            // The flag is stored as the string "true" or "false" under the Security section of the
            // global Security key set.
            DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", enabled ? "true" : "false");
        }

        private EnterpriseMessageResponse Send(string messageId, object argument, params string[] properties)
        {
            XmlAsNamedProperties props = new XmlAsNamedProperties();
            // Extra properties come in name, value pairs, so passing "Folder" and a path sets
            // Folder to that path.
            for (int i = 0; i < properties.Length; i += 2)
                props.SetPropertyValue(properties[i], properties[i + 1]);
            // The message XML is built from the id and the properties, and the raw reply is
            // wrapped for typed access to Result, ReturnValue and Responses.
            return new EnterpriseMessageResponse(_board.SendMessage(MTDXmlProps.MakeMessage(messageId, props), argument));
        }

        /// <summary>
        /// Answers the next dialogs that open, one step each: a step fills the dialog's text boxes
        /// (name, text pairs) and clicks its button.
        /// </summary>
        private static void AnswerDialogs(params Action<Form>[] steps)
        {
            // Steps run in the order given, one per idle tick that finds a visible modal form.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            // Declared as null first so the delegate can refer to itself when it unsubscribes.
            EventHandler idle = null;
            idle = delegate
            {
                // Only the first visible modal form receives a step, then the loop stops, so a
                // dialog reopened or raised by a step waits for the next idle tick.
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal && form.Visible && queue.Count > 0)
                    {
                        queue.Dequeue()(form);
                        break;
                    }
                }
                // Once every step has run, the handler detaches so later tests' dialogs are left
                // alone.
                if (queue.Count == 0)
                    Application.Idle -= idle;
            };
            // Hooked before the message is sent, because SendMessage blocks inside the dialog's
            // modal loop, and only that loop raises Idle while it waits.
            Application.Idle += idle;
        }

        private static Action<Form> Fill(string button, params string[] fields)
        {
            return form =>
            {
                // Fields are control-name, text pairs looked up through Controls[name], which
                // finds only direct children of the form.
                for (int i = 0; i < fields.Length; i += 2)
                    form.Controls[fields[i]].Text = fields[i + 1];
                ((Button)form.Controls[button]).PerformClick();
            };
        }

        [Test]
        public void SecurityIsEnabledFollowsTheInstallationSetting()
        {
            SetSecurity(false);
            // ReturnValue carries the setting as the string "false" or "true".
            Assert.AreEqual("false", Send(EnterpriseMessageIds.SECURITY_ISENABLED, null).ReturnValue);
            SetSecurity(true);
            Assert.AreEqual("true", Send(EnterpriseMessageIds.SECURITY_ISENABLED, null).ReturnValue);
        }

        [Test]
        public void CredentialsDialogLogsTheUserInAndReturnsHisCredentials()
        {
            // A single step is enough here: it fills UserID and Password and clicks OK, and a
            // correct login closes the dialog.
            AnswerDialogs(Fill("OK", "UserID", "ann", "Password", "pw1"));
            EnterpriseMessageResponse response = Send(EnterpriseMessageIds.CREDENTIALS_DLG, IntPtr.Zero);

            Assert.AreEqual(DialogResult.OK, response.Result);
            // On OK, the response carries the entered credentials back as named values.
            Assert.AreEqual("ann", response.GetValue("UserID"));
            Assert.AreEqual("pw1", response.GetValue("Password"));
            Assert.IsTrue(new tsGoldSecurityManager.SecurityManager().IsAuthenticated());
        }

        [Test]
        public void CredentialsDialogKeepsAWrongPasswordOutAndCancels()
        {
            string message = null;
            // The wrong password keeps the dialog open with text in its Message box; the second
            // step reads that text and clicks Cancel.
            AnswerDialogs(Fill("OK", "UserID", "ann", "Password", "wrong"),
                form => { message = form.Controls["Message"].Text; ((Button)form.Controls["Cancel"]).PerformClick(); });
            EnterpriseMessageResponse response = Send(EnterpriseMessageIds.CREDENTIALS_DLG, 0);

            Assert.AreEqual(DialogResult.Cancel, response.Result);
            Assert.IsNotEmpty(message);
            // The rejected attempt leaves the session unauthenticated.
            Assert.IsFalse(new tsGoldSecurityManager.SecurityManager().IsAuthenticated());
        }

        [Test]
        public void SelectDatafolderDialogReturnsTheChosenCompanyFolder()
        {
            // With security off, the folder dialog needs no login.
            SetSecurity(false);
            AnswerDialogs(Fill("OK", "Folder", _company));
            // DIALOG_TITLE is sent as an extra property together with its value.
            EnterpriseMessageResponse response = Send(EnterpriseMessageIds.SELECT_DATAFOLDER_DLG, null, EnterpriseMessageBoard.DIALOG_TITLE, "Pick one");

            Assert.AreEqual(DialogResult.OK, response.Result);
            // The returned folder path is XML-escaped, so it is unescaped before the comparison.
            Assert.AreEqual(_company, XmlStringEscape.UnEscape(response.ReturnValue));
        }

        [Test]
        public void SelectDatafolderDialogWithSecurityOnRefusesUntilLoggedIn()
        {
            string message = null;
            AnswerDialogs(Fill("OK", "Folder", _company),
                form => { message = form.Controls["Message"].Text; ((Button)form.Controls["Cancel"]).PerformClick(); });
            EnterpriseMessageResponse response = Send(EnterpriseMessageIds.SELECT_DATAFOLDER_DLG, null);

            Assert.AreEqual(DialogResult.Cancel, response.Result);
            StringAssert.Contains("Log in", message);
        }

        [Test]
        public void DatafolderMessagesRememberAndDescribeFolders()
        {
            // Each call is a separate message; SETLAST stores the folder that GETLAST then
            // returns, and an ErrorCount of 0 means it was accepted.
            Assert.AreEqual(0, Send(EnterpriseMessageIds.DATAFOLDER_SETLAST, null, "Folder", _company).Responses.ErrorCount);
            Assert.AreEqual(_company, XmlStringEscape.UnEscape(Send(EnterpriseMessageIds.DATAFOLDER_GETLAST, null).ReturnValue));
            Assert.AreEqual("Sample Builders", XmlStringEscape.UnEscape(Send(EnterpriseMessageIds.DATAFOLDER_COMPANYNAME, null, "Folder", _company).ReturnValue));
            Assert.AreEqual("true", Send(EnterpriseMessageIds.DATAFOLDER_ISVALID, null, "Folder", _company).ReturnValue);
            // The root has no control file, so it is not a valid data folder, while the company
            // folder is.
            Assert.AreEqual("false", Send(EnterpriseMessageIds.DATAFOLDER_ISVALID, null, "Folder", _root).ReturnValue);
            // DATAFOLDER_TYPE takes the folder as the message argument rather than as a Folder
            // property.
            Assert.AreEqual("ControlFile", Send(EnterpriseMessageIds.DATAFOLDER_TYPE, _company).ReturnValue);
            Assert.AreEqual("false", Send(EnterpriseMessageIds.DATAFOLDER_USELAST, null).ReturnValue);
        }

        [Test]
        public void DatafolderMessagesWithoutAFolderAnswerAnError()
        {
            // A missing Folder property, or a folder without a control file, is answered with one
            // error rather than an exception.
            Assert.AreEqual(1, Send(EnterpriseMessageIds.DATAFOLDER_SETLAST, null).Responses.ErrorCount);
            Assert.AreEqual(1, Send(EnterpriseMessageIds.DATAFOLDER_COMPANYNAME, null, "Folder", _root).Responses.ErrorCount);
        }

        [Test]
        public void CustomDescriptionTranslatesAFieldOfTheCompanysControlFile()
        {
            // Field 5 of section 2 translates to the text stored in the company's control file.
            Assert.AreEqual("Phase", Send(EnterpriseMessageIds.CUSTOM_DESC_TRANSLATE, null, "Field", "5", "Section", "2", "Folder", _company).ReturnValue);
            // Field 6 has no entry in section 2, so its translation is empty.
            Assert.AreEqual(string.Empty, Send(EnterpriseMessageIds.CUSTOM_DESC_TRANSLATE, null, "Field", "6", "Section", "2").ReturnValue);

            // After the reset, field 5 sent without a Folder property translates to empty.
            Send(EnterpriseMessageIds.CUSTOM_DESC_RESET, null);
            Assert.AreEqual(string.Empty, Send(EnterpriseMessageIds.CUSTOM_DESC_TRANSLATE, null, "Field", "5", "Section", "2").ReturnValue);
            // Without a Field property, the message is answered with one error.
            Assert.AreEqual(1, Send(EnterpriseMessageIds.CUSTOM_DESC_TRANSLATE, null, "Section", "2").Responses.ErrorCount);
        }
    }
}
