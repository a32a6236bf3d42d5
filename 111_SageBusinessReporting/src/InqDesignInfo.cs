using System.Runtime.InteropServices;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// Contains design info that is specific to INQ files.
    /// </summary>
    [Guid("870256F4-0587-4cdc-AC51-3E7A42C5B53E"), ClassInterface(ClassInterfaceType.None)]
    internal class InqDesignInfo : DesignInfoBase
    {
        #region Construction and Destruction
        private InqDesignInfo()
        {
        }

        /// <summary>
        /// Adds no fields of its own; all values come from the shared design record.
        /// </summary>
        internal InqDesignInfo(design_dir_def design)
            : base(design)
        {
        }

        #endregion
    }
}
