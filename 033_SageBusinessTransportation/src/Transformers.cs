/*
 * Wraps the transformer list. The get-only property lets XmlSerializer add each Transformer
 * element to the existing list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Sage.Business.Transportation
{
    public sealed class Transformers
    {
        private List<Transformer> _transformers = new List<Transformer>();

        public Transformers()
        {
        }

        public List<Transformer> TransformerCollection
        {
            get { return _transformers; }
        }
    }
}
