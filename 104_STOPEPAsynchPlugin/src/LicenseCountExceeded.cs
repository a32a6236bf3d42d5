/*
 * Collects license-count-exceeded incidents between uploads and sends them at most once per day.
 * Each SupplementData call parses one "type:count" incident from Tag2 and adds it to the lazily
 * loaded AccumulatedLicenseCountInformation. It then rewrites the whole record to a binary file
 * straight away, so the incident is kept even if no upload follows. Once a full day has passed
 * since LastSent, each accumulated incident is copied into ApplicationDataFields and the call asks
 * for an upload. On success, PostUploadCallback stamps LastSent, clears the incidents and saves
 * again. The two ISerializable classes hold the same fields, but the file is read and written
 * field by field with BinaryReader and BinaryWriter.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Microsoft.Win32;
using PEPAsynchCommon;
using System.Collections.Generic;

namespace STOPEPAsynchPlugin
{
    /// <summary>
    /// NumUses keeps the license count from the first incident of a type, while TimesExceeded
    /// counts how often that type was reported.
    /// </summary>
    [Serializable]
    class ApplicationLicenseUseInformation : ISerializable
    {
        private int _numUses;
        public int NumUses
        {
            get { return _numUses; }
            set { _numUses = value; }
        }

        private int _timesExceeded;
        public int TimesExceeded
        {
            get { return _timesExceeded; }
            set { _timesExceeded = value; }
        }

        /// <summary>
        /// Deserialization constructor paired with GetObjectData; both must use the same two value
        /// names.
        /// </summary>
        public ApplicationLicenseUseInformation(SerializationInfo info, StreamingContext ctxt)
        {
            _numUses = (int)info.GetValue(numUsesID, typeof(int));
            _timesExceeded = (int)info.GetValue(timesExceededID, typeof(int));
        }

        public ApplicationLicenseUseInformation(int numUses)
        {
            _numUses = numUses;
            // The incident that creates the entry counts as the first time the limit was exceeded.
            _timesExceeded = 1;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(numUsesID, _numUses);
            info.AddValue(timesExceededID, _timesExceeded);
        }

        const string numUsesID = "NumUses";
        const string timesExceededID = "TimesExceeded";
    }

    [Serializable]
    class AccumulatedLicenseCountInformation : ISerializable
    {
        [NonSerializedAttribute]
        const string lastSentID = "LastSent";
        
        [NonSerializedAttribute]
        const string incidentsID = "Incidents";

        private DateTime _lastSent;
        public DateTime LastSent
        {
            get { return _lastSent; }
            set { _lastSent = value; }
        }

        private Dictionary<string, ApplicationLicenseUseInformation> _incidents;
        public Dictionary<string, ApplicationLicenseUseInformation> Incidents
        {
            get { return _incidents; }
        }

        /// <summary>
        /// MinValue marks "never sent". SupplementData relies on it to send at once and to leave
        /// out the TimeSpan field.
        /// </summary>
        public AccumulatedLicenseCountInformation()
        {
            _lastSent = DateTime.MinValue;
            _incidents = new Dictionary<string, ApplicationLicenseUseInformation>();
        }

        public AccumulatedLicenseCountInformation(SerializationInfo info, StreamingContext ctxt)
        {
            _lastSent = (DateTime)info.GetValue(lastSentID, typeof(DateTime));
            _incidents = (Dictionary<string, ApplicationLicenseUseInformation>)info.GetValue(incidentsID, typeof(Dictionary<string, ApplicationLicenseUseInformation>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(lastSentID, _lastSent);
            info.AddValue(incidentsID, _incidents);
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Sage.STOPEPAsynchPlugin.LicenseCountExceeded"), ComVisible(true)]
    [Guid("DA487486-DB14-48d0-B0B0-91C4FB8F9364")]
    public class LicenseCountExceeded : IPEPAsynchronousPluginInterface
    {
        /// <summary>
        /// The file name is joined to the PEP message directory from the registry to form the
        /// persistence path.
        /// </summary>
        private const string fileID = "F3E5C60B2DC040a5B2632A56A8BDB57D.alc"; 

        AccumulatedLicenseCountInformation _alci;
        string _alciFilePath;

        /// <summary>
        /// Does anything only while _alci is null, so the file is read once per instance and later
        /// calls use the in-memory copy. A missing file, or any exception while reading, starts
        /// from an empty record.
        /// </summary>
        void loadAccumulatedLicenseCountInformation()
        {
            if (_alci == null)
            {
                try
                {
                    // Get PepWSMessageDirectory from registry.  This is typically c:\ProgramData\Sage\PEP, but
                    // may be c:\Documents and Settings\All Users\Application Data\Sage\PEP (sniff).
                    Microsoft.Win32.RegistryKey pepKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Sage\PEP");
                    if (pepKey != null)
                    {
                        _alciFilePath = System.IO.Path.Combine(pepKey.GetValue("PEPWSMessageDirectory", "").ToString(), fileID);
                    }

                    if (File.Exists(_alciFilePath))
                    {
                        using (Stream stream = File.Open(_alciFilePath, FileMode.Open))
                        using (BinaryReader reader = new BinaryReader(stream))
                        {
                            AccumulatedLicenseCountInformation alci = new AccumulatedLicenseCountInformation();
                            // The field order must match
                            // SerializeAccumulatedLicenseCountInformation: LastSent as an Int64,
                            // the incident count as an Int32, then each incident's name, NumUses
                            // and TimesExceeded.
                            alci.LastSent = DateTime.FromBinary(reader.ReadInt64());
                            int count = reader.ReadInt32();
                            for (int i = 0; i < count; i++)
                            {
                                string incidentType = reader.ReadString();
                                // The constructor sets TimesExceeded to 1, and the stored value
                                // then replaces it.
                                ApplicationLicenseUseInformation useInfo = new ApplicationLicenseUseInformation(reader.ReadInt32());
                                useInfo.TimesExceeded = reader.ReadInt32();
                                alci.Incidents.Add(incidentType, useInfo);
                            }
                            _alci = alci;
                        }
                    }
                    else
                    {
                         _alci = new AccumulatedLicenseCountInformation(); 
                    }
                }
                catch (Exception )
                {
                    _alci = new AccumulatedLicenseCountInformation(); // would be better to log any exception -
                                                                       // although this is not a critical path.
                }
            }
        }

        public bool Enabled()
        {
            return !CommonMethods.GetCustomerOptOut();
        }


        #region IPEPAsynchronousPluginInterface Members

        public string CommandID()
        {
            return "MINOVIO LicenseCountExceeded";
        }

        public string ApplicationID()
        {
            return CommonMethods.ApplicationID();
        }

        public bool SupplementData(PEPData pd)
        {   // If the data collection is disabled, return early without getting data
            if (!Enabled())
                return false;

            loadAccumulatedLicenseCountInformation();

            // With no incident text, the call returns false without recording anything. Only text
            // with exactly two colon-separated parts is recorded, such as "X:5"; "X" or "X:5:1"
            // are dropped.
            if (string.IsNullOrEmpty(pd.Tag2) == true)
                return false;

            string[] splitResults = pd.Tag2.Split(':');
            if (splitResults.Length != 2)
                return false;

            string incidentType = splitResults[0];
            int numLicensesSold = int.Parse(splitResults[1]);

            // Example: "X:5" on a fresh record adds X with NumUses 5 and TimesExceeded 1. A later
            // "X:8" only raises TimesExceeded to 2 and keeps NumUses at 5.
            if (_alci.Incidents.ContainsKey(incidentType))
                _alci.Incidents[incidentType].TimesExceeded++;
            else
                _alci.Incidents.Add(incidentType, new ApplicationLicenseUseInformation(numLicensesSold));

            // Update accumulated license information in case we are about to send in the data,
            // in which case we need to clear the accumulated counts.
            SerializeAccumulatedLicenseCountInformation();

            // Cleared after the incident has been recorded and saved.
            pd.Tag2 = null; // Done with incoming data.

            // While LastSent is still MinValue the difference is huge, so the first incident is
            // sent at once. Otherwise ts.Days counts whole days, so 23 hours 59 minutes still
            // returns false.
            TimeSpan ts = DateTime.UtcNow - _alci.LastSent;
            if (ts.Days < 1) // 24 hour delay
                return false;

            CommonMethods.GetClientAndInstallationInfo(pd);
            if (pd.ApplicationDataFields == null)
                pd.ApplicationDataFields = new Dictionary<string, string>();

            // Codify accumulated license use metrics
            foreach (KeyValuePair<string, ApplicationLicenseUseInformation> kvp in _alci.Incidents)
            {
                // Each entry becomes its type name mapped to "NumUses:TimesExceeded", for example
                // X to "5:2".
                pd.ApplicationDataFields.Add(kvp.Key, kvp.Value.NumUses + ":" + kvp.Value.TimesExceeded);
            }

            // Add current timespan to this instance.
            DateTime dtMinValue = DateTime.MinValue;
            // Elapsed time is added only after an earlier send, so the first upload has no
            // TimeSpan field.
            if (!dtMinValue.Equals(_alci.LastSent))
                pd.ApplicationDataFields.Add("TimeSpan", ts.ToString());

            // Data is ready - Upload.
            return true;
        }

        /// <summary>
        /// FileMode.Create truncates, so the whole record is rewritten each time, in the layout
        /// that loadAccumulatedLicenseCountInformation reads.
        /// </summary>
        private void SerializeAccumulatedLicenseCountInformation()
        {
            using (Stream stream = File.Open(_alciFilePath, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(_alci.LastSent.ToBinary());
                writer.Write(_alci.Incidents.Count);
                foreach (KeyValuePair<string, ApplicationLicenseUseInformation> kvp in _alci.Incidents)
                {
                    writer.Write(kvp.Key);
                    writer.Write(kvp.Value.NumUses);
                    writer.Write(kvp.Value.TimesExceeded);
                }
            }
        }

        public void PostUploadCallback(string status)
        {
            if (status.Equals(CommonMethods.RESULT_SUCCESS))
            {
                //Update timespan so this data isn't sent again for at least 24 hrs
                _alci.LastSent = System.DateTime.UtcNow;
                // After a successful upload, the next one reports only incidents recorded since
                // then. On failure the incidents stay and are sent later.
                _alci.Incidents.Clear();

                // Update persistent information 
                SerializeAccumulatedLicenseCountInformation();
            }
        }

        #endregion
    }
}
