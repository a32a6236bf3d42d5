using System;
using System.Collections;
using System.Runtime.InteropServices;
using tsInqMnu;

namespace Sage.Business.Reporting
{
    /// <summary>
    /// Abstract base class for inq or mnu design collections.
    /// </summary>
    [ComVisible(false)]
    internal abstract class DesignCollectionBase : IDesignInfoCollection
    {
        /// <summary>
        /// Holds either MnuDesignInfo or InqDesignInfo items, matching the derived collection.
        /// </summary>
        protected ArrayList _designs = new ArrayList();

        private string _fullPath;
        /// <summary>
        /// Filled by PopulateDesignCollection; Version, ReadOnly and Processed read it, so they
        /// depend on population having run.
        /// </summary>
        protected hdr_def _HdrDef;

        protected DesignCollectionBase() { }
        protected DesignCollectionBase(string fullPath)
        {
            _fullPath = fullPath;
        }

        //
        // IDesignInfoCollection
        //
        public string FileNameAndPath
        {
            get
            {
                return _fullPath;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0..Count-1.
        /// </summary>
        public IDesignInfo DesignInfo(int index)
        {
            return (IDesignInfo)_designs[index];
        }

        public IEnumerator GetEnumerator()
        {
            return _designs.GetEnumerator();
        }

        /// <summary>
        /// Task ID numbers of a task within an MNU or Details of an Inquiry
        /// are grouped by ranges beginning with these beginning values.
        /// </summary>
        public abstract int TaskBaseId
        {
            get;
        }

        public int Count
        {
            get
            {
                return _designs.Count;
            }
        }

        public string Version
        {
            get
            {
                return new string(_HdrDef.version);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _HdrDef.read_only != 0;
            }
        }

        /// <summary>
        /// A nonzero processed flag in the header makes ProviderBase skip merging defaults into the
        /// user file.
        /// </summary>
        public bool Processed
        {
            get
            {
                return _HdrDef.processed != 0;
            }
        }
        #region Polymorphic Methods
        protected abstract void PopulateDesignCollection();

        /// <summary>
        /// Adds a design info to the end of the design array.
        /// </summary>
        public abstract void AddDesign(IDesignInfo design);
        #endregion

        /// <summary>
        /// Indexer into the collection.
        /// </summary>
        public IDesignInfo this[int index]
        {
            get
            {
                return this.DesignInfo(index);
            }
        }

        /// <summary>
        /// Search the collection for a specific title.
        /// </summary>
        public bool Find(string submenu, string title, out IDesignInfo returnInfo)
        {
            // Both submenu and title must match exactly after trimming; the first match wins and
            // returnInfo stays null when none is found.
            returnInfo = null;
            bool found = false;
            foreach (IDesignInfo info in _designs)
            {
                if (info.SubMenu == submenu && info.Title == title)
                {
                    found = true;
                    returnInfo = info;
                    break;
                }
            }

            return found;
        }
    }
    /// <summary>
    /// Collection of Design infos
    /// </summary>
    [Guid("27A9299E-5BD3-4469-83B5-611827EECBAE"), ClassInterface(ClassInterfaceType.None)]
    internal class MnuDesignCollection : DesignCollectionBase
    {
        #region Construction and Destruction
        private MnuDesignCollection() { }

        internal MnuDesignCollection(string fullPath) : base(fullPath)
        {
            // The file is read in the constructor, so building the collection costs a full file
            // read and can throw on a bad file.
            this.PopulateDesignCollection();
        }
        #endregion

        #region Properties
        public override int TaskBaseId
        {
            get
            {
                // see Task IDs in task.h
                return 0x1770;
            }
        }
        #endregion

        #region Methods
        #region Polymorphic Methods
        protected override void PopulateDesignCollection()
        {
            tsMnuFile mnu_file = new tsMnuFile(this.FileNameAndPath);
            mnu_file.OpenReadClose();

            this._HdrDef = mnu_file.HdrDef;

            // A file with no reports leaves the collection empty but the header still set.
            if (mnu_file.Reports == null)
            {
                return;
            }

            for (int i = 0; i < mnu_file.Reports.Length; i++)
            {
                report_dir_def rep_def = mnu_file.Reports[i];
                this._designs.Add(new MnuDesignInfo(rep_def));
            }
        }

        /// <summary>
        /// Adds a design info to the end of the design array.
        /// </summary>
        public override void AddDesign(IDesignInfo design)
        {
            // Only menu designs may be added; an inquiry design throws ArgumentException.
            MnuDesignInfo mtdesign = design as MnuDesignInfo;
            if (mtdesign == null)
                throw new ArgumentException();

            _designs.Add(mtdesign);
        }
        #endregion
        #endregion
    }
}
