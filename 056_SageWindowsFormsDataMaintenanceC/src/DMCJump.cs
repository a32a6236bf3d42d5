/*
 * Describes one drill-down jump from a DMC: its id, an entity action id, the destination DMC name
 * and the criteria columns tied to the jump, held in plain settable properties.
 */
using System.Collections.ObjectModel;


namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class DMCJump 
    {
        private long _jumpId;
        private string _sDestinationDMCName;
        private long _earEntityActionId;

        /// <summary>
        /// Created with the object and exposed without a setter, so it is never null and callers
        /// fill it in place.
        /// </summary>
        private Collection<DMCJumpCriteriaColumn> _criteriaCollection = new Collection<DMCJumpCriteriaColumn>();

        public DMCJump()
        {
        }


        public long DMCJumpId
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

        public long EAREntityActionId
        {
            get
            {
                return _earEntityActionId;
            }
            set
            {
                _earEntityActionId = value;

            }
        }

        public string DestinationDMCName
        {
            get
            {
                return _sDestinationDMCName;
            }
            set
            {
                _sDestinationDMCName = value;
            }
        }

        public Collection<DMCJumpCriteriaColumn> CriteriaColumnsCollection
        {
            get
            {
                return _criteriaCollection;
            }
        }
    }
}
