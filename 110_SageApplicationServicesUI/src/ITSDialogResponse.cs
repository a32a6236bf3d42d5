/*
 * Dual COM interface that EnterpriseMessageResponse implements. It lets COM clients load reply XML
 * and read its dialog result, return value and named parameters.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Sage.Messaging;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// Summary description for ITSDialogResponse.
	/// </summary>
	[Guid("2B91D08D-3F32-4a1a-85C9-BB7B01580413")]
	[ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [AutomationProxy(true)]
	public interface ITSDialogResponse
	{
		DialogResult Result {get;}
		string       ReturnValue {get;}
		
		string GetValue(string prop);

		void ThrowExceptionIfErrorExists();

		IMessageResponses Responses {get;}

		void InitializeFromXML(string xmlMessageResponses);
	}
}
