/*
 * Carries the previous and current DMC identifiers of a change, fixed at construction. It also
 * carries a task session, metadata loader and string formatter, which start null and can be set by
 * either side of the event.
 */
using System;

using Sage.AOF;
using Sage.Data.MetaData;
using Sage.Formatting;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class DMCInitializationEventArgs : EventArgs
    {
        private TaskSession _taskSession;
        private IMetaDataLoader _metadataLoader;
        private IStringFormatter _formatter;

        private string _dmcName;
        private string _dmcNameOld;

        /// <summary>
        /// The first argument becomes PreviousDmcId and the second CurrentDmcId.
        /// </summary>
        public DMCInitializationEventArgs(string sOldId, string sNewId)
        {
            _dmcNameOld = sOldId;
            _dmcName = sNewId;
        }

        public string CurrentDmcId
        {
            get
            {
                return _dmcName;
            }
        }

        public string PreviousDmcId
        {
            get
            {
                return _dmcNameOld;
            }
        }

        /// <summary>
        /// Settable so a handler or the raiser can pass the session along with the event.
        /// </summary>
        public TaskSession TaskSession
        {
            get
            { 
                return _taskSession; 
            }
            set 
            {
                _taskSession = value;
            }
        }

        public IMetaDataLoader MetaDataLoaderInstance
        {
            get
            {
                return _metadataLoader;
            }
            set 
            {
                _metadataLoader = value;
            }
        }

        public IStringFormatter StringFormatter
        {
            get 
            {
                return _formatter;
            }
            set 
            {
                _formatter = value;
            }
        }
    }
}
