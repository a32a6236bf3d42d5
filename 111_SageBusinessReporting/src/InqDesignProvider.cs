using System.IO;
using System.Runtime.InteropServices;

namespace Sage.Business.Reporting
{
    [Guid("ABC6AF0F-36F9-493f-8E0D-1B6D5FBCF086"), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class InqDesignProvider : ProviderBase
    {
        /// <summary>
        /// Default Ctor
        /// </summary>
        public InqDesignProvider()
            : base(new tsInqFile())
        {
            // Points the base Provider at this instance; without it InstalledDesigns would
            // dereference null.
            Provider = this;
        }

        #region Polymorphic Methods
        /// <summary>
        /// Returns a design info collection populated with designs from inq file.
        /// </summary>
        /// <param name="inqFile">The fully qualified name of the inq file.</param>
        /// <returns>IDesignInfoCollection</returns>
        public override IDesignInfoCollection DesignsFromFileAndPath(string inqFile)
        {
            // A missing inquiry file returns null rather than throwing; the trace text reuses the
            // MNU wording.
            if (!File.Exists(inqFile))
            {
                System.Diagnostics.Trace.WriteLine(this, string.Format("Report MNU file not found: {0}", inqFile));
                return null;
            }

            return new InqDesignCollection(inqFile);
        }
        #endregion
    }
}
