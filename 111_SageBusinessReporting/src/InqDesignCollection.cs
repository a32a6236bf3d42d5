/*
 * Loads the design entries of an inquiry file into the list held by DesignCollectionBase. The
 * constructor reads the file at once through tsInqFile, copies its header for the Version,
 * ReadOnly and Processed properties, and wraps each design record in an InqDesignInfo. AddDesign
 * later appends only InqDesignInfo objects.
 */
using System;
using System.Runtime.InteropServices;
using tsInqMnu;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// Collection of Design infos
    /// </summary>
    [Guid("65ED69D3-3D7A-4dca-B9AD-D458D6E9BFA1"), ClassInterface(ClassInterfaceType.None)]
    internal class InqDesignCollection : DesignCollectionBase
    {
        #region Construction and Destruction
        private InqDesignCollection()
        {
        }

        internal InqDesignCollection(string fullPath)
            : base(fullPath)
        {
            // The base constructor has already stored the path, which PopulateDesignCollection
            // reads back through FileNameAndPath.
            this.PopulateDesignCollection();
        }

        #endregion

        #region Properties
        public override int TaskBaseId
        {
            get
            {
                // see Task IDs in task.h
                return 0x1388;
            }
        }
        #endregion

        #region Methods
        #region Polymorphic Methods
        protected override void PopulateDesignCollection()
        {
            tsInqFile inq_file = new tsInqFile(this.FileNameAndPath);

            inq_file.OpenReadClose();

            this._HdrDef = inq_file.HdrDef;

            // A file with no design records leaves the list empty but still keeps the header
            // copied above.
            if (inq_file.Designs == null)
            {
                return;
            }

            for (int i = 0; i < inq_file.Designs.Length; i++)
            {
                design_dir_def design = inq_file.Designs[i];

                this._designs.Add(new InqDesignInfo(design));
            }
        }
        /// <summary>
        /// Adds a design info to the end of the design array.
        /// </summary>
        public override void AddDesign(IDesignInfo design)
        {
            // Any other IDesignInfo type, including a MnuDesignInfo, is rejected with
            // ArgumentException, so a collection never mixes menu and inquiry entries.
            InqDesignInfo mtdesign = design as InqDesignInfo;
            if (mtdesign == null)
                throw new ArgumentException();

            _designs.Add(mtdesign);
        }
        #endregion
        #endregion
    }
}
