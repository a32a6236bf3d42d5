/*
 * Shows the credentials and select-data-folder dialogs in response to messages and turns the
 * user's choice into response XML. Each handler creates its COM dialog and a security manager
 * through EnterpriseObjectFactory and takes the parent window handle from the message argument.
 * The folder dialog also takes any title from the descriptor. An OK becomes a success response
 * with Result=OK plus the returned values, and anything else becomes a success response with
 * Result=Cancel. The create-data-folder message always gets an error reply.
 */
using System;
using Sage.Configuration;
using Sage.Messaging;
using Sage.Xml;

namespace Sage.ApplicationServices.UI
{
    /// <summary>
    /// Summary description for DialogsTarget.
    /// </summary>
    internal class DialogsTarget : IMessageTargetDispatcherInitializer
    {
        private static readonly string CREDENTIALS_DLG_PROGID             = "tsAuthUI.CredentialDlg";
        private static readonly string DATAFOLDER_SELECT_DLG_PROGID       = ("tsDataFolderUI.DataFolder");
        private static readonly string SECURITY_MANAGER_PROGID            = ("tsGoldSecurityManager.SecurityManager");
        /// <summary>
        /// Every reply from this target is stamped with this ID.
        /// </summary>
        private static string TargetID { get { return "EnterpriseIntegrator"; } }

        #region COM type wrappers

        private static object CreateEnterpriseCOMObject(string progid)
        {
            return EnterpriseObjectFactory.CreateObject(progid);
        }

        /// <summary>
        /// The two enums number results differently: Win32DialogResult has None=0, OK=1 and
        /// Cancel=2, while DotNetDialogResult has Cancel=0 and OK=1. Each handler reads its
        /// dialog's integer result through its own enum.
        /// </summary>
        private enum Win32DialogResult { None, OK, Cancel };
        private enum DotNetDialogResult { Cancel, OK };

        #endregion

        #region Helper functions

        /// <summary>
        /// Any parse failure is swallowed and yields an empty title, so a bad descriptor never
        /// stops the dialog from showing.
        /// </summary>
        private static string GetTitleFromXML(string xmlTypeDescriptor)
        {
            string returnVal = string.Empty;

            try
            {
                Sage.Xml.XmlAsNamedProperties namedProps = MTDXmlProps.GetNamedProps(xmlTypeDescriptor);

                if (namedProps.HasProperty(EnterpriseMessageBoard.DIALOG_TITLE))
                {
                    returnVal = (string)namedProps.GetPropertyValue(EnterpriseMessageBoard.DIALOG_TITLE);
                }
            }
            catch
            {
            }

            return returnVal;
        }

        /// <summary>
        /// Accepts the handle boxed as IntPtr or int; any other argument, including null, gives
        /// IntPtr.Zero.
        /// </summary>
        private static IntPtr ParentWindow(object arg)
        {
            if (arg is IntPtr)
            {
                return (IntPtr)arg;
            }
            if (arg is int)
            {
                return new IntPtr((int)arg);
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// A name ending in .exe or .dll, in any case, is looked up in the shared folder and
        /// returned only if the file exists. A bare name is tried as name.dll and then as name.exe.
        /// For example, Foo resolves to Foo.dll in the shared folder if present, else Foo.exe, else
        /// empty. The recursion stops after one level because the appended name always ends in an
        /// extension.
        /// </summary>
        private string FullAssemblyName(string assembly)
        {
            string returnVal = string.Empty;
            string myassembly = assembly.ToLower();

            if (myassembly.EndsWith(".exe") || myassembly.EndsWith(".dll"))
            {
                string path = Paths.SharedFolderItem(assembly);
                if (System.IO.File.Exists(path))
                {
                    returnVal = path;
                }
            }
            else
            {
                returnVal = FullAssemblyName(assembly + ".dll");
                if (returnVal == string.Empty)
                {
                    returnVal = FullAssemblyName(assembly + ".exe");
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Loads the assembly from the resolved path and calls the type's public parameterless
        /// constructor. An unresolved path, a missing type or a missing constructor throws inside
        /// the try, is logged, and the method returns null.
        /// </summary>
        private object CreateDotNetComponent(string assembly, string type_name)
        {
            object returnVal = null;

            try
            {
                string full_path = FullAssemblyName(assembly);

                System.Reflection.Assembly sageAssembly = System.Reflection.Assembly.LoadFrom(full_path);

                Type type = sageAssembly.GetType(type_name, true);

                returnVal = type.GetConstructor(Type.EmptyTypes).Invoke(null);
            }
            catch (Exception e)
            {
                Sage.Diagnostics.EventLogger.WriteMessage("CreateDotNetComponent", e.Message, Sage.Diagnostics.MessageType.Error);
            }

            return returnVal;
        }

        #endregion

        public string ShowSelectDatafolderDlg(string xmlTypeDescriptor, object argument)
        {
            string returnVal = string.Empty;
            // Starts at None so the catch can tell whether the dialog had already reported Cancel
            // before something threw.
            int dwDlgResult = (int)(Win32DialogResult.None);

            try
            {
                IFolderBrowser2 dlg = (IFolderBrowser2)CreateEnterpriseCOMObject(DATAFOLDER_SELECT_DLG_PROGID);

                string title = GetTitleFromXML(xmlTypeDescriptor);
                if ((title != null) && (title != string.Empty))
                {
                    // The title is applied only when the dialog object supports ISetWindowText;
                    // otherwise it is ignored.
                    if (dlg is ISetWindowText)
                    {
                        ((ISetWindowText)dlg).Text = title;
                    }
                }

                // Fast control-file reads are requested in every system mode except Standalone.
                bool useFastControlFileReads = !(Paths.Accounting.SystemMode == SystemModeEnum.Standalone);

                IntPtr hParent = IntPtr.Zero;
                if (argument is int)
                {
                    hParent = new IntPtr((int)argument);
                }
                else if (argument is IntPtr)
                {
                    hParent = (IntPtr)argument;
                }

                // Defaults to true, so if no security manager comes back the dialog still runs its
                // accessibility check.
                bool securityEnabled = true;
                string datafolder    = null;
                Interop.tsAuthInterfaces.ISecurity security = (Interop.tsAuthInterfaces.ISecurity)CreateEnterpriseCOMObject(SECURITY_MANAGER_PROGID);

                if (security != null)
                {
                    securityEnabled = security.IsSecurityEnabled();
                }

                if (securityEnabled)
                {
                    datafolder = dlg.SelectDataFolder((int)hParent, useFastControlFileReads, out dwDlgResult);
                }
                else
                {
                    datafolder = dlg.SelectDataFolderWithoutAccessibilityCheck((int)hParent, useFastControlFileReads, out dwDlgResult);
                }

                // Any result other than OK, including None, is answered as a cancel.
                if ((Win32DialogResult)dwDlgResult == Win32DialogResult.OK)
                {
                    SuccessResponse sr = new SuccessResponse(TargetID);
                    sr.ReturnParams.Add(new ReturnParam(DialogReturnParamStrings.DIALOG_RESULT, DialogReturnParamStrings.OK_RESULT, string.Empty));
                    // The folder path is escaped because it is placed inside the reply XML.
                    sr.ReturnParams.Add(new ReturnParam(DialogReturnParamStrings.RETURN_VALUE, XmlStringEscape.Escape(datafolder), string.Empty));
                    returnVal = sr.Xml;
                }
                else
                {
                    returnVal = EnterpriseMessageResponse.MakeCancelDlgResponse(TargetID);
                }
            }
            catch (Exception e)
            {
                // A Cancel already reported by the dialog takes precedence over the exception;
                // otherwise the error is both returned and logged.
                if ((Win32DialogResult)dwDlgResult == Win32DialogResult.Cancel)
                {
                    returnVal = EnterpriseMessageResponse.MakeCancelDlgResponse(TargetID);
                }
                else
                {
                    Sage.Messaging.ErrorResponse er = new Sage.Messaging.ErrorResponse(TargetID, e);
                    returnVal = er.Xml;
                    Sage.Diagnostics.EventLogger.WriteMessage(("EnterpriseIntegrator"), e.Message, Sage.Diagnostics.MessageType.Error);                    
                }
            }

            return returnVal;
        }

        public string ShowCredentialsDlg(string xmlTypeDescriptor, object argument)
        {
            string returnVal = string.Empty;

            // Created outside the try, so a failure here propagates to the caller instead of
            // becoming a cancel reply.
            Interop.tsAuthUI.ICredentialDlg2 cred = (Interop.tsAuthUI.ICredentialDlg2)CreateEnterpriseCOMObject(CREDENTIALS_DLG_PROGID);
            try
            {
                Interop.tsAuthInterfaces.ISecurity security = (Interop.tsAuthInterfaces.ISecurity)CreateEnterpriseCOMObject(SECURITY_MANAGER_PROGID);

                cred.SetSecurityManager(security);
                int dResult = cred.Show((int)ParentWindow(argument));

                // Only DotNetDialogResult.OK, value 1, counts as acceptance; any other value gives
                // a cancel reply.
                if (dResult == (int)(DotNetDialogResult.OK))
                {
                    SuccessResponse sr = new SuccessResponse(TargetID);
                    sr.ReturnParams.Add(new ReturnParam(DialogReturnParamStrings.DIALOG_RESULT, DialogReturnParamStrings.OK_RESULT, string.Empty));
                    sr.ReturnParams.Add(new ReturnParam("UserID", cred.GetUserID(), string.Empty));
                    sr.ReturnParams.Add(new ReturnParam("Password", cred.GetPassword(), string.Empty));

                    returnVal = sr.Xml;
                }
                else
                {
                    returnVal = EnterpriseMessageResponse.MakeCancelDlgResponse(TargetID);
                }
            }
            catch (Exception e)
            {
                string errorMsg = e.Message;
                // Errors after the dialog is created reach the sender as a cancel, not an error,
                // and are only logged.
                returnVal = EnterpriseMessageResponse.MakeCancelDlgResponse(TargetID);
                Sage.Diagnostics.EventLogger.WriteMessage(("EnterpriseIntegrator"), e.Message, Sage.Diagnostics.MessageType.Error);
            }

            return  returnVal;
        }

        public string ShowCreateDatafolderDlg(string xmlTypeDescriptor, object argument)
        {
            // The dialog that creates a data folder is not in this build; the sender is told so.
            Sage.Messaging.ErrorResponse er = new Sage.Messaging.ErrorResponse(TargetID, "Creating a data folder is not available.");
            return er.Xml;
        }

        public void Initialize(IMessageTargetDispatcher dispatcher)
        {
            // Registers handler methods by name for the three dialog message IDs.
            dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.CREDENTIALS_DLG,         this, "ShowCredentialsDlg");
            dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.SELECT_DATAFOLDER_DLG,  this, "ShowSelectDatafolderDlg");
            dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.CREATE_DATAFOLDER_DLG,  this, "ShowCreateDatafolderDlg");
        }
    }
}
