namespace Sage.ServiceHost {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Sage.ServiceHost.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ServerNotRegistered {
            get {
                return ResourceManager.GetString("ServerNotRegistered", resourceCulture);
            }
        }
        
        internal static string ServiceStartedFormat {
            get {
                return ResourceManager.GetString("ServiceStartedFormat", resourceCulture);
            }
        }
        
        internal static string ErrorStartingServiceFormat {
            get {
                return ResourceManager.GetString("ErrorStartingServiceFormat", resourceCulture);
            }
        }
        
        internal static string ServicePausedFormat {
            get {
                return ResourceManager.GetString("ServicePausedFormat", resourceCulture);
            }
        }
        
        internal static string ErrorPausingServiceFormat {
            get {
                return ResourceManager.GetString("ErrorPausingServiceFormat", resourceCulture);
            }
        }
        
        internal static string ServiceContinuedFormat {
            get {
                return ResourceManager.GetString("ServiceContinuedFormat", resourceCulture);
            }
        }
        
        internal static string ErrorContinuingServiceFormat {
            get {
                return ResourceManager.GetString("ErrorContinuingServiceFormat", resourceCulture);
            }
        }
        
        internal static string ServiceStoppedFormat {
            get {
                return ResourceManager.GetString("ServiceStoppedFormat", resourceCulture);
            }
        }
        
        internal static string ErrorStoppingServiceFormat {
            get {
                return ResourceManager.GetString("ErrorStoppingServiceFormat", resourceCulture);
            }
        }
        
        internal static string ServiceShutdownFormat {
            get {
                return ResourceManager.GetString("ServiceShutdownFormat", resourceCulture);
            }
        }
        
        internal static string ErrorShuttingDownServiceFormat {
            get {
                return ResourceManager.GetString("ErrorShuttingDownServiceFormat", resourceCulture);
            }
        }
        
        internal static string ServerModeShellXmlDocument {
            get {
                return ResourceManager.GetString("ServerModeShellXmlDocument", resourceCulture);
            }
        }
        
        internal static string ServerModeChannelXmlFragmentFormat {
            get {
                return ResourceManager.GetString("ServerModeChannelXmlFragmentFormat", resourceCulture);
            }
        }
        
        internal static string ServerModeHandshakeServiceXmlFragment {
            get {
                return ResourceManager.GetString("ServerModeHandshakeServiceXmlFragment", resourceCulture);
            }
        }
        
        internal static string ServerModePingServicesXmlFragment {
            get {
                return ResourceManager.GetString("ServerModePingServicesXmlFragment", resourceCulture);
            }
        }
        
        internal static string WorkstationModeShellXmlDocument {
            get {
                return ResourceManager.GetString("WorkstationModeShellXmlDocument", resourceCulture);
            }
        }
        
        internal static string WorkstationModeChannelXmlFragmentFormat {
            get {
                return ResourceManager.GetString("WorkstationModeChannelXmlFragmentFormat", resourceCulture);
            }
        }
        
        internal static string WorkstationModeConfigurationServiceXmlFragment {
            get {
                return ResourceManager.GetString("WorkstationModeConfigurationServiceXmlFragment", resourceCulture);
            }
        }
    }
}
