namespace Sage.StringUtility
{
    /// <summary>
    /// Status words shared by the suite's progress and result displays.
    /// </summary>
    public static class StandardStrings
    {
        public static string Successful
        {
            get { return "Successful"; }
        }

        public static string SuccessfulWithWarnings
        {
            get { return "Successful with warnings"; }
        }

        public static string Failed
        {
            get { return "Failed"; }
        }
    }
}
