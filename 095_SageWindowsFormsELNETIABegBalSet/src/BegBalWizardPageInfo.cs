using System;
using Sage.Data.AOF;
using Sage.Business.Shared;
using Sage.Business.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard
{
    /// <summary>
    /// Delegate used for host callback from payroll pages
    /// </summary>
    /// <param name="sender">Sender of the events</param>
    public delegate void BBWizardHostEventHandler(object sender);
}

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
    /// <summary>
    /// Callback that reports whether the old system has been reconciled.
    /// </summary>
    public delegate void OnReconciledOldSystemEventHandler(bool bReconciled);

    /// <summary>
    /// Delegate used for update element callback
    /// </summary>
    public delegate void UpdateElementStatusEventHandler();
}
