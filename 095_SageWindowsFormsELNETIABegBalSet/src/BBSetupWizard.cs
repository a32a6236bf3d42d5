/*
 * Adapts the beginning balances wizard to the setup host's wizard contract. The caller sets
 * WorkingSet, PreviewMode and WizardID, then reads HostControl, which creates one BBWizardHost,
 * copies selected working-set values and these settings into it, and subscribes to its Finish and
 * Close events, which are re-raised here with the wizard ID. WorkingSet must be assigned before
 * HostControl is first read, and later changes to PreviewMode or WizardID do not reach a host that
 * already exists.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Sage.AOF;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard {
  [System.CLSCompliant(false)]
  public class BBSetupWizard 
  : Sage.Windows.Forms.ELNETIA.SetupCentral.IWizard,
    Sage.AOF.IRequireWorkingSet {

    public BBSetupWizard () {
    }

    #region Events

    public event WizardEvent Close;
    public event WizardEvent Finish;

    #endregion

    #region Public Methods
    // Check if wizard can close.
    public bool CanClose () {
      // With no host created yet, nothing can block closing.
      if (_wizHost == null) {
        return true;
      }
      else {
        return _wizHost.CanClose();
      }
    }
    public void OnContentWindowClose () {
      if (_wizHost != null) {
        _wizHost.OnContentWindowClose();
      }
    }
    public bool CheckPreconditions () {
      return true;
    }
    #endregion

    #region IWizard Members

    public System.Windows.Forms.Control HostControl {
      get {
        // The host is built only on the first read, so later reads return the same instance and
        // the handlers are attached once.
        if (_wizHost == null) {
          _wizHost = new BBWizardHost();
          _wizHost.workingSet.AddValue("AppShell", _wSet.GetValue("AppShell"));
          _wizHost.workingSet.AddValue("PreviewMode", this.PreviewMode);

          _wizHost.workingSet.AddValue("WizTaskID", this.WizardID);
          _wizHost.workingSet.AddValue("ChecklistTaskLauncher", _wSet.GetValue("ChecklistTaskLauncher"));
          _wizHost.workingSet.AddValue("AccountingConnection", _wSet.GetValue("AccountingConnection"));

          _wizHost.Finish += new BBWizardHostEventHandler(this.OnFinish_WizardHost);
          _wizHost.Close += new BBWizardHostEventHandler(this.OnClose_WizardHost);
        }

        return _wizHost;
      }
    }

    public bool HasPreviewMode {
      get {
        return true;
      }
    }
    public bool PreviewMode{
      get{
        return _bPreviewMode;
      }
      set{
        _bPreviewMode = value;
      }
    }
    public string WizardID {
      get {
        return _sWizID;
      }
      set {
        _sWizID = value;
      }
    }

    #endregion

    #region IRequireWorkingSet Members

    public WorkingSet WorkingSet {
      get {
        return _wSet;
      }
      set {
        _wSet = value;
      }
    }

    #endregion

    #region Private Methods

    private void OnFinish_WizardHost(object sender) {
      // Raised only when someone has subscribed.
      if (Finish != null)
        Finish(sender, new WizardEventArgs(this.WizardID));
    }

    private void OnClose_WizardHost(object sender) {
      if (Close != null)
        Close(sender, new WizardEventArgs(this.WizardID));
    }

    #endregion

    #region Private Members

    private  Sage.AOF.WorkingSet _wSet;
    /// <summary>
    /// Stays null until HostControl is first read, which is what CanClose and OnContentWindowClose
    /// check.
    /// </summary>
    private BBWizardHost _wizHost = null;
    private bool _bPreviewMode;
    private string _sWizID;

    #endregion
  }
}
