/*
 * Shows the progress of a data move that runs on its own thread, then passes the outcome to the
 * wizard's working set. Activating the page disables navigation, starts a MoveThread that calls
 * MoveData, and starts a half-second timer on the UI thread that polls until that thread stops.
 * MoveService progress events arrive on the move thread; they are copied into fields and
 * marshalled to the UI thread with BeginInvoke to update the label and bar. When the thread stops,
 * the timer callback stores MoveStatus and MoveSummary and raises ClickNext, while the cancel
 * button confirms with the user, records the cancel and cancels the thread.
 */
namespace Sage.Windows.Forms.ELNETIA
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Resources;
    using System.Reflection;
    using System.Text;
    using System.Timers;

    using Sage.Threading;
    using Sage.AOF;
    using Sage.Business.ELNETIA;
    using Sage.Formatting;

    public class MovePageUIElement : UIElementsBase, IClickNext
    {
        public event EventHandler ClickNext;
        public event EventHandler DisableNavBarButtons;

        private System.Windows.Forms.Panel progressPnl;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label progressLbl;
        private System.Windows.Forms.Button cancelMoveBtn;
        private System.Windows.Forms.Panel cancelBtnPnl;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel buttonSpacerPnl;
        // Instance of ArchiveMoveThread
        private MoveThread _thread;
        // Progress bar values
        private const int PROGRESS_MIN = 0;
        private const int PROGRESS_MAX = 100;
        private MethodInvoker _progressUpdate;
        private Sage.Business.ELNETIA.MoveAction _action;
        /// <summary>
        /// These progress fields are written on the move thread by moveAgent_ProgressUpdate and
        /// read later on the UI thread by ProgressUpdate.
        /// </summary>
        private int _itemBeingProcessed;
        private int _totalNumberOfItems;
        private TimeSpan _processTime = new TimeSpan(0);
        private bool _progressBarInitialized;
        /// <summary>
        /// Set by MoveData from MoveService.Move and read by OnTimeElapsed once the thread has
        /// stopped.
        /// </summary>
        private bool _success;
        private MoveService _moveService = new MoveService();
        private System.Timers.Timer _timer;
        private Panel progressLblPnl;
        private ResourceManager _resourceManager;
        private FormattingService _formattingService;
        private MoveStatus _moveStatus;

        #region Constructor
        public MovePageUIElement(object workingSet): base(workingSet)
        {
            InitializeComponent();

            _progressUpdate = new MethodInvoker(ProgressUpdate);
            _resourceManager = new System.Resources.ResourceManager("Sage.Windows.Forms.ELNETIA.StringTable", System.Reflection.Assembly.GetExecutingAssembly());
            _formattingService = new FormattingService();

            Description = _resourceManager.GetString("MOVE_SUBTITLE");
        }
        #endregion Constructor
		
        #region dispose
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion dispose

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressPnl = new System.Windows.Forms.Panel();
			this.cancelBtnPnl = new System.Windows.Forms.Panel();
			this.buttonSpacerPnl = new System.Windows.Forms.Panel();
			this.cancelMoveBtn = new System.Windows.Forms.Button();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.progressLblPnl = new System.Windows.Forms.Panel();
			this.progressLbl = new System.Windows.Forms.Label();
			this.progressPnl.SuspendLayout();
			this.cancelBtnPnl.SuspendLayout();
			this.progressLblPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// progressPnl
			// 
			this.progressPnl.Controls.Add(this.cancelBtnPnl);
			this.progressPnl.Controls.Add(this.progressBar);
			this.progressPnl.Controls.Add(this.progressLblPnl);
			this.progressPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressPnl.Location = new System.Drawing.Point(0, 0);
			this.progressPnl.Name = "progressPnl";
			this.progressPnl.Size = new System.Drawing.Size(368, 256);
			this.progressPnl.TabIndex = 2;
			// 
			// cancelBtnPnl
			// 
			this.cancelBtnPnl.Controls.Add(this.buttonSpacerPnl);
			this.cancelBtnPnl.Controls.Add(this.cancelMoveBtn);
			this.cancelBtnPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this.cancelBtnPnl.DockPadding.Top = 6;
			this.cancelBtnPnl.Location = new System.Drawing.Point(0, 55);
			this.cancelBtnPnl.Name = "cancelBtnPnl";
			this.cancelBtnPnl.Size = new System.Drawing.Size(368, 29);
			this.cancelBtnPnl.TabIndex = 3;
			// 
			// buttonSpacerPnl
			// 
			this.buttonSpacerPnl.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonSpacerPnl.Location = new System.Drawing.Point(287, 6);
			this.buttonSpacerPnl.Name = "buttonSpacerPnl";
			this.buttonSpacerPnl.Size = new System.Drawing.Size(6, 23);
			this.buttonSpacerPnl.TabIndex = 3;
			// 
			// cancelMoveBtn
			// 
			this.cancelMoveBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.cancelMoveBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelMoveBtn.Location = new System.Drawing.Point(293, 6);
			this.cancelMoveBtn.Name = "cancelMoveBtn";
			this.cancelMoveBtn.TabIndex = 2;
			this.cancelMoveBtn.Text = "Cancel &Move";
			this.cancelMoveBtn.Click += new System.EventHandler(this.cancelMoveBtn_Click);
			// 
			// progressBar
			// 
			this.progressBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.progressBar.Location = new System.Drawing.Point(0, 32);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(368, 23);
			this.progressBar.TabIndex = 0;
			// 
			// progressLblPnl
			// 
			this.progressLblPnl.Controls.Add(this.progressLbl);
			this.progressLblPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this.progressLblPnl.Location = new System.Drawing.Point(0, 0);
			this.progressLblPnl.Name = "progressLblPnl";
			this.progressLblPnl.Size = new System.Drawing.Size(368, 32);
			this.progressLblPnl.TabIndex = 5;
			// 
			// progressLbl
			// 
			this.progressLbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressLbl.Location = new System.Drawing.Point(0, 0);
			this.progressLbl.Name = "progressLbl";
			this.progressLbl.Size = new System.Drawing.Size(368, 32);
			this.progressLbl.TabIndex = 1;
			// 
			// MovePageUIElement
			// 
			this.Controls.Add(this.progressPnl);
			this.Name = "MovePageUIElement";
			this.Size = new System.Drawing.Size(368, 256);
			this.progressPnl.ResumeLayout(false);
			this.cancelBtnPnl.ResumeLayout(false);
			this.progressLblPnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
        #region Move Logic

		public void MoveData()
		{
			// Runs on the move thread, because MoveThread.CreateThread uses this method as its
			// ThreadStart. The service's progress events therefore also fire on that thread.
			_moveService.ProgressUpdate += new ProgressUpdateEventHandler(moveAgent_ProgressUpdate);

			_progressBarInitialized = false;

			IMoveData moveData = (IMoveData)((WorkingSetV1)WorkingSetReference()).GetValue("IMoveData");
            IJournal journal = (IJournal)((WorkingSetV1)WorkingSetReference()).GetValue("IJournal");

			// Move blocks until the move finishes or is cancelled. When it returns, the thread
			// stops, and the timer picks up _success.
			_success = _moveService.Move(moveData, journal);
		}

		public bool MovingData()
		{
			bool result = false;

			// The result is false before the first move starts and after the thread stops.
			if (_thread != null && _thread.ThreadRunning())
			{
				result = true;
			}

			return result;
		}


        public override bool OnElementActivate()
        {
            bool result = base.OnElementActivate();

            StartMove();

            return result;
        }

        private void StartMove()
        {
            if (DisableNavBarButtons != null)
            {
                // Disable the navigation bar buttons.
                DisableNavBarButtons(this, new EventArgs());
            }
                
            cancelMoveBtn.Focus();

            progressBar.Minimum = PROGRESS_MIN;
            progressBar.Maximum = PROGRESS_MAX;
            progressBar.Value = 0;

            // A cancel recorded by an earlier move does not carry over to this one.
            _moveStatus = MoveStatus.CompletedUnsuccessfully;

            if (_thread != null)
            {
                _thread.Dispose();
                _thread = null;
            }			

            _thread = new MoveThread(this);
            // Registers the new thread with the service so the move can be cancelled later through
            // _thread.Cancel().
            _moveService.SetCancelableThread(_thread);
            _thread.Invoke();

            if (_timer != null)
			{
				_timer.Dispose();
				_timer = null;
			}
			_timer = new System.Timers.Timer(500);
			_timer.Elapsed += new ElapsedEventHandler(OnTimeElapsed);
			// With SynchronizingObject set to this control, Elapsed runs on the UI thread. That
			// lets OnTimeElapsed touch the working set and raise ClickNext.
			_timer.SynchronizingObject = this;
			_timer.Enabled = true;
        }

        private void OnTimeElapsed(object source, System.Timers.ElapsedEventArgs e)
		{
			// Each tick does nothing while the move is still running. The first tick after it
			// stops disposes the timer, so the work below runs only once per move.
			if (!_thread.ThreadRunning())
			{
				if (_timer != null)
				{
					_timer.Enabled = false;
					_timer.Dispose();
					_timer = null;
				}

                // A reported success overrides a pending user cancel. Otherwise a cancel recorded
                // by cancelMoveBtn_Click is kept, and any other result counts as unsuccessful.
                if (_success)
                {
                    _moveStatus = MoveStatus.CompletedSuccessfully;
                }
                else if (_moveStatus != MoveStatus.CancelledByUser)
                {
                    _moveStatus = MoveStatus.CompletedUnsuccessfully;
                }

                // Save the status so that another page can pick it up.
                ((WorkingSetV1)WorkingSetReference()).AddValue("MoveStatus", _moveStatus);


                // Get the move summary and save it off to the working set for the next page to pick up.
                string summary = _moveService.MoveSummary();
                if (summary != null)
                {
                    ((WorkingSetV1)WorkingSetReference()).AddValue("MoveSummary", summary);
				}

                // Raising ClickNext makes the wizard move on to the page that reads MoveStatus and
                // MoveSummary.
                if (ClickNext != null)
                {
                    ClickNext(this, new EventArgs()); 
                }
			}
		}

        private void cancelMoveBtn_Click(object sender, System.EventArgs e)
        {    
            if (_thread != null && _thread.ThreadRunning())
            {
                ArchiveMetaData _metaData = (ArchiveMetaData)((WorkingSetV1)WorkingSetReference()).GetValue("ArchiveMetaData");
                StringBuilder text = new StringBuilder(_resourceManager.GetString("CANCEL_MOVE_WARNING"));

                // CancelMoveWarning comes from the MovingPage attribute and is empty when that
                // attribute is absent.
                StringBuilder cancelWarning = new StringBuilder(_formattingService.ReplaceDescriptions(_metaData.CancelMoveWarning.ToString()));
                // An empty custom warning means the default second part is used. A whitespace-only
                // one, such as a bare "\r", is appended without blank lines. Any other custom text
                // is appended after two blank lines.
                if (cancelWarning.Length == 0)
                {
                    text.Append("\r\r"); // Need to add spaces before default message.
                    cancelWarning.Append(_resourceManager.GetString("CANCEL_MOVE_WARNING_PART_2"));
                }
                else if (cancelWarning.ToString().Trim().Length != 0) // New line is just '\r'.
                {
                    text.Append("\r\r"); // Need to add spaces before custom message.
                }

                text.Append(cancelWarning.ToString());

			    // The default button is No, so pressing Enter does not cancel the move.
			    DialogResult dr = MessageBox.Show(this, text.ToString(), _resourceManager.GetString("CANCEL_MOVE"),MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button2);
			    if (dr == DialogResult.Yes)
			    {
				    Cursor.Current = Cursors.WaitCursor;
                    cancelMoveBtn.Enabled = false;
                    // Set before the thread stops, because the timer callback can run inside the
                    // DoEvents loop. OnTimeElapsed keeps it unless the move reported success.
                    _moveStatus = MoveStatus.CancelledByUser;
				    _thread.Cancel();
                    // Application.DoEvents keeps the UI pumping until the move thread stops, so
                    // the timer can fire during this loop. The cursor is reset each pass because
                    // processing messages can change it.
                    while (_thread.ThreadRunning())
                    {
                        Application.DoEvents();
                        Cursor.Current = Cursors.WaitCursor;
                    }
                    Cursor.Current = Cursors.Default;
			    }
            }
        }

		private void moveAgent_ProgressUpdate(object sender, ProgressUpdateEventArgs e)
		{
			_action = e.MoveAction;
			_totalNumberOfItems = e.TotalNumberOfItems;
			_itemBeingProcessed = e.ItemBeingProcessed;
            _processTime = e.ProcessTime;

			// BeginInvoke queues ProgressUpdate on the UI thread without blocking the move thread.
			// A later event can overwrite these fields before the queued call reads them.
			BeginInvoke(_progressUpdate);
		}

		private void ProgressUpdate()
		{
			IReviewPage _reviewPage = (IReviewPage)((WorkingSetV1)WorkingSetReference()).GetValue("IReviewPage");

			// Every call ends with PerformStep. Reading advances the bar by 10% of its current
			// maximum, for example 10 of 100. Moving sizes the bar once, then advances by its
			// Step. Cleanup sets Step to the remaining distance so the bar fills.
			switch ( _action )
			{
				case MoveAction.Reading:
					progressLbl.Text = String.Format(_resourceManager.GetString("READING_DATA"), FormattingService.ModifyString(_reviewPage.DataType, FormattingService.Modifier.CapitalizeFirstLetter));
					progressBar.Step = Convert.ToInt32(this.progressBar.Maximum * .10);
					break;
				case MoveAction.Moving:
                    string timeRemaining = CalculateTimeRemaining();

                    if (timeRemaining == _resourceManager.GetString("UNKNOWN"))
                    {
                        progressLbl.Text = String.Format(_resourceManager.GetString("PROGRESS"), _reviewPage.DataType, _itemBeingProcessed, _totalNumberOfItems);
                    }
                    else
                    {
                        progressLbl.Text = String.Format(_resourceManager.GetString("PROGRESS_WITH_TIME_REMAINING"), new object[] { _reviewPage.DataType, _itemBeingProcessed, _totalNumberOfItems, timeRemaining });
                    }
					InitializeProgressBar();
					break;
				case MoveAction.Cleanup:
					progressLbl.Text = _resourceManager.GetString("CLEANUP");
					progressBar.Step = progressBar.Maximum - progressBar.Value;
					break;
			}

			progressBar.PerformStep();
		}

        private string CalculateTimeRemaining()
        {
            // With no elapsed time yet, the result is the UNKNOWN string. ProgressUpdate compares
            // against that string to choose the shorter label format.
            if (_processTime.Ticks <= 0)
            {
                return _resourceManager.GetString("UNKNOWN");
            }

            // Example: 10 s elapsed (100,000,000 ticks) at item 5 of 20 gives (20,000,000 − 1) ×
            // 16 = 319,999,984 ticks, about 31.99 s. That falls through to the seconds branch and
            // yields 31 plural seconds.
            TimeSpan estimatedTimeRemaining = new TimeSpan(
                ((_processTime.Ticks / _itemBeingProcessed) - 1) * (_totalNumberOfItems - (_itemBeingProcessed - 1)));

            int hoursLeft = estimatedTimeRemaining.Hours;
            int minutesLeft = estimatedTimeRemaining.Minutes;
            int secondsLeft = estimatedTimeRemaining.Seconds;

            string hour, minute, second;

            // Hours are shown with minutes, and seconds are dropped in that case. Minutes are
            // rounded up when 30 or more seconds remain, so 2 min 40 s shows as 3 minutes.
            if (hoursLeft > 0)
            {
                hour = _resourceManager.GetString("HOUR");
                if (hoursLeft > 1)
                {
                    hour = FormattingService.ModifyString(hour, "P");
                }

                if (minutesLeft == 0)
                {
                    return string.Format("{0} {1}", hoursLeft, hour);
                }
                else
                {
                    minute = _resourceManager.GetString("MINUTE");
                    if (minutesLeft > 1)
                    {
                        minute = FormattingService.ModifyString(minute, "P");
                    }

                    return string.Format("{0} {1}, {2} {3}", hoursLeft, hour, minutesLeft, minute);
                }
            }
            else if (minutesLeft > 0)
            {
                if (secondsLeft >= 30)
                {
                    minutesLeft++;
                }

                minute = _resourceManager.GetString("MINUTE");
                if (minutesLeft > 1)
                {
                    minute = FormattingService.ModifyString(minute, "P");
                }

                return string.Format("{0} {1}", minutesLeft, minute);
            }
            else
            {
                second = _resourceManager.GetString("SECOND");
                // Zero seconds shows as 1 second, so the label never reads 0.
                if (secondsLeft == 0)
                {
                    secondsLeft = 1;
                }
                if (secondsLeft > 1)
                {
                    second = FormattingService.ModifyString(second, "P");
                }

                return string.Format("{0} {1}", secondsLeft, second);
            }
            
        }

		private void InitializeProgressBar()
		{
			if (_progressBarInitialized == false) //It is only the first time that the progress bar is created
			{
				// Example with 20 items: 200 + 20 + 20 gives a maximum of 240. The value starts at
				// 20 with a step of 10, and the PerformStep after this call moves it to 30.
				int firstSegment = _totalNumberOfItems*10; //Initial 10% of the progress bar is the firstSegment
				progressBar.Step = 10; //Step of the firstSegment is 10(%)..first 10% of 100 is 10 and step here represents the same thing
				int secondSegment = _totalNumberOfItems; //The second segment is the actual process..to update : is the totalnumber of write calls to the server amd retrieve the updated record
				int thirdSegment  = _totalNumberOfItems; //total number of delete calls amd deleting
				int totalRange = firstSegment + secondSegment + thirdSegment; //Maximum range is minimum reading data increments + secondary
				progressBar.Maximum = totalRange;
				progressBar.Value = thirdSegment;//total number of records updated (server call amd updating the _globalid
				_progressBarInitialized = true; //My progress bar has been initialized.	
			}
		}
        #endregion Move Logic

    }
}
