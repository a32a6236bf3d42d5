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
	/// <summary>
	/// Hosts a SetupCentralFrame in the app shell and forwards close checks and close notices to
	/// it.
	/// </summary>
	public class SetupCentralContentWindow : FormContentWindow
	{
		#region Fields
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
      /// Setup Central works on the desktop's company, the data folder that the desktop keeps in its
      /// global data store (&lt;desktop ID&gt;DataFolder): its session and connection become the
      /// process's own before the frame opens. With no company there nothing opens; the desktop says why.
      /// </summary>
      protected override Form CreateContentWindow()
      {
			ELNETIASession session = new ELNETIASession(AppShell.GlobalDataStore.GetData(AppShell.ID + "DataFolder") as string, System.Environment.UserName, "");
			ConnectionProvider.EstablishCompanyConnections(session);
			if (session.ConnectionState != ELNETIASession.ConnectedState.Connected)
			{
				throw new System.Data.DataException("The data folder " + session.CompanyDataFolder + " holds no company to set up.");
			}
			new WorkingSet().SetValue(Sage.AOF.Constants.Session, session, WorkingSetScope.Management);
			CurrentConnectionInfo.SetAccountingInfo(session.CompanyDataFolderConnection);
			_form = new SetupCentralFrame(this.AppShell);
			return _form;
		}

		/// <summary>
		/// The frame is asked only when the base class already allows closing, so either side can
		/// veto.
		/// </summary>
		protected override bool OnCanClose()
		{
			bool bOk = base.OnCanClose();

			if(bOk == true && _form != null)
			{
				bOk = _form.CanClose();
			}

			return bOk;
		}

		/// <summary>
		/// The frame is told before the base close runs. _form is then cleared so later calls skip
		/// the frame.
		/// </summary>
		protected override void OnClose(bool formClosed)
		{
			if(_form != null)
			{
				_form.OnContentWindowClose();
			}

			base.OnClose (formClosed);
			_form = null;
		}

      #endregion
   }
}
