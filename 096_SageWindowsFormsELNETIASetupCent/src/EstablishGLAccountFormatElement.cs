/*
 * Applies the industry account format to the accounting database on each activation, through a new
 * ConfigurationService. Failures go to the Setup Central exception handler. If the handler does
 * not handle an exception, it is rethrown wrapped with the same message. If it does handle it,
 * activation continues to the base class.
 */
using System;
using System.Windows.Forms;

using Sage.Data.AOF;
using Sage.Windows.Forms.ELNETIA.Shared;
using static Sage.Business.ELNETIA.FormattingService;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
    public class EstablishGLAccountFormatElement : NonUIElementsBase
    {
        public EstablishGLAccountFormatElement(object oWorkingSet)
            : base(oWorkingSet)
        {
        }

        #region overrides

        public override bool OnElementActivate()
        {
            ConfigurationService config = new ConfigurationService();

            try
            {
                config.Industry.ApplyAccountFormat(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()));
            }
            catch (Exception ex)
            {
                StandardExceptionHandler h = new StandardExceptionHandler("Setup Central");
                if (!h.HandleException(ex)) { throw new Exception(ex.Message, ex); }
            }

            return base.OnElementActivate();
        }

        #endregion
    }
}
