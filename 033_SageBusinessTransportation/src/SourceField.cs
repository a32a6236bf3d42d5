/*
 * One source column that feeds a target field, with an optional transformer name and its
 * parameters, all stored as XML attributes. Instances live in TargetField.SourceCollection.
 */
using System.Xml.Serialization;


namespace Sage.Business.Transportation
{
    public sealed class SourceField
    {
        public SourceField()
        {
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


        #region members

        /// <summary>
        /// The fields start as empty strings, so attributes absent from the map deserialize as ""
        /// instead of null.
        /// </summary>
        private string _name = "";
        private string _transformer = "";
        private string _transformerParams = "";

        #endregion
    }
}
