namespace Sage.UI.WindowsAPI
{
    /// <summary>
    /// Values of the user32 constants that the callers pass to ShowWindow, ShellExecute and
    /// SetWindowPos.
    /// </summary>
    public static class Win32Const
    {
        public const int SW_SHOW = 5;
        public const int SW_RESTORE = 9;

        public const int SWP_NOSIZE = 0x0001;
        public const int SWP_NOMOVE = 0x0002;
    }
}
