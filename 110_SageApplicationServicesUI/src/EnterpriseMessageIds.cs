/*
 * Message ID strings under which the targets register their handlers. A sender must put the same
 * string in its type descriptor to reach a handler, so changing a value changes the ID every
 * sender has to use.
 */
namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// Summary description for EnterpriseMessageIds.
	/// </summary>
	public class EnterpriseMessageIds
	{
		public static readonly string CREDENTIALS_DLG   		    = ("Dlg.Credentials");
        /// <summary>
        /// Handled by SecurityTarget. The Dlg IDs go to DialogsTarget, the Datafolder IDs to
        /// DataFolderTarget and the CustomDescription IDs to CustomDescriptionTarget.
        /// </summary>
        public static readonly string SECURITY_ISENABLED   		    = ("Security.IsEnabled");
        public static readonly string SELECT_DATAFOLDER_DLG 		= ("Dlg.Datafolder.Select");
		public static readonly string CREATE_DATAFOLDER_DLG 		= ("Dlg.Datafolder.CreateNew");
		public static readonly string DATAFOLDER_USELAST 			= ("Datafolder.UseLast");
		public static readonly string DATAFOLDER_SETLAST 			= ("Datafolder.SetLast");
		public static readonly string DATAFOLDER_GETLAST 			= ("Datafolder.GetLast");
		public static readonly string DATAFOLDER_COMPANYNAME 		= ("Datafolder.GetCompanyName");
		public static readonly string DATAFOLDER_ISVALID 			= ("Datafolder.IsValid");
        public static readonly string DATAFOLDER_TYPE 				= ("Datafolder.Type");
		public static readonly string CUSTOM_DESC_TRANSLATE 		= ("CustomDescription.Translate");
		public static readonly string CUSTOM_DESC_RESET 			= ("CustomDescription.ResetConnection");

        public EnterpriseMessageIds()
        {
        }
	}
}
