using System.Collections.Generic;

namespace AdminUI.Models
{
    /// <summary>
    /// Options for one restore operation. Which companies, and whether global data is included, are
    /// chosen independently.
    /// </summary>
    public class RestoreOptions
    {
        // List of specific companies to restore
        public ICollection<CompanyRestoreOptions> Companies { get; set; }

        // When set to true, the global data is restored
        public bool RestoreGlobal { get; set; }

        // When set to true, the Izenda data is restored
        public bool RestoreIzenda { get; set; }
    }
}
