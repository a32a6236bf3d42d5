/*
 * Holds the settings for a scheduled task and turns them into a Settings XML element. Most
 * properties have defaults, so a new instance already describes a full element, for example
 * Priority 7 and IgnoreNew. Two setters check their range and throw when the value is assigned,
 * not when it is written out: DeleteExpiredTaskAfter must not be negative and Priority must be 0
 * to 10. CreateElement writes the children in a fixed order, and NetworkProfileName and
 * DeleteExpiredTaskAfter are optional. The caller must append the returned element, because it is
 * created but not attached.
 */
using System;
using System.Xml;

namespace ScheduleTasks {
    public class TaskSettings {
        public bool AllowHardTerminate { get; set; } = true;
        public bool AllowStartOnDemand { get; set; } = true;
        public MultipleInstancesPolicyType MultipleInstancesPolicy { get; set; } = MultipleInstancesPolicyType.IgnoreNew;
        public bool DisallowStartIfOnBatteries { get; set; } = false;
        public bool StopIfGoingOnBatteries { get; set; } = false;
        public bool StartWhenAvailable { get; set; } = false;
        /// <summary>
        /// When null, empty or only whitespace, no NetworkProfileName element is written.
        /// </summary>
        public string NetworkProfileName { get; set; } = null;
        public bool RunOnlyIfNetworkAvailable { get; set; } = false;
        public bool WakeToRun { get; set; } = false;
        public bool Enabled { get; set; } = true;
        public bool Hidden { get; set; } = false;
        /// <summary>
        /// Null means no DeleteExpiredTaskAfter element is written, and zero is accepted; for
        /// example TimeSpan.FromDays(30) is written as "P30D".
        /// </summary>
        public TimeSpan? DeleteExpiredTaskAfter {
            get {
                return _deleteExpiredTaskAfter;
            }
            set {
                if (value.HasValue) {
                    if (value < TimeSpan.Zero) {
                        throw new ArgumentOutOfRangeException("DeleteExpiredTaskAfter",
                            string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                "Value must be greater than {0}", TimeSpan.Zero));
                    }
                }
                _deleteExpiredTaskAfter = value;
            } 
        }
        /// <summary>
        /// Always written, so the default of zero appears as "PT0S".
        /// </summary>
        public TimeSpan ExecutionTimeLimit { get; set; } = TimeSpan.Zero;
        public bool DisallowStartOnRemoteAppSession { get; set; } = false;
        public int Priority {
            get {
                return _priority;
            }
            set {
                // The range is inclusive: 0 and 10 are accepted, while -1 or 11 throw.
                if (value < 0 || 10 < value) {
                    throw new ArgumentOutOfRangeException("Priority",
                        "Value must be between 0 and 10.");
                }
                _priority = value;
            }
        }

        public bool RunOnlyIfIdle { get; set; } = false;
        public bool UseUnifiedSchedulingEngine { get; set; } = false;
        /// <summary>
        /// This initial value does not go through the setter and is the default Priority of 7.
        /// </summary>
        private int _priority = 7;
        private TimeSpan? _deleteExpiredTaskAfter = null;

        /// <summary>
        /// Every child is created in docNameSpace, so the whole subtree shares one namespace; a
        /// null doc throws before anything is built.
        /// </summary>
        public XmlElement CreateElement(XmlDocument doc, string docNameSpace) {
            if (doc == null) {
                throw new ArgumentNullException("doc");
            }
            XmlElement settings = doc.CreateElement("Settings", docNameSpace);

            XmlElement allowStartOnDemand = doc.CreateElement("AllowStartOnDemand", docNameSpace);
            // XmlConvert writes booleans in lowercase, "true" or "false", unlike bool.ToString,
            // which gives "True".
            allowStartOnDemand.InnerText = XmlConvert.ToString(AllowStartOnDemand);
            settings.AppendChild(allowStartOnDemand);

            XmlElement multipleInstancesPolicy = doc.CreateElement("MultipleInstancesPolicy", docNameSpace);
            multipleInstancesPolicy.InnerText = MultipleInstancesPolicyTypeToString();
            settings.AppendChild(multipleInstancesPolicy);

            XmlElement disallowStartIfOnBatteries = doc.CreateElement("DisallowStartIfOnBatteries", docNameSpace);
            disallowStartIfOnBatteries.InnerText = XmlConvert.ToString(DisallowStartIfOnBatteries);
            settings.AppendChild(disallowStartIfOnBatteries);

            XmlElement stopIfGoingOnBatteries = doc.CreateElement("StopIfGoingOnBatteries", docNameSpace);
            stopIfGoingOnBatteries.InnerText = XmlConvert.ToString(StopIfGoingOnBatteries);
            settings.AppendChild(stopIfGoingOnBatteries);

            XmlElement allowHardTerminate = doc.CreateElement("AllowHardTerminate", docNameSpace);
            allowHardTerminate.InnerText = XmlConvert.ToString(AllowHardTerminate);
            settings.AppendChild(allowHardTerminate);

            XmlElement startWhenAvailable = doc.CreateElement("StartWhenAvailable", docNameSpace);
            startWhenAvailable.InnerText = XmlConvert.ToString(StartWhenAvailable);
            settings.AppendChild(startWhenAvailable);

            // The check uses IsNullOrWhiteSpace, so a value of spaces alone is left out instead of
            // being written as an empty-looking element.
            if (!string.IsNullOrWhiteSpace(NetworkProfileName)) {
                XmlElement networkProfileName = doc.CreateElement("NetworkProfileName", docNameSpace);
                networkProfileName.InnerText = NetworkProfileName;
                settings.AppendChild(networkProfileName);
            }

            XmlElement runOnlyIfNetworkAvailable = doc.CreateElement("RunOnlyIfNetworkAvailable", docNameSpace);
            runOnlyIfNetworkAvailable.InnerText = XmlConvert.ToString(RunOnlyIfNetworkAvailable);
            settings.AppendChild(runOnlyIfNetworkAvailable);

            XmlElement wakeToRun = doc.CreateElement("WakeToRun", docNameSpace);
            wakeToRun.InnerText = XmlConvert.ToString(WakeToRun);
            settings.AppendChild(wakeToRun);

            XmlElement enabled = doc.CreateElement("Enabled", docNameSpace);
            enabled.InnerText = XmlConvert.ToString(Enabled);
            settings.AppendChild(enabled);

            XmlElement hidden = doc.CreateElement("Hidden", docNameSpace);
            hidden.InnerText = XmlConvert.ToString(Hidden);
            settings.AppendChild(hidden);

            if (DeleteExpiredTaskAfter.HasValue) {
                XmlElement deleteExpiredTaskAfter = doc.CreateElement("DeleteExpiredTaskAfter", docNameSpace);
                deleteExpiredTaskAfter.InnerText = XmlConvert.ToString(DeleteExpiredTaskAfter.Value);
                settings.AppendChild(deleteExpiredTaskAfter);
            }

            XmlElement executionTimeLimit = doc.CreateElement("ExecutionTimeLimit", docNameSpace);
            executionTimeLimit.InnerText = XmlConvert.ToString(ExecutionTimeLimit);
            settings.AppendChild(executionTimeLimit);

            XmlElement priority = doc.CreateElement("Priority", docNameSpace);
            // Written as a plain invariant integer, for example "7".
            priority.InnerText = XmlConvert.ToString(Priority);
            settings.AppendChild(priority);

            XmlElement runOnlyIfIdle = doc.CreateElement("RunOnlyIfIdle", docNameSpace);
            runOnlyIfIdle.InnerText = XmlConvert.ToString(RunOnlyIfIdle);
            settings.AppendChild(runOnlyIfIdle);

            return settings;
        }

        /// <summary>
        /// Enum.GetName returns null for a value that is not a defined member, such as
        /// (MultipleInstancesPolicyType)9, and the method then falls back to "IgnoreNew".
        /// </summary>
        private string MultipleInstancesPolicyTypeToString() {
            string rtrn = Enum.GetName(typeof(MultipleInstancesPolicyType), MultipleInstancesPolicy);
            if (!string.IsNullOrWhiteSpace(rtrn)) {
                return rtrn;
            }
            return "IgnoreNew";
        }
    }
}
