using System.Collections;
using System.Xml;

namespace Sage.Activation
{
	/// <summary>
	/// A <see cref="TypeFactory"/> for each type element under a registry node (see
	/// <see cref="TypeReader"/>), found by its TypeLookup, e.g.
	/// &lt;ServiceHost&gt;&lt;Type TypeLookup="IServiceHostConfiguration" Assembly="..." Type="..."/&gt;&lt;/ServiceHost&gt;.
	/// </summary>
	public class TypeFactoryReader
	{
		/// <exception cref="TypeReaderException">The node holds no type element.</exception>
		public TypeFactoryReader(XmlNode typeNode)
		{
			TypeReader typeReader = new TypeReader(typeNode.CreateNavigator());
			foreach (DictionaryEntry entry in typeReader.TypeReadersByTypeLookup)
			{
				_typeFactoriesByTypeLookup[entry.Key] = new TypeFactory((TypeReader)entry.Value);
			}
		}

		/// <summary>
		/// The factories by TypeLookup; null for a lookup that isn't registered.
		/// </summary>
		public IDictionary TypeFactoriesByTypeLookup
		{
			get { return _typeFactoriesByTypeLookup; }
		}

		private readonly Hashtable _typeFactoriesByTypeLookup = new Hashtable();
	}
}
