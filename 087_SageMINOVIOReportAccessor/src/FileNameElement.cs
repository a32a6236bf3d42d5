/*
 * Wraps a single file name and writes it as a FileName element whose Name attribute holds it.
 * FileTypeElement stores copies of these objects made through the copy constructor.
 */
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor
{
    public class FileNameElement
    {
        #region Properties
        private string _name = string.Empty;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        #endregion

        #region Constructors
        public FileNameElement(string name)
        {
            // Name may be set to null here, but ToXML then throws, because XAttribute rejects a
            // null value.
            Name = name;
        }

        public FileNameElement(FileNameElement fileNameElement) : this(fileNameElement.Name) { }

        public FileNameElement() { }
        #endregion

        #region Functions
        public XElement ToXML()
        {
            return new XElement("FileName",
                new XAttribute("Name", Name));
        }

        public override string ToString()
        {
            return ToXML().ToString();
        }
        #endregion
    }
}
