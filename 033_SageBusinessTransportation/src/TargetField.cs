/*
 * One column of the target table and how it is filled: the source fields that feed it, an optional
 * transformer with its parameters, and a Mapped flag. The scalar values serialize as attributes,
 * and SourceCollection serializes as nested SourceField elements.
 */
using System.Xml.Serialization;
using System.Collections.ObjectModel;


namespace Sage.Business.Transportation
{
    public sealed class TargetField
    {
        #region Members

        private string _atAGlance = "";

        private string _name = "";

        private string _transformer = "";

        private string _transformerParams = "";

        /// <summary>
        /// False by default, so a map without this attribute reads back as unmapped.
        /// </summary>
        private bool _mapped;

        private Collection<SourceField> _sources = new Collection<SourceField>();

        #endregion

        public TargetField()
        {
        }

        /// <summary>
        /// Get-only, so deserialization adds SourceField items to this existing collection.
        /// </summary>
        public Collection<SourceField> SourceCollection
        {
            get { return _sources; }
        }

        [XmlAttribute]
        public bool Mapped
        {
            get { return _mapped; }
            set { _mapped = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string Transformer
        {
            get { return _transformer; }
            set { _transformer = value; }
        }

        [XmlAttribute]
        public string TransformerParams
        {
            get { return _transformerParams; }
            set { _transformerParams = value; }
        }

        [XmlAttribute]
        public string AtAGlance
        {
            get { return _atAGlance; }
            set { _atAGlance = value; }
        }
    }
}
