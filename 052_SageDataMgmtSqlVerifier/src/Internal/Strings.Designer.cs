namespace Sage.DataMgmt.SqlVerifier.Internal {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sage.DataMgmt.SqlVerifier.Internal.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IsWorkstationCaption {
            get {
                return ResourceManager.GetString("IsWorkstationCaption", resourceCulture);
            }
        }
        
        internal static string IsWorkstationMessage {
            get {
                return ResourceManager.GetString("IsWorkstationMessage", resourceCulture);
            }
        }
        
        internal static string PrereqAccountingSummary {
            get {
                return ResourceManager.GetString("PrereqAccountingSummary", resourceCulture);
            }
        }
        
        internal static string PrereqEnterpriseSummary {
            get {
                return ResourceManager.GetString("PrereqEnterpriseSummary", resourceCulture);
            }
        }
        
        internal static string PreReqInstallFailed {
            get {
                return ResourceManager.GetString("PreReqInstallFailed", resourceCulture);
            }
        }
        
        internal static string PreReqInstallPassed {
            get {
                return ResourceManager.GetString("PreReqInstallPassed", resourceCulture);
            }
        }
        
        internal static string PreReqInstallTitle {
            get {
                return ResourceManager.GetString("PreReqInstallTitle", resourceCulture);
            }
        }
        
        internal static string RuntimeCheckFailed {
            get {
                return ResourceManager.GetString("RuntimeCheckFailed", resourceCulture);
            }
        }
        
        internal static string RuntimeCheckPassed {
            get {
                return ResourceManager.GetString("RuntimeCheckPassed", resourceCulture);
            }
        }
        
        internal static string RuntimeCheckTitle {
            get {
                return ResourceManager.GetString("RuntimeCheckTitle", resourceCulture);
            }
        }
        
        internal static string WorkstationCmdLineFlag {
            get {
                return ResourceManager.GetString("WorkstationCmdLineFlag", resourceCulture);
            }
        }
    }
}
