/*
 * Base Windows form for the 1099 screens. On construction it runs the Bratalin update check, sets
 * the window title and creates two tooltip providers. It also extracts an icon handle from the
 * running executable and wraps it in an Icon that base_Load applies. Dispose(bool) frees that
 * native handle on both the explicit and the finalizer path. Derived forms also get ValidateFEIN,
 * which counts character classes and, for Canadian IDs, checks each character position.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    /// Base form for the 1099 screens. Construction runs the update check, which can throw
    /// BratalinErrorException when the user starts or cancels an update. It also loads the
    /// executable's icon, which is applied on load.
    /// </summary>
    [System.CLSCompliant(true)]
    public class Bratalin1099Form : Form
    {
        /// <summary>
        /// Set by the public Dispose after its first run, so later calls skip both the cleanup and
        /// the finalizer suppression.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// UNDEFINED when the parameterless constructor is used. It is assigned only after
        /// Initialize returns, so a thrown update exception leaves no form at all.
        /// </summary>
        protected BratalinCountryCode m_Country;
        private Icon _icon = null;
        /// <summary>
        /// Icon.FromHandle does not take ownership of this handle, so Dispose(bool) frees it with
        /// DestroyIcon on its own, apart from disposing _icon.
        /// </summary>
        private IntPtr _hIcon = System.IntPtr.Zero;
        private const int _nDefaultIconIndex = 0;
        private const int _nDefaultNumIcons = 1;
        private const string _szShell32DllName = "Shell32";
        private ToolTip _historyButton1099ToolTip;
        private ToolTip _generateButton1099ToolTip;

        public Bratalin1099Form()
        {
            this.Initialize();
            m_Country = BratalinCountryCode.UNDEFINED;
        }

        /// <summary>
        /// Finalizer path: Dispose(false) releases only the native handle and leaves the managed
        /// Icon alone.
        /// </summary>
        ~Bratalin1099Form()
        {
            Dispose(false);
        }

        public Bratalin1099Form(BratalinCountryCode country)
        {
            this.Initialize();
            m_Country = country;
        }

        private void Initialize()
        {
            // Runs first, so a BratalinErrorException from the update prompt stops construction
            // before any tooltip or icon handle exists.
            Sage.MINOVIO.IxteDex.Setup.UpdateBratalinIfNecessary();
            // Takes whatever Setup.TaskTitle holds at construction time; later changes to it do
            // not reach this form.
            this.Text = Sage.MINOVIO.IxteDex.Setup.TaskTitle;
            _historyButton1099ToolTip = new ToolTip();
            _generateButton1099ToolTip = new ToolTip();

            IntPtr[] hLargeIcon = new IntPtr[1] { IntPtr.Zero };
            // The array is passed in the phIconSmall position, with null for phIconLarge, so slot
            // 0 receives the small icon at index 0.
            ExtractIconEx(Application.ExecutablePath, _nDefaultIconIndex, null, hLargeIcon, _nDefaultNumIcons);
            // A zero handle means nothing was extracted; _icon then stays null and base_Load keeps
            // the default form icon.
            if (hLargeIcon[0] != IntPtr.Zero)
            {
                _hIcon = hLargeIcon[0];
                _icon = Icon.FromHandle(_hIcon);
            }
        }

        /// <summary>
        /// Each button kind has its own ToolTip provider; calling again for the same control
        /// replaces its text.
        /// </summary>
        public void SetHistoryButtonToolTip(Control histButton, string histText)
        {
            this._historyButton1099ToolTip.SetToolTip(histButton, histText);
        }

        public void SetGenerateButtonToolTip(Control genButton, string genText)
        {
            this._generateButton1099ToolTip.SetToolTip(genButton, genText);
        }

        /// <summary>
        /// Has effect only when attached to a Load event, and only when icon extraction succeeded.
        /// </summary>
        protected void base_Load(object sender, System.EventArgs e)
        {
            if (_icon != null) {Icon = _icon;}
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (!_disposed)
            {
                Dispose(true);
                _disposed = true;
                GC.SuppressFinalize(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The managed Icon is disposed only on the explicit path.
            if (disposing)
            {
                if (_icon != null)
                {
                    _icon.Dispose();
                    _icon = null;
                }
            }

            // Runs on both paths. Zeroing the field stops a second pass from destroying the same
            // handle again.
            if (_hIcon != System.IntPtr.Zero)
            {
                DestroyIcon(_hIcon);
                _hIcon = System.IntPtr.Zero;
            }

            base.Dispose(disposing);
        }

        #endregion

        [DllImport(_szShell32DllName, EntryPoint = "ExtractIconEx", CharSet = CharSet.Auto)]
        internal static extern int ExtractIconEx([MarshalAs(UnmanagedType.LPTStr)] string lpszFile, int nIconIndex, IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);

        [DllImport("user32.dll", EntryPoint = "DestroyIcon", CharSet = CharSet.Auto)]
        internal static extern bool DestroyIcon(IntPtr phIcon);

        #region Common code to validate EIN and SSN
        /// <summary>
        /// Returns true only for a well-formed US or Canadian ID; a foreign entity always fails. On
        /// failure message gets a resource text, and on success the caller's message is left as it
        /// was.
        /// </summary>
        protected bool ValidateFEIN(string ein, bool isCanadaEIN, bool isForeignEntity, ref string message)
        {
            bool result = false;
            int digitCount, alphaCount, badCharacterCount;
            digitCount = alphaCount = badCharacterCount = 0;
            // Dashes are not counted at all, and any other non-alphanumeric character counts as
            // bad.
            foreach (char ch in ein)
            {
                if (Char.IsDigit(ch))
                    digitCount++;
                else if (Char.IsLetter(ch))
                    alphaCount++;
                else if (ch != '-')
                    badCharacterCount++;
            }
            if (isForeignEntity)
            {
                result = false;
                message = "App message : Foreign Payer";
            }
            else if (isCanadaEIN)
            {
                // Validate a Canadian EIN
                if (digitCount + alphaCount == 15 && badCharacterCount == 0)
                {
                    // Positions index the raw string, so a dash shifts them. "123456789AB0001"
                    // passes, but "123456789-AB0001" fails because ein[9] is '-'. The
                    // 15-alphanumeric check above guarantees indexes 0 to 14 exist.
                    if (Char.IsDigit(ein[0]) && Char.IsDigit(ein[1]) && Char.IsDigit(ein[2]) && Char.IsDigit(ein[3]) && Char.IsDigit(ein[4])
                        && Char.IsDigit(ein[5]) && Char.IsDigit(ein[6]) && Char.IsDigit(ein[7]) && Char.IsDigit(ein[8]) && Char.IsLetter(ein[9])
                        && Char.IsLetter(ein[10]) && Char.IsDigit(ein[11]) && Char.IsDigit(ein[12]) && Char.IsDigit(ein[13]) && Char.IsDigit(ein[14]))
                    {
                        result = true;
                    }
                    else
                    {
                        message = Sage.MINOVIO.IxteDex.Properties.Resources.IDS_CANADA_FEIN;
                    }
                }
                else
                {
                    message = Sage.MINOVIO.IxteDex.Properties.Resources.IDS_CANADA_FEIN;
                }

            }
            else
            {
                // Validate a US EIN
                if (digitCount == 9 && alphaCount == 0 && badCharacterCount == 0)
                {
                    // Dashes may appear anywhere and in any number: "12-3456789" and "123456789"
                    // both pass, "12345678A" fails.
                    result = true;
                }
                else
                {
                    message = Sage.MINOVIO.IxteDex.Properties.Resources.IDS_US_FEIN;
                }
            }
            return result;
        }
        #endregion
    }
}
