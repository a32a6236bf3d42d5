namespace Sage.Minovio.CompanyToolsWinForm.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Sage.Minovio.CompanyToolsWinForm.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CompanyToolsControlFiles.
        /// </summary>
        internal static string TemporaryControlFileFolderName {
            get { return ResourceManager.GetString("TemporaryControlFileFolderName"); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UpgradeEmptyFolderDescription.
        /// </summary>
        internal static string UpgradeEmptyFolderDescKey {
            get { return ResourceManager.GetString("UpgradeEmptyFolderDescKey"); }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UpgradeDuplicateFolderDescription.
        /// </summary>
        internal static string UpgradeDuplicateFolderDescKey {
            get { return ResourceManager.GetString("UpgradeDuplicateFolderDescKey"); }
        }
    }
}
