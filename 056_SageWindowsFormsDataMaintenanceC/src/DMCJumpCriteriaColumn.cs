/*
 * Pairs a source and a destination criteria column under a jump name, with a value slot and the
 * owning jump id, as plain settable properties that start null or zero.
 */
namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class DMCJumpCriteriaColumn
    {
        private long _jumpId;
        private string _sName;
        private string _sourceColumn;
        private string _destColumn;
        private string _value;


        public DMCJumpCriteriaColumn()
        {
        }

        /// <summary>
        /// Internal, so only this assembly can read or set the owning jump id.
        /// </summary>
        internal long DMCJumpId
        {
            get
            {
                return _jumpId;
            }
            set 
            {
                _jumpId = value;
            }
        }

        public string DMCJumpName
        {
            get
            {
                return _sName;
            }
            set
            {
                _sName = value;
            }
        }

        public string SourceCriteriaColumn
        {
            get
            {
                return _sourceColumn;
            }
            set
            {
                _sourceColumn = value;
            }
        }

        public string DestinationCriteriaColumn
        {
            get
            {
                return _destColumn;
            }
            set
            {
                _destColumn = value;
            }
        }

        /// <summary>
        /// Holds whatever value the code filling this object assigns; nothing here derives it.
        /// </summary>
        public string CriteriaValue
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
