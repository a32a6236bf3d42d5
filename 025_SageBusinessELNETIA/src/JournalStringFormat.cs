/*
 * Holds the layout settings and style flags for one piece of journal text. The StringFormat goes
 * to DrawString for alignment and wrapping, and the three flags are added to the page font by
 * FormatFont. A new instance starts with a default StringFormat and all flags false.
 */
using System.Drawing;

namespace Sage.Business.ELNETIA
{
    public class JournalStringFormat
    {
        private StringFormat _format = new StringFormat();
        private bool _bold;
        private bool _underline;
        private bool _italics;

        public JournalStringFormat()
        {
        }

        /// <summary>
        /// The StringFormat passed in is stored by reference, so later changes to it affect every
        /// cell that shares this format.
        /// </summary>
        public JournalStringFormat(StringFormat format, bool bold, bool underline, bool italics)
        {
            _format = format;
            _bold = bold;
            _underline = underline;
            _italics = italics;
        }

        public StringFormat Format
        {
            set 
            {
                _format = value;
            }
            
            get
            {
                return _format;
            }
        }

        public bool Bold
        {
            set 
            {
                _bold = value;
            }
            
            get
            {
                return _bold;
            }
        }

        public bool Underline
        {
            set 
            {
                _underline = value;
            }
            
            get
            {
                return _underline;
            }
        }

        public bool Italics
        {
            set 
            {
                _italics = value;
            }
            
            get
            {
                return _italics;
            }
        }
    }
}
