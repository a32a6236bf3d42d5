/*
 * Shell content window that opens Setup Central as its form for the connected company, and passes
 * the shell's close checks and close notice on to that form.
 */
using System.Windows.Forms;

using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Connect;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Windows.Forms.Controls;
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	public class SetupCentralContentWindow : FormContentWindow
	{
		#region Fields
		/// <summary>
		/// Set by CreateContentWindow. It is null before the form exists and after close, and while
		/// it is null the close check is just the base result.
		/// </summary>
		SetupCentralFrame _form = null;
		#endregion

		#region Constructors
		
		public SetupCentralContentWindow()
		{
			this.Name = "Setup Central";
			this.EnableWhatsThisHelp = true;
		}
      #endregion

		#region Overrides

      /// <summary>
      /// Setup Central works on the shell's session, the desktop's company. With no company there
      /// nothing opens; the desktop says why.
      /// </summary>
      protected override Form CreateContentWindow()
      {
			ELNETIASession session = ELNETIASessionFactory.GetELNETIASession();
			if (session.ConnectionState != ELNETIASession.ConnectedState.Connected)
			{
				throw new System.Data.DataException("The data folder " + session.CompanyDataFolder + " holds no company to set up.");
			}
			_form = new SetupCentralFrame(this.AppShell);
			return _form;
		}

		protected override bool OnCanClose()
		{
			bool bOk = base.OnCanClose();

			if(bOk == true && _form != null)
			{
				bOk = _form.CanClose();
			}

			return bOk;
		}

		protected override void OnClose(bool formClosed)
		{
			if(_form != null)
			{
				_form.OnContentWindowClose();
			}

			// The frame is told of the close before the base close runs, and the reference is
			// dropped only afterwards.
			base.OnClose (formClosed);
			_form = null;
		}

      #endregion
   }
}
