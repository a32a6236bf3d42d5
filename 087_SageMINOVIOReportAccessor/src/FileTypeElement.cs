/*
 * Describes one accepted file type and writes it as a FileType element with a nested FileNames
 * list. A file type has a descriptor, an extension, a selection range, a location and the file
 * names listed under it. File names can arrive as FileNameElement objects or as plain strings, and
 * either way each is stored as a new FileNameElement, so the list never holds an object a caller
 * also holds. The copy constructor passes the source list to the list setter, which copies every
 * file name as well.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor 
{
    public class FileTypeElement
    {
        #region Properties
        private string _typeDescriptor = string.Empty;

        public string TypeDescriptor
        {
            get { return _typeDescriptor; }
            set { _typeDescriptor = value; }
        }

        private string _fileExtension = string.Empty;

        public string FileExtension
        {
            get { return _fileExtension; }
            set { _fileExtension = value; }
        }

        private ushort _minSelected;

        public ushort MinSelected
        {
            get { return _minSelected; }
            set { _minSelected = value; }
        }

        private ushort _maxSelected = 65535;

        public ushort MaxSelected
        {
            get { return _maxSelected; }
            set { _maxSelected = value; }
        }

        private string _location = string.Empty;

        public string FileLocation
        {
            get { return _location; }
            set { _location = value; }
        }


        private List<FileNameElement> _fileNameElements = new List<FileNameElement>();

        public List<FileNameElement> FileNameElements
        {
            get
            {
                if (_fileNameElements == null) {
                    _fileNameElements = new List<FileNameElement>();
                }

                return _fileNameElements;
            }
            set
            {
                // Resets to an empty list first, so assignment replaces any existing names. A null
                // value throws NullReferenceException in the foreach.
                _fileNameElements = new List<FileNameElement>();
                foreach (FileNameElement t in value) {
                    AddFileNameElement(t);
                }
            }
        }
        #endregion

        #region Constructors
        public FileTypeElement(string typeDescriptor, string fileExtn, ushort minSelected, ushort maxSelected,
            string location, List<FileNameElement> fileNameElements)
        {
            TypeDescriptor = typeDescriptor;
            FileExtension = fileExtn;
            MinSelected = minSelected;
            MaxSelected = maxSelected;
            FileLocation = location;
            FileNameElements = fileNameElements;
        }

        /// <summary>
        /// Unlike the overload above, this one does not replace the list; it appends to the empty
        /// list from the field initializer. For filenames {"a","b"} it ends with two
        /// FileNameElement entries named a and b.
        /// </summary>
        public FileTypeElement(string typeDescriptor, string fileExtn, ushort minSelected, ushort maxSelected,
            string location, List<string> filenames)
        {
            TypeDescriptor = typeDescriptor;
            FileExtension = fileExtn;
            MinSelected = minSelected;
            MaxSelected = maxSelected;
            FileLocation = location;
            AddFileNameElements(filenames);
        }

        public FileTypeElement(FileTypeElement fileTypeElement) : this(fileTypeElement.TypeDescriptor,
            fileTypeElement.FileExtension,
            fileTypeElement.MinSelected,
            fileTypeElement.MaxSelected,
            fileTypeElement.FileLocation,
            fileTypeElement.FileNameElements)
        {
        }

        /// <summary>
        /// Passes a new empty list so the chained constructor's list setter has something to
        /// iterate. The other values equal the field defaults.
        /// </summary>
        public FileTypeElement() : this(string.Empty, string.Empty, 0, 65535, string.Empty, new List<FileNameElement>())
        {
        }
        #endregion

        #region Functions

        public void AddFileNameElement(FileNameElement fileNameElement)
        {
            FileNameElements.Add(new FileNameElement(fileNameElement));
        }

        /// <summary>
        /// Builds the element straight from the string, so no intermediate FileNameElement is
        /// created and then copied.
        /// </summary>
        public void AddFileNameElement(string fileName)
        {
            FileNameElements.Add(new FileNameElement(fileName));
        }

        public void AddFileNameElements(List<FileNameElement> fileNameElements)
        {
            foreach (FileNameElement fileNameElement in fileNameElements) {
                AddFileNameElement(fileNameElement);
            }
        }

        public void AddFileNameElements(List<string> filenames)
        {
            foreach (string filename in filenames) {
                AddFileNameElement(filename);
            }
        }

        public XElement ToXML()
        {
            List<XElement> fileNameXElements = new List<XElement>();
            foreach (FileNameElement fileNameElement in this.FileNameElements) {
                // Each child's ToXML already returns a new tree, and the extra XElement wrapper
                // copies it once more before it is attached.
                fileNameXElements.Add(new XElement(fileNameElement.ToXML()));
            }
            // The location is written under the attribute name Location, not FileLocation as the
            // property is called, so readers of this XML must use Location.
            return new XElement("FileType",
                new XAttribute("TypeDescriptor", this.TypeDescriptor),
                new XAttribute("FileExtension", this.FileExtension),
                new XAttribute("MinSelected", this.MinSelected),
                new XAttribute("MaxSelected", this.MaxSelected),
                new XAttribute("Location", this.FileLocation),
                new XElement("FileNames",
                    fileNameXElements.ToArray()));
        }

        public override string ToString()
        {
            return this.ToXML().ToString();
        }
        #endregion
    }
}
