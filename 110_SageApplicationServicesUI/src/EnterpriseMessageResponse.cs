/*
 * COM-visible reader for the reply XML that the targets produce, plus static builders for such
 * replies. A client constructs it from the XML, or calls InitializeFromXML, then reads Result,
 * ReturnValue or any named parameter from the single success response.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Sage.Messaging;

namespace Sage.ApplicationServices.UI
{
    /// <summary>
    /// Summary description for EnterpriseMessageResponse.
    /// </summary>
    [Guid("DC112AD8-9B45-49df-93BC-AD3C61ADF2BA")]
    [ProgId("EVNONOR.AS.EnterpriseMessageResponse")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class EnterpriseMessageResponse : ITSDialogResponse
    {
        /// <summary>
        /// Stays null until InitializeFromXML runs, so the default constructor must be followed by
        /// that call before any getter is used.
        /// </summary>
        private IMessageResponses _responses;

        #region Constructors

        public EnterpriseMessageResponse()
        {
        }

        public EnterpriseMessageResponse(string messageResponses)
        {
            InitializeFromXML(messageResponses);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Maps the Result parameter: OK gives DialogResult.OK, Cancel gives DialogResult.Cancel,
        /// and a missing or other value gives None.
        /// </summary>
        public DialogResult Result
        {
            get
            {
                DialogResult retVal = DialogResult.None;

                switch (this.GetValue(DialogReturnParamStrings.DIALOG_RESULT))
                {
                    case DialogReturnParamStrings.OK_RESULT:
                        retVal = DialogResult.OK;
                        break;
                    case DialogReturnParamStrings.CANCEL_RESULT:
                        retVal = DialogResult.Cancel;
                        break;
                }

                return retVal;
            }
        }

        public string ReturnValue
        {
            get { return GetValue(DialogReturnParamStrings.RETURN_VALUE); }
        }

        /// <summary>
        /// Reads only when the collection holds exactly one success. With zero or several
        /// successes, or when no such parameter exists, it returns an empty string.
        /// </summary>
        public string GetValue(string prop)
        {
            string retVal = string.Empty;

            if (this.Responses.SuccessCount == 1)
            {
                IReturnParams rp = this.Responses.Successes.Item(0).ReturnParams;
                IReturnParam param = rp.Find(prop);

                if (param != null)
                {
                    retVal = param.Value;
                }
            }

            return retVal;
        }

        #endregion

        #region Methods

        public void ThrowExceptionIfErrorExists()
        {
            this.Responses.ThrowExceptionIfErrorExists();
        }

        public IMessageResponses Responses
        {
            get { return _responses; }
        }

        public void InitializeFromXML(string xmlMessageResponses)
        {
            _responses = new MessageResponseCollection(xmlMessageResponses);
        }

        #endregion static members

        /// <summary>
        /// A null returnVal leaves out the ReturnValue parameter, while an empty string still adds
        /// it.
        /// </summary>
        public static string MakeSuccessReturnValue(string targetID, string returnVal)
        {
            Sage.Messaging.SuccessResponse sr = new Sage.Messaging.SuccessResponse(targetID);

            if (returnVal != null)
                sr.ReturnParams.Add(new ReturnParam(DialogReturnParamStrings.RETURN_VALUE, returnVal, string.Empty));

            return sr.Xml;
        }

        /// <summary>
        /// A cancel is sent as a success carrying Result=Cancel, so Result reads it as
        /// DialogResult.Cancel rather than raising an error.
        /// </summary>
        public static string MakeCancelDlgResponse(string targetID)
        {
            SuccessResponse sr = new SuccessResponse(targetID);
            sr.ReturnParams.Add(new ReturnParam(DialogReturnParamStrings.DIALOG_RESULT, DialogReturnParamStrings.CANCEL_RESULT, string.Empty));
            return sr.Xml;
        }
    }
}
