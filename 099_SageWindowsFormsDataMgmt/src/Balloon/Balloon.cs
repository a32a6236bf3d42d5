using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Sage.Windows.Forms.DataMgmt.Balloon
{
    /// <summary>
    /// A balloon similar to one of a MessageBox.  It shares the same look and
    /// feel as a MessageBox and can use up to a maximum of Title, Text, and Icon.
    /// </summary>
    public class Balloon : IDisposable
    {
        /// <summary>
        /// The common-controls tooltip window class; the TTM_ messages below only apply to a window
        /// of this class.
        /// </summary>
        private const string m_className = "tooltips_class32";
        private BalloonWindow m_balloonWindow = null;
        private BalloonIcon m_icon = BalloonIcon.Info;
        private Native.TOOLINFO m_toolInfo;
        private bool m_disposed = false;
        private Control m_parentControl = null;
        private string m_title;
        private string m_text;
        private BalloonAlignment m_alignment = BalloonAlignment.LeftMiddle;
        private BalloonPosition m_position;
        /// <summary>
        /// Maximum tip width in pixels, sent with TTM_SETMAXTIPWIDTH.
        /// </summary>
        private const int m_maxWidth = 250;
        private bool m_isStemCentered = true;
        private bool m_allowClosing = true;
        private bool m_isPositionAbsolute = true;


        /// <summary>
        /// Creates a balloon attached to the given parent control.
        /// </summary>
        /// <param name="parentForm"></param>
        /// <param name="parentControl"></param>
        public Balloon(Form parentForm, Control parentControl)
        {
            // Both are required: the form's Move event and the control's MouseEnter and
            // HandleDestroyed events are what hide the balloon.
            if (parentForm == null)
            {
                throw new ArgumentNullException("parentForm");
            }

            if (parentControl == null)
            {
                throw new ArgumentNullException("parentControl");
            }

            m_parentControl = parentControl;

            m_balloonWindow = new BalloonWindow();
            m_balloonWindow.WindowClosed += new BalloonWindowClosedEventHandler(BalloonWindow_WindowClosed);

            //this must be hooked up so if the user moves the form that the balloon will go away
            parentForm.Move += new EventHandler(parentForm_Move);

            //hooking up events to the parent control so that if the user does any of the following, the balloon will go away
            parentControl.MouseEnter += new EventHandler(parentControl_MouseEnter);
            // The tool's hwnd is the parent control's handle, so the balloon is hidden when that
            // handle goes away.
            parentControl.HandleDestroyed += new EventHandler(parentControl_HandleDestroyed);

        }

        /// <summary>
        /// The mouse enters the parent control, make sure the balloon is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void parentControl_MouseEnter(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        ///The parent form is moved, the balloon needs to be closed 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void parentForm_Move(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// The parent control is closed, therefore the balloon must also close.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void parentControl_HandleDestroyed(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// gets the styles for the balloon.  TTS_NOPREFIX, TTS_BALLOON styles are not defined in WinForms but
        /// are defined in CommCtrl.h in the Platform SDK
        /// </summary>
        /// <returns></returns>
        private uint getStyles()
        {
            uint TTS_NOPREFIX = 0x02; //keeps ampersands in the text from being stripped
            uint TTS_BALLOON = 0x40; //makes the balloon styled (give it the nice little arrow)
            uint TTS_ALWAYSTIP = 0x01; //shows the tip even when the owner window is inactive

            return TTS_ALWAYSTIP | TTS_NOPREFIX | TTS_BALLOON;
        }

        /// <summary>
        /// gets the flags for the balloon
        /// </summary>
        /// <returns></returns>
        private uint getFlags()
        {
            // Tells the control that uId holds a window handle rather than an app-defined id.
            uint TTF_IDISHWND = 0x0001;
            // Lets mouse messages over the tip pass through to the window beneath.
            uint TTF_TRANSPARENT = 0x0100;
            // Lets link markup in the text be shown as links.
            uint TTF_PARSELINKS = 0x1000;

            uint flags = TTF_IDISHWND | TTF_TRANSPARENT | TTF_PARSELINKS | Native.TTF_TRACK | Native.TTF_SUBCLASS; //this allows mouse messages to be sent to the balloon window
            
            return flags;
        }

        /// <summary>
        /// Shows the balloon with a timer that controls how long the balloon is visible.  If
        /// the number is 0, it will show indefinitely.
        /// </summary>
        public void Show()
        {
            // Shows with no timer.
            Show(0);
        }

        /// <summary>
        /// Shows the balloon with a timer that controls how long the balloon is visible.  If
        /// the number is 0, it will show indefinitely.
        /// </summary>
        /// <param name="timerValue"></param>
        public void Show(int timerValue)
        {
            //if the balloon is currently showing, hide and clean it up and re-create a new
            //window and tool
            Hide();

            //this creates the window and fills in the native object TOOLINFO
            createBalloon();

            //finally, actually show the balloon
            ShowOrHide(true);

            // timerValue is in seconds; 0 or a negative value starts no timer and the balloon
            // stays until hidden. Example: 5 gives an Interval of 5000 ms. Values above 2147483
            // overflow the int multiplication.
            if (timerValue > 0)
            {
                Timer timer = new Timer() { Interval = 1000 * timerValue };
                timer.Tick += new EventHandler(delayTimer_Tick);
                timer.Start();
            }
        }

        /// <summary>
        /// the delay timer has expired.  Hide the balloon.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void delayTimer_Tick(object sender, EventArgs e)
        {
            ((Timer)sender).Stop();
            // The timer stops on its first tick, so it hides the balloon at most once.
            Hide();
        }

        /// <summary>
        /// Hides the balloon if it was already being displayed.
        /// </summary>
        public void Hide()
        {
            // Tracking is turned off while the handle still exists, and only then is the window
            // destroyed; reversing these would send the message to a destroyed handle.
            ShowOrHide(false);
            if (m_balloonWindow != null)
            {
                m_balloonWindow.DestroyHandle();
            }
        }

        /// <summary>
        /// shows or hides the balloon.
        /// </summary>
        /// <param name="shouldShow"></param>
        private void ShowOrHide(bool shouldShow)
        {
            // The tooltip control reads TOOLINFO from unmanaged memory, so a native copy is made
            // for each call and freed once the synchronous SendMessage returns.
            IntPtr toolinfoPtr;
            toolinfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(m_toolInfo));
            Marshal.StructureToPtr(m_toolInfo, toolinfoPtr, false);

            // Zero deactivates tracking; any nonzero wParam activates it.
            IntPtr show = new IntPtr(0);

            if (shouldShow)
            {
                show = new IntPtr(-1);
            }

            //TTM_TRACKACTIVATE - Activates or deactivates a tracking tooltip. This causes the tooltip to show even though the mouse isn't over the control, but only when it's displayed.
            Native.SendMessage(m_balloonWindow.Handle, Native.TTM_TRACKACTIVATE, show, toolinfoPtr);

            Marshal.FreeHGlobal(toolinfoPtr);
        }

        /// <summary>
        /// create a balloon and populate the toolinfo object with the balloon information
        /// </summary>
        private void createBalloon()
        {
            // Destroys any earlier tooltip window so CreateHandle starts from a fresh window.
            if (m_balloonWindow != null)
            {
                Hide();
            }

            CreateParams createParams = new CreateParams();
            createParams.ClassName = m_className;
            createParams.Style = (int)getStyles();
            // Like Title, Text, Icon, Alignment and IsPositionAbsolute, this is read only here, so
            // a change takes effect at the next Show.
            if(AllowClosing)
                createParams.Style |= BalloonWindow.TTS_CLOSE;
            m_balloonWindow.CreateHandle(createParams);

            m_toolInfo = new Native.TOOLINFO();

            //required by windows - if you don't populate all of them, the balloon won't show
            m_toolInfo.cbSize = Marshal.SizeOf(m_toolInfo);
            m_toolInfo.uFlags = (int)getFlags();

            // TTF_ABSOLUTE places the tip exactly at the TTM_TRACKPOSITION point; otherwise
            // TTF_CENTERTIP centers the tip on that point.
            if (IsPositionAbsolute)
                m_toolInfo.uFlags |= Native.TTF_ABSOLUTE;
            else
                m_toolInfo.uFlags |= 0x0002; //TTF_CENTERTIP

            // With TTF_IDISHWND, uId is taken as a window handle; here it is the balloon window's
            // own handle.
            m_toolInfo.uId = m_balloonWindow.Handle;
            m_toolInfo.lpszText = this.Text;
            // Reading Control.Handle creates the parent's handle if it does not exist yet.
            m_toolInfo.hwnd = this.m_parentControl.Handle;

            Native.GetClientRect(this.m_parentControl.Handle, ref m_toolInfo.rect);
            Native.ClientToScreen(m_parentControl.Handle, ref m_toolInfo.rect);        

            // HWND_TOPMOST keeps the balloon above other windows. SWP_NOACTIVATE leaves focus in
            // the form. SWP_NOMOVE and SWP_NOSIZE make the zero position and size ignored.
            Native.SetWindowPos(
                m_balloonWindow.Handle, Native.HWND_TOPMOST,
                0, 0,
                0, 0,
                Native.SWP_NOACTIVATE | Native.SWP_NOMOVE | Native.SWP_NOSIZE);

            IntPtr toolinfoPtr;
            toolinfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(m_toolInfo));
            Marshal.StructureToPtr(m_toolInfo, toolinfoPtr, false);

             
            //TTM_ADDTOOLW - Adds a tool (for example, its bounding rectangle) to the list maintained by the tooltip control
            //it returns a TOOLINFO that has the Id filled.
            Native.SendMessage(m_balloonWindow.Handle, Native.TTM_ADDTOOLW, IntPtr.Zero, toolinfoPtr);
            // The native control may write back into the buffer, so m_toolInfo is refreshed from
            // it before the buffer is freed. ShowOrHide later marshals this copy, so the tool it
            // activates matches the one added here.
            m_toolInfo = (Native.TOOLINFO)Marshal.PtrToStructure(toolinfoPtr, typeof(Native.TOOLINFO));

            //TTM_SETMAXTIPWIDTH - Sets the maximum width for a tooltip window. This message enables multiple-line text in the tooltip by inserting carriage returns in the text to break lines when they are too long for the resulting tooltip window
            Native.SendMessage(m_balloonWindow.Handle, Native.TTM_SETMAXTIPWIDTH, IntPtr.Zero, new IntPtr(m_maxWidth));

            //title and icon has to be handled like this because it requires the the title to be WPARAM and
            //the icon to be as an LPARAM
            IntPtr titlePtr;
            IntPtr iconPtr;

            // The string is freed at the end of this method, after TTM_SETTITLE has returned; a
            // null Title passes a zero pointer.
            titlePtr = Marshal.StringToHGlobalAuto(Title);
            // The BalloonIcon value is passed unchanged as wParam, so its numbers must be the icon
            // codes TTM_SETTITLE expects.
            iconPtr = new IntPtr((int)Icon);

            //TTM_SETTITLE 
            //Sets the title and icon for the tooltip.
            //When using TTM_SETTITLE, if the version of the comctl32.dll you are using is 
            //not compatible, then the version is too old and this message will fail, so update your MANIFEST file.
            Native.SendMessage(m_balloonWindow.Handle, Native.TTM_SETTITLE, iconPtr, titlePtr);

            // Must run after the read-back above, since it uses the rect from the refreshed
            // m_toolInfo.
            SetBalloonPosition(m_toolInfo.rect);

            Marshal.FreeHGlobal(toolinfoPtr);
            Marshal.FreeHGlobal(titlePtr);

        }

        /// <summary>
        /// sets the position of the balloon with its arrow within the confines of the parent control 
        /// </summary>
        /// <param name="rect"></param>
        private void SetBalloonPosition(Native.RECT rect)
        {
            int x=0;
            int y=0;

            //based on the BalloonAlignment, the x and y is calculated and the arrow is placed at the
            //appropriate place based on the coordinates calculated here.
            switch (Alignment)
            {
                case BalloonAlignment.TopLeft:
                    {
                        x = rect.left;
                        y = rect.top;
                        break;
                    }
                case BalloonAlignment.TopMiddle:
                    {
                        x = rect.left + (rect.right / 2);
                        y = rect.top;
                        break;
                    }
                case BalloonAlignment.TopRight:
                    {
                        x = rect.left + rect.right;
                        y = rect.top;
                        break;
                    }
                case BalloonAlignment.LeftMiddle:
                    {
                        x = rect.left;
                        y = rect.top + (rect.bottom / 2);
                        break;
                    }
                case BalloonAlignment.RightMiddle:
                    {
                        x = rect.left + rect.right;
                        y = rect.top + (rect.bottom / 2);
                        break;
                    }
                case BalloonAlignment.BottomLeft:
                    {
                        x = rect.left;
                        y = rect.top + rect.bottom;
                        break;
                    }
                case BalloonAlignment.BottomMiddle:
                    {
                        x = rect.left + (rect.right / 2);
                        y = rect.top + rect.bottom;
                        break;
                    }
                case BalloonAlignment.BottomRight:
                    {
                        x = rect.left + rect.right;
                        y = rect.top + rect.bottom;
                        break;
                    }
            }


            // Example: x = 300, y = 200 gives 200 * 65536 + 300 = 13107500 (0x00C8012C).
            int lParam = Native.MAKELONG(x, y); //x goes into the low word and y into the high word

            //TTM_TRACKPOSITION 
            //Sets the tracking position of a tracking tooltip. 
            //This causes the tooltip to be displayed at the given coordinates,
            //even if the mouse isn't over the control.
            IntPtr lParamPtr = new IntPtr(lParam);
            Native.SendMessage(m_balloonWindow.Handle, Native.TTM_TRACKPOSITION, IntPtr.Zero, lParamPtr);
            
        }


        /// <summary>
        /// gets the parent control.
        /// </summary>
        public Control ParentControl
        {
            get
            {
                return m_parentControl;
            }
        }

        /// <summary>
        /// sets the title of the balloon that is the bolded text above the balloon text.  Use this just like 
        /// you would use the title for a MessageBox.
        /// </summary>
        public string Title
        {
            set
            {
                m_title = value;
            }
            get
            {
                return m_title;
            }
        }

        /// <summary>
        /// the message for the balloon (not the title) 
        /// </summary>
        public string Text
        {
            set
            {
                m_text = value;
            }
            get
            {
                return m_text;
            }
        }

        /// <summary>
        /// sets the icon to be used for the balloon. see BalloonIcon for information of what values are available
        /// </summary>
        public BalloonIcon Icon
        {
            set
            {
                m_icon = value;
            }
            get
            {
                return m_icon;
            }
        }

        /// <summary>
        /// determines if the user will be able to close the balloon.  if set, there will be a close button
        /// to the upper right of the balloon
        /// </summary>
        public bool AllowClosing
        {
            set
            {
                m_allowClosing = value;
            }
            get
            {
                return m_allowClosing;
            }
        }


        /// <summary>
        /// sets the position of the balloon relative to the parent.
        /// </summary>
        public BalloonAlignment Alignment
        {
            set
            {
                m_alignment = value;
            }
            get
            {
                return m_alignment;
            }
        }

        /// <summary>
        /// sets the position of the balloon stowed vs out of the way (does not currently work).
        /// </summary>
        public BalloonPosition Position
        {
            set
            {
                m_position = value;
            }
            get
            {
                return m_position;
            }
        }

        /// <summary>
        /// specifies whether the stem is centered or to one of the sides.
        /// </summary>
        public bool IsStemCentered
        {
            set
            {
                m_isStemCentered = value;
            }
            get
            {
                return m_isStemCentered;
            }
        }

        /// <summary>
        /// Adding support for absolute positioning of balloons.
        /// </summary>
        public bool IsPositionAbsolute
        {
            set
            {
                m_isPositionAbsolute = value;
            }
            get
            {
                return m_isPositionAbsolute;
            }
        }

        #region IDisposable Members


        /// <summary>
        /// This cleans up the object manually and suppresses the garbage collectors calling of the finalizer,
        /// since we cleaned up the data ourselves.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This cleans up the balloon by hiding it the first time it is disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Hide runs only on the first call; later calls only set the flag again.
            if (!m_disposed)
            {
                Hide();
            }

            m_disposed = true;
        }


        /// <summary>
        /// if the user closes the window, hide the balloon.
        /// </summary>
        private void BalloonWindow_WindowClosed()
        {
            // Raised when the user closes the balloon with its close button; this also destroys
            // the window handle.
            Hide();
        }


        #endregion


    }
}
