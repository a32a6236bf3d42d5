/*
 * Models one data-file requirement: a record selector, a selection range and a list of file types,
 * written as a DataFile element with a nested FileTypes list. The list setter, the constructors
 * and the Add methods all put file types into the list through AddFileTypeElement. That method
 * stores a copy made by the FileTypeElement copy constructor, so an instance never shares
 * FileTypeElement objects with the list it was built from. As a result the copy constructor
 * produces a deep copy.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor
{
    public class DataFileElement {
        #region Properties
        private string _recordSelector = string.Empty;

        public string RecordSelector
        {
            get { return _recordSelector; }
            set { _recordSelector = value; }
        }

        private ushort _minSelected;

        public ushort MinSelected
        {
            get { return _minSelected; }
            set { _minSelected = value; }
        }

        /// <summary>
        /// Defaults to 65535, the largest ushort, so a default instance has the range 0 to 65535.
        /// </summary>
        private ushort _maxSelected = 65535;

        public ushort MaxSelected
        {
            get { return _maxSelected; }
            set { _maxSelected = value; }
        }

        private List<FileTypeElement> _fileTypeElements = new List<FileTypeElement>();

        public List<FileTypeElement> FileTypeElements
        {
            get
            {
                // The backing field starts non-null; this check keeps the getter from ever
                // returning null to the Add methods that call it.
                if (_fileTypeElements == null) {
                    _fileTypeElements = new List<FileTypeElement>();
                }
                return _fileTypeElements;
            }
            set
            {
                // Assignment replaces the list rather than merging into it. A null value throws
                // NullReferenceException in the foreach after the field has already been reset to
                // an empty list.
                _fileTypeElements = new List<FileTypeElement>();
                foreach (FileTypeElement t in value) {
                    AddFileTypeElement(t);
                }
            }
        }
        #endregion

        #region Constructors
        public DataFileElement(string recordSelector, ushort minSelected, ushort maxSelected, List<FileTypeElement> fileTypeElements)
        {
            RecordSelector = recordSelector;
            MinSelected = minSelected;
            MaxSelected = maxSelected;
            FileTypeElements = fileTypeElements;
        }

        public DataFileElement(DataFileElement dataFileElement) : this(dataFileElement.RecordSelector,
            dataFileElement.MinSelected,
            dataFileElement.MaxSelected,
            dataFileElement.FileTypeElements)
        {
        }

        public DataFileElement()
        {
        }
        #endregion

        #region Functions

        public void AddFileTypeElement(FileTypeElement fileTypeElement)
        {
            FileTypeElements.Add(new FileTypeElement(fileTypeElement));
        }

        public void AddFileTypeElements(List<FileTypeElement> fileTypeElements)
        {
            foreach (FileTypeElement fileTypeElement in fileTypeElements) {
                AddFileTypeElement(fileTypeElement);
            }
        }

        public XElement ToXML()
        {
            List<XElement> fileTypeXmlElements = new List<XElement>();
            foreach (FileTypeElement fileTypeElement in FileTypeElements) {
                // Each child's ToXML already returns a new tree, and wrapping it in a new XElement
                // copies it once more before it is attached.
                fileTypeXmlElements.Add(new XElement(fileTypeElement.ToXML()));
            }
            return new XElement("DataFile",
                new XAttribute("RecordSelector", RecordSelector),
                new XAttribute("MinSelected", MinSelected),
                new XAttribute("MaxSelected", MaxSelected),
                new XElement("FileTypes",
                    fileTypeXmlElements.ToArray()));
        }

        public override string ToString()
        {
            return this.ToXML().ToString();
        }
        #endregion
    }
}
