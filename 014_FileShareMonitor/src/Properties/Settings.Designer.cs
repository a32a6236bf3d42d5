namespace FileShareMonitor.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FileName
        {
            get { return ((string)(this["FileName"])); }
            set { this["FileName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Read")]
        public string AccessMode
        {
            get { return ((string)(this["AccessMode"])); }
            set { this["AccessMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ReadWrite")]
        public string ShareMode
        {
            get { return ((string)(this["ShareMode"])); }
            set { this["ShareMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("256")]
        public decimal BlockSize
        {
            get { return ((decimal)(this["BlockSize"])); }
            set { this["BlockSize"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisableCache
        {
            get { return ((bool)(this["DisableCache"])); }
            set { this["DisableCache"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Interface
        {
            get { return ((string)(this["Interface"])); }
            set { this["Interface"] = value; }
        }
    }
}
