using System.IO;
using System.Runtime.InteropServices;

namespace Sage.Business.Reporting
{
    [Guid("7846CF9E-02D5-479b-80C4-C42571782EAB"), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class MnuDesignProvider : ProviderBase
    {
        /// <summary>
        /// Default Ctor
        /// </summary>
        public MnuDesignProvider()
            : base(new tsMnuFile())
        {
            // Points the base Provider at this instance; without it InstalledDesigns would
            // dereference null.
            Provider = this;
        }

        #region Polymorphic Methods
        /// <summary>
        /// Returns a design info collection populated with designs from mnu file.
        /// </summary>
        /// <param name="mnuFile">The fully qualified name of the mnu file.</param>
        /// <returns>IDesignInfoCollection</returns>
        public override IDesignInfoCollection DesignsFromFileAndPath(string mnuFile)
        {
            // A missing file returns null instead of an empty collection; callers in ProviderBase
            // check for null before merging.
            if (!File.Exists(mnuFile))
            {
                // mnu file not found
                System.Diagnostics.Trace.WriteLine(this, string.Format("Report MNU file not found: {0}", mnuFile));
                return null;
            }

            return new MnuDesignCollection(mnuFile);
        }
        #endregion
    }
}
