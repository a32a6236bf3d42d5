/*
 * Holds a DMC name, a name-to-value criteria dictionary and a display string, all settable and
 * null until assigned, so the raiser and a handler can pass criteria and their text between them.
 */
using System;
using System.Collections.Generic;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class CriteriaDisplayEventArgs : EventArgs
    {
        private string _displayString;
        private Dictionary<string, string> _criteriaCollection;
        private string _dmcName;

        public CriteriaDisplayEventArgs()
        {
        }

        public string CurrentDmcName
        {
            get
            {
                return _dmcName;
            }
            set
            {
                _dmcName = value;
            }
        }
        /// <summary>
        /// The dictionary is stored by reference, so changes made through it are seen by everyone
        /// holding it.
        /// </summary>
        public Dictionary<string, string> CriteriaCollection
        {
            get
            {
                return _criteriaCollection;
            }
            set
            {
                _criteriaCollection = value;
            }
        }

        public string CriteriaDisplayString
        {
            get
            {
                return _displayString;
            }
            set
            {
                _displayString = value;
            }
        }

    }
}
