using System.Runtime.InteropServices;

namespace Sage.MINOVIO.ApplicationAccessor
{
	/// <summary>
	/// The COM interface of the vendor insurance form (ProgId Sage.Compliance.VendorInsuranceForm)
	/// that the accounting applications call: insurance values in, the dialog, values back out.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAPVendorInsuranceLauncher
	{
		void SetVendorInfo(int file, string vendor);
		void AddInsuranceValues(bool proofRequired, bool requirePerCommitment, string company, string policyNumber, bool received, short receivedMonth, short receivedDay, short receivedYear, bool overrideComplianceCheck, short effectiveMonth, short effectiveDay, short effectiveYear, short expirationMonth, short expirationDay, short expirationYear, ref double limit);
		void GetInsuranceValues(int index, out bool proofRequired, out bool requirePerCommitment, out string company, out string policyNumber, out bool received, out short receivedMonth, out short receivedDay, out short receivedYear, out bool overrideComplianceCheck, out short effectiveMonth, out short effectiveDay, out short effectiveYear, out short expirationMonth, out short expirationDay, out short expirationYear, ref double limit);
		void ShowForm(string title, bool fromCommitment, out bool dirty, out bool okNotCancel);
		bool OK();
	}
}
