/*
 * Names and values of the return parameters that dialog replies carry and that
 * EnterpriseMessageResponse reads back.
 */
namespace Sage.ApplicationServices.UI
{
    /// <summary>
    /// Summary description for DialogReturnParamStrings.
    /// </summary>
    internal class DialogReturnParamStrings
    {
        public static readonly string RETURN_VALUE    = ("ReturnValue");
        public static readonly string DIALOG_RESULT   = ("Result");
        /// <summary>
        /// These are const rather than static readonly so they can serve as case labels in
        /// EnterpriseMessageResponse.Result.
        /// </summary>
        public const string CANCEL_RESULT = "Cancel";
        public const string OK_RESULT = "OK";
        public static readonly string USE_SETUP_WIZARD = ("UseSetupWizard");

        public DialogReturnParamStrings()
        {
        }
    }
}
