namespace Sage.ServiceHost.Verification.Internal {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sage.ServiceHost.Verification.Internal.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CannotSetOnLockedInstanceFormat {
            get {
                return ResourceManager.GetString("CannotSetOnLockedInstanceFormat", resourceCulture);
            }
        }

        internal static string ConfigurationServiceCheckFailed {
            get {
                return ResourceManager.GetString("ConfigurationServiceCheckFailed", resourceCulture);
            }
        }
        
        internal static string ConfigurationServiceCheckPassed {
            get {
                return ResourceManager.GetString("ConfigurationServiceCheckPassed", resourceCulture);
            }
        }
        
        internal static string ConfigurationServiceCheckTitle {
            get {
                return ResourceManager.GetString("ConfigurationServiceCheckTitle", resourceCulture);
            }
        }

        internal static string DependentServicesCheckFailed {
            get {
                return ResourceManager.GetString("DependentServicesCheckFailed", resourceCulture);
            }
        }
        
        internal static string DependentServicesCheckFailedDescription {
            get {
                return ResourceManager.GetString("DependentServicesCheckFailedDescription", resourceCulture);
            }
        }
        
        internal static string DependentServicesCheckPassed {
            get {
                return ResourceManager.GetString("DependentServicesCheckPassed", resourceCulture);
            }
        }
        
        internal static string DependentServicesCheckTitle {
            get {
                return ResourceManager.GetString("DependentServicesCheckTitle", resourceCulture);
            }
        }
        
        internal static string ErrorQueryingServiceFormat {
            get {
                return ResourceManager.GetString("ErrorQueryingServiceFormat", resourceCulture);
            }
        }
        
        internal static string InvalidEnumValueFormat {
            get {
                return ResourceManager.GetString("InvalidEnumValueFormat", resourceCulture);
            }
        }
        
        internal static string IsServerModeHostRegisteredFormat {
            get {
                return ResourceManager.GetString("IsServerModeHostRegisteredFormat", resourceCulture);
            }
        }
        
        internal static string NotValidValueFormat {
            get {
                return ResourceManager.GetString("NotValidValueFormat", resourceCulture);
            }
        }
        
        internal static string NullReferenceErrorFormat {
            get {
                return ResourceManager.GetString("NullReferenceErrorFormat", resourceCulture);
            }
        }

        internal static string ObjectIsNotTypeFormat {
            get {
                return ResourceManager.GetString("ObjectIsNotTypeFormat", resourceCulture);
            }
        }
        
        internal static string PingServiceQueryFormat {
            get {
                return ResourceManager.GetString("PingServiceQueryFormat", resourceCulture);
            }
        }
        
        internal static string PingServiceToStringFormat {
            get {
                return ResourceManager.GetString("PingServiceToStringFormat", resourceCulture);
            }
        }

        internal static string PInvokeFailedFormat {
            get {
                return ResourceManager.GetString("PInvokeFailedFormat", resourceCulture);
            }
        }

        internal static string PropertyIsNotSetFormat {
            get {
                return ResourceManager.GetString("PropertyIsNotSetFormat", resourceCulture);
            }
        }
        
        internal static string RegisteringIpcServerChannelFormat {
            get {
                return ResourceManager.GetString("RegisteringIpcServerChannelFormat", resourceCulture);
            }
        }
        
        internal static string RequiredFilesCheckFailed {
            get {
                return ResourceManager.GetString("RequiredFilesCheckFailed", resourceCulture);
            }
        }
        
        internal static string RequiredFilesCheckPassed {
            get {
                return ResourceManager.GetString("RequiredFilesCheckPassed", resourceCulture);
            }
        }

        internal static string RequiredFilesFix {
            get {
                return ResourceManager.GetString("RequiredFilesFix", resourceCulture);
            }
        }

        internal static string ServiceInstalledCheckFailed {
            get {
                return ResourceManager.GetString("ServiceInstalledCheckFailed", resourceCulture);
            }
        }
        
        internal static string ServiceInstalledCheckPassed {
            get {
                return ResourceManager.GetString("ServiceInstalledCheckPassed", resourceCulture);
            }
        }
        
        internal static string ServiceInstalledCheckTitle {
            get {
                return ResourceManager.GetString("ServiceInstalledCheckTitle", resourceCulture);
            }
        }
        
        internal static string ServiceRunningCheckFailed {
            get {
                return ResourceManager.GetString("ServiceRunningCheckFailed", resourceCulture);
            }
        }
        
        internal static string ServiceRunningCheckPassed {
            get {
                return ResourceManager.GetString("ServiceRunningCheckPassed", resourceCulture);
            }
        }
        
        internal static string ServiceRunningCheckTitle {
            get {
                return ResourceManager.GetString("ServiceRunningCheckTitle", resourceCulture);
            }
        }
        
        internal static string WindowsFirewallConfigurationCheckFailed {
            get {
                return ResourceManager.GetString("WindowsFirewallConfigurationCheckFailed", resourceCulture);
            }
        }
        
        internal static string WindowsFirewallConfigurationCheckPassed {
            get {
                return ResourceManager.GetString("WindowsFirewallConfigurationCheckPassed", resourceCulture);
            }
        }
        
        internal static string WindowsFirewallConfigurationCheckSkippedComponentActivationFailure {
            get {
                return ResourceManager.GetString("WindowsFirewallConfigurationCheckSkippedComponentActivationFailure", resourceCulture);
            }
        }
        
        internal static string WindowsFirewallConfigurationCheckSkippedServiceNotRunning {
            get {
                return ResourceManager.GetString("WindowsFirewallConfigurationCheckSkippedServiceNotRunning", resourceCulture);
            }
        }

        internal static string WindowsFirewallConfigurationCheckTitle {
            get {
                return ResourceManager.GetString("WindowsFirewallConfigurationCheckTitle", resourceCulture);
            }
        }
    }
}
