/*
 * One transformer entry: a type-and-assembly string plus a parameter string, both XML attributes.
 * Transformers groups these entries and TransformerReader loads them.
 */
using System.Xml.Serialization;

namespace Sage.Business.Transportation
{
    public sealed class Transformer
    {
        #region IMembers

        /// <summary>
        /// The empty defaults keep missing attributes from reading back as null.
        /// </summary>
        private string _typeAndAssembly = "";
        private string _parameters = "";

        #endregion

        public Transformer()
        {
        }

        [XmlAttribute]
        public string TypeAndAssembly
        {
            get { return _typeAndAssembly; }
            set { _typeAndAssembly = value; }
        }

        [XmlAttribute]
        public string Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
    }
}
