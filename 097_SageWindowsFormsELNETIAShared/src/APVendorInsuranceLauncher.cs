using System;
using System.Runtime.InteropServices;
using Sage.Windows.Forms.ELNETIA.Shared;
using System.Windows.Forms;
using Sage.MINOVIO.ApplicationAccessor;

namespace Sage.Windows.Forms.ELNETIA.Shared
{
    /// <summary>
    /// Unmanaged wrapper class around managed AP vendor record insurance dialog.
    /// </summary>
    [Guid("DAE51C63-48AC-4795-9A7F-EB9119F53BA0")]
    [ProgId("Sage.Compliance.VendorInsuranceForm")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class APVendorInsuranceLauncher : IAPVendorInsuranceLauncher
    {
      /// <summary>
      /// One dialog instance lives as long as this launcher, so values added through
      /// AddInsuranceValues stay in it until ShowForm displays it and GetInsuranceValues reads them
      /// back; do not recreate it between those calls.
      /// </summary>
      private APVendorInsurance _apviForm = new APVendorInsurance();

      /// <summary>
      /// Just pass parms along to managed internal AP vendor insurance form.
      /// </summary>
      /// <param name="file"></param>
      /// <param name="vendor"></param>
      public void SetVendorInfo(int file, string vendor)
      {
        // Call before ShowForm so the dialog knows which file and vendor the insurance rows belong
        // to.
        _apviForm.SetVendorInfo(file, vendor);
      }

      /// <summary>
      /// Just pass parms along to managed internal AP vendor insurance form.
      /// </summary>
      /// <param name="proofRequired"></param>
      /// <param name="requirePerCommitment"></param>
      /// <param name="company"></param>
      /// <param name="policyNumber"></param>
      /// <param name="received"></param>
      /// <param name="receivedMonth"></param>
      /// <param name="receivedDay"></param>
      /// <param name="receivedYear"></param>
      /// <param name="overrideComplianceCheck"></param>
      /// <param name="effectiveMonth"></param>
      /// <param name="effectiveDay"></param>
      /// <param name="effectiveYear"></param>
      /// <param name="expirationMonth"></param>
      /// <param name="expirationDay"></param>
      /// <param name="expirationYear"></param>
      /// <param name="limit"></param>
      public void AddInsuranceValues( bool proofRequired, bool requirePerCommitment, string company, string policyNumber, bool received, short receivedMonth, short receivedDay, short receivedYear, bool overrideComplianceCheck, short effectiveMonth, short effectiveDay, short effectiveYear, short expirationMonth, short expirationDay, short expirationYear, ref double limit)
      {
        // The limit is passed by ref because the COM signature declares it that way; the dialog
        // may write a value back into the caller's variable.
        _apviForm.AddInsurance(proofRequired, requirePerCommitment, company, policyNumber, received, receivedMonth, receivedDay, receivedYear, overrideComplianceCheck, effectiveMonth, effectiveDay, effectiveYear, expirationMonth, expirationDay, expirationYear, ref limit);
      }

      /// <summary>
      /// Just pass parms along to managed internal AP vendor insurance form.
      /// </summary>
      /// <param name="index"></param>
      /// <param name="proofRequired"></param>
      /// <param name="requirePerCommitment"></param>
      /// <param name="company"></param>
      /// <param name="policyNumber"></param>
      /// <param name="received"></param>
      /// <param name="receivedMonth"></param>
      /// <param name="receivedDay"></param>
      /// <param name="receivedYear"></param>
      /// <param name="overrideComplianceCheck"></param>
      /// <param name="effectiveMonth"></param>
      /// <param name="effectiveDay"></param>
      /// <param name="effectiveYear"></param>
      /// <param name="expirationMonth"></param>
      /// <param name="expirationDay"></param>
      /// <param name="expirationYear"></param>
      /// <param name="limit"></param>
      public void GetInsuranceValues(int index, out bool proofRequired, out bool requirePerCommitment, out string company, out string policyNumber, out bool received, out short receivedMonth, out short receivedDay, out short receivedYear, out bool overrideComplianceCheck, out short effectiveMonth, out short effectiveDay, out short effectiveYear, out short expirationMonth, out short expirationDay, out short expirationYear, ref double limit)
      {
        // Index selects which insurance row to read back after the dialog closes; the valid range
        // depends on how many rows the dialog holds.
        _apviForm.GetInsuranceValues(index, out proofRequired, out requirePerCommitment, out company, out policyNumber, out received, out receivedMonth, out receivedDay, out receivedYear, out overrideComplianceCheck, out effectiveMonth, out effectiveDay, out effectiveYear, out expirationMonth, out expirationDay, out expirationYear, ref limit);
      }

      /// <summary>
      /// Just pass parms along to managed internal AP vendor insurance form.
      /// </summary>
      /// <param name="title"></param>
      /// <param name="fromCommitment"></param>
      /// <param name="dirty"></param>
      /// <param name="okNotCancel"></param>
      public void ShowForm(string title, bool fromCommitment, out bool dirty, out bool okNotCancel)
      {

        // Set dialog title and pass in parm indicating whether or not its from commitment. 
        _apviForm.Text = "Insurance " + title;
        // Must be set before the dialog is shown, because the dialog reads it while showing
        // itself.
        _apviForm.DataInitiallyLoadedFromCommitment = fromCommitment;

        // Blocks until the user closes the modal dialog; the two out values below are read only
        // after that.
        _apviForm.ShowCommitmentInsuranceDialog();

        // Dirty and OK are independent: the user may change data and then cancel, so the caller
        // needs both to decide whether to save.
        dirty = _apviForm.IsDirty();
        okNotCancel = _apviForm.OK;
      }

      /// <summary>
      /// Returns status of cancel/ok button.
      /// </summary>
      /// <returns></returns>
      public bool OK()
      {
        
        // Reads the dialog's last result, so it only means something after ShowForm has returned
        // at least once.
        return _apviForm.OK;
      }

    }
}
