/*
 * Holds the help file name and a major and minor ID pair; the private constructor blocks
 * instances.
 */
namespace Sage.ELNETIA.AccountsReceivable.Public {
    /// <summary>
    /// Help related constants
    /// </summary>
    public sealed class ARHelpConstants {
        public const string AR_HTMLHELP_FILE = "AR.CHM";              // HtmlHelp file.
        public const int ARTAXGRP_MAJOR_ID = 12;
        public const int ARTAXGRP_MINOR_ID = 12;
        private ARHelpConstants() { }
    }
}
