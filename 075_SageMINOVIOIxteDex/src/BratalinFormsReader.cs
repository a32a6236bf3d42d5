using System.Collections.Generic;
using System.IO;

namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    /// Reads the list of forms the viewer offers from its forms.txt, one form name a line.
    /// </summary>
    public class BratalinFormsReader
    {
        private readonly List<string> _forms = new List<string>();

        public List<string> Forms
        {
            get { return _forms; }
        }

        /// <summary>
        /// Returns the validation warnings: a missing file, or a form named twice (kept once).
        /// </summary>
        public List<string> ReadForms(string formsFile)
        {
            List<string> warnings = new List<string>();
            _forms.Clear();
            if (!File.Exists(formsFile))
            {
                warnings.Add(formsFile + " not found");
                return warnings;
            }

            foreach (string line in File.ReadAllLines(formsFile))
            {
                string form = line.Trim();
                if (form.Length == 0)
                    continue;
                if (_forms.Contains(form))
                    warnings.Add(form + " is listed twice");
                else
                    _forms.Add(form);
            }
            return warnings;
        }
    }
}
