using System;
using System.Collections;
using System.Xml.XPath;

namespace Sage.Activation
{
	/// <summary>
	/// Type information for a <see cref="TypeFactory"/>: one type given by its parts, or the
	/// types of an XML document, each an element with the attributes Type, Assembly, and
	/// optionally Codebase, Url and TypeLookup (the key that finds it, default its Type), e.g.
	/// &lt;TaskFactory TypeLookup=".txt" Assembly="tsShellTasks" Type="..." Codebase="[tspath://shared]"/&gt;.
	/// </summary>
	public class TypeReader
	{
		public TypeReader(string typeName, string assemblyName, string codebase, string url)
		{
			_typeName = typeName;
			_assemblyName = assemblyName;
			_codebase = codebase;
			_url = url;
		}

		/// <summary>
		/// Reads every type element at or below <paramref name="navigator"/>; the first one is the
		/// reader's own type.
		/// </summary>
		/// <exception cref="TypeReaderException">There is no type element.</exception>
		public TypeReader(XPathNavigator navigator)
		{
			XPathNodeIterator types = navigator.Select("descendant-or-self::*[@Type]");
			while (types.MoveNext())
			{
				XPathNavigator node = types.Current;
				TypeReader reader = new TypeReader(
					node.GetAttribute("Type", String.Empty),
					node.GetAttribute("Assembly", String.Empty),
					node.GetAttribute("Codebase", String.Empty),
					node.GetAttribute("Url", String.Empty));
				string typeLookup = node.GetAttribute("TypeLookup", String.Empty);
				_typeReadersByTypeLookup[typeLookup.Length > 0 ? typeLookup : reader.TypeName] = reader;

				if (_typeName == null)
				{
					_typeName = reader.TypeName;
					_assemblyName = reader.AssemblyName;
					_codebase = reader.Codebase;
					_url = reader.Url;
				}
			}
			if (_typeName == null)
				throw new TypeReaderException(String.Format("No type element was found in '{0}'.", navigator.OuterXml));
		}

		internal string TypeName
		{
			get { return _typeName; }
		}

		internal string AssemblyName
		{
			get { return _assemblyName; }
		}

		internal string Codebase
		{
			get { return _codebase; }
		}

		internal string Url
		{
			get { return _url; }
		}

		/// <summary>
		/// The type registered under <paramref name="typeLookup"/>, or null.
		/// </summary>
		internal TypeReader this[string typeLookup]
		{
			get { return (TypeReader)_typeReadersByTypeLookup[typeLookup]; }
		}

		internal IDictionary TypeReadersByTypeLookup
		{
			get { return _typeReadersByTypeLookup; }
		}

		private readonly Hashtable _typeReadersByTypeLookup = new Hashtable();
		private string _typeName;
		private string _assemblyName;
		private string _codebase;
		private string _url;
	}
}
