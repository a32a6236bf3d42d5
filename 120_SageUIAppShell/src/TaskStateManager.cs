/*
 * Tracks a task's enabled and visible states as votes from separate changer objects. Each changer
 * keeps a record of which of the two states it allows, and a state holds only while no changer
 * vetoes it. SetEnabled and SetVisible both go through SetState, which keeps a per-state veto
 * count in step with each changer's bits, so repeated calls from one changer count once.
 */
using System;
using System.Collections;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// A changer's vote is never mutated; SetState replaces the entry with a new instance instead.
    /// </summary>
    internal class TaskStateInfo
    {
        public TaskStateInfo( byte stateVal , string reason )
        {
            m_state  = stateVal;
            m_reason = reason;
        }

        public byte State { get{ return m_state; } }
        public string Reason{ get{ return m_reason; } }

        private byte m_state;
        private string m_reason;
    }

    internal class TaskStateManager 
    {
        #region Private stuff
        private void SetState( object changer , bool turnOn , byte which_state , string reason )
        {
            Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(changer, "changer", "TaskStateManager");
            
            if( which_state != ENABLED_STATE && which_state != VISIBLE_STATE )
            {
                throw new ArgumentException( "Invalid state specified. Must be ENABLED_STATE or VISIBLE_STATE." , "which_state" );
            }

            if( !_StateVotes.Contains( changer ) )
            {
                // A changer seen for the first time starts out allowing both states, so its first
                // call adds a veto only when turnOn is false.
                _StateVotes[changer] = new TaskStateInfo( ENABLED_STATE | VISIBLE_STATE , reason );
            }

            TaskStateInfo info = (TaskStateInfo)_StateVotes[changer];
            int the_state = which_state == ENABLED_STATE ? ENABLED_VETO : VISIBLE_VETO;

            // The count moves only when this changer's bit actually flips, so calling
            // SetEnabled(a, false) twice still gives a count of 1, and one SetEnabled(a, true)
            // brings it back to 0.
            if( turnOn && ((info.State & which_state) == 0 ) )
            {
                _vetoCount[the_state] --;
                if( _vetoCount[the_state] < 0 )
                    _vetoCount[the_state] = 0;
                // The reason is stored only when the bit flips; a repeated call with the same
                // value keeps the earlier reason.
                _StateVotes[changer] = new TaskStateInfo( (byte)(info.State | which_state ), reason );
            }
            else if( !turnOn && ((info.State & which_state) != 0 ) )
            {
                _vetoCount[the_state]++;
                _StateVotes[changer] = new TaskStateInfo( (byte)(info.State & ~which_state ), reason );
            }
        }

        
        private const byte ENABLED_STATE    = 0x01;
        private const byte VISIBLE_STATE    = 0x02;
        private int[] _vetoCount            = new int[2];
        private short ENABLED_VETO          = 0;
        private short VISIBLE_VETO          = 1;
        private Hashtable _StateVotes       = new Hashtable();
        #endregion

        #region Public Interface
        public TaskStateManager()
        {
            
        }

        public bool Enabled
        {
            get
            {
                return _vetoCount[ENABLED_VETO] == 0;
            }
        }

        public bool Visible
        {
            get
            {
                return _vetoCount[VISIBLE_VETO] == 0;
            }
        }

        public void SetEnabled( object changer ,bool enabledVal ,  string reason )
        {
            SetState( changer , enabledVal , ENABLED_STATE , reason  );
        }

        public void SetVisible( object changer , bool visibleVal , string reason )
        {
            SetState( changer, visibleVal , VISIBLE_STATE , reason );
        }

        public IList DisabledReasons
        {
            get
            {
                ArrayList reasons = new ArrayList();

                // Cycle throug the votes taking each reason put in there.
                foreach( DictionaryEntry de in _StateVotes )
                {
                    TaskStateInfo info = (TaskStateInfo)de.Value;

                    // A changer that vetoes only visibility is still listed, and a changer that
                    // has allowed both states again drops out.
                    if( info.Reason != null && ( (info.State & ENABLED_STATE) == 0 || (info.State & VISIBLE_STATE) == 0 ) )
                        reasons.Add( info.Reason );
                }

                return reasons;
            }
        }
        #endregion
    }
}
