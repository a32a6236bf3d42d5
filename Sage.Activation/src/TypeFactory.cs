using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;
using Sage.Configuration;

namespace Sage.Activation
{
	/// <summary>
	/// Creates objects from an assembly name, a type name and a codebase, from a ProgID, or from
	/// the activation attributes of an XML node (see <see cref="ActivationTypeNode"/>).
	/// </summary>
	/// <remarks>
	/// A codebase is a folder, or an assembly file, given as a path, a registered path url
	/// ("tspath://shared") or a url in square brackets ("[tspath://shared]"). An assembly that is
	/// already loaded is used as it is; without a codebase the assembly is loaded by name.
	/// There is no COM here: a ProgID names the class of the program whose ProgId attribute,
	/// or else whose full name, matches it.
	/// </remarks>
	public class TypeFactory
	{
		#region Constructors

		/// <summary>
		/// A factory for the type, or the types by lookup, that <paramref name="typeReader"/> holds.
		/// </summary>
		public TypeFactory(TypeReader typeReader)
		{
			_typeReader = typeReader;
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// The remote object when the type has a url, else a new local instance.
		/// </summary>
		public object GetObject()
		{
			if (!String.IsNullOrEmpty(_typeReader.Url))
				return GetRemoteObject();
			return CreateDotNetComponent(_typeReader.AssemblyName, _typeReader.TypeName, _typeReader.Codebase);
		}

		/// <summary>
		/// A new instance of the type registered under <paramref name="typeLookup"/>.
		/// </summary>
		public object GetLocalObject(string typeLookup)
		{
			TypeReader reader = _typeReader[typeLookup];
			if (reader == null)
				throw new TypeFactoryException(String.Format("No type is registered for '{0}'.", typeLookup));
			return CreateDotNetComponent(reader.AssemblyName, reader.TypeName, reader.Codebase);
		}

		/// <summary>
		/// A remoting proxy of the type (an interface) at the url of the type reader.
		/// </summary>
		public object GetRemoteObject()
		{
			Type type;
			try
			{
				type = LoadAssembly(_typeReader.AssemblyName, _typeReader.Codebase).GetType(_typeReader.TypeName, true);
			}
			catch (Exception e)
			{
				throw Failure(_typeReader.TypeName, _typeReader.AssemblyName, e);
			}
			return Activator.GetObject(type, _typeReader.Url);
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Creates the object that the activation attributes of <paramref name="node"/> name.
		/// </summary>
		public static object CreateObject(XmlNode node)
		{
			if (ActivationTypeNode.GetActivationType(node) == ActivationType.COM)
				return CreateCOMComponent(ActivationTypeNode.GetProgIDAttributeValue(node));

			return CreateDotNetComponent(
				ActivationTypeNode.GetAssemblyAttributeValue(node),
				ActivationTypeNode.GetTypeAttributeValue(node),
				ActivationTypeNode.GetCodebaseAttributeValue(node));
		}

		/// <summary>
		/// Creates the object that the current node of <paramref name="iterator"/> names.
		/// </summary>
		public static object CreateObject(XPathNodeIterator iterator)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(iterator.Current.OuterXml);
			return CreateObject(document.DocumentElement);
		}

		public static object CreateDotNetComponent(string assemblyName, string typeName)
		{
			return CreateDotNetComponent(assemblyName, typeName, null, null);
		}

		public static object CreateDotNetComponent(string assemblyName, string typeName, string codebase)
		{
			return CreateDotNetComponent(assemblyName, typeName, codebase, null);
		}

		public static object CreateDotNetComponent(string assemblyName, string typeName, object[] args)
		{
			return CreateDotNetComponent(assemblyName, typeName, null, args);
		}

		/// <summary>
		/// Creates <paramref name="typeName"/> of <paramref name="assemblyName"/> with the
		/// constructor that takes <paramref name="args"/>.
		/// </summary>
		/// <exception cref="TypeFactoryException">The assembly or type can't be loaded or created.</exception>
		public static object CreateDotNetComponent(string assemblyName, string typeName, string codebase, object[] args)
		{
			try
			{
				Type type = LoadAssembly(assemblyName, codebase).GetType(typeName, true);
				return Activator.CreateInstance(type, args);
			}
			catch (Exception e)
			{
				throw Failure(typeName, assemblyName, e);
			}
		}

		/// <summary>
		/// Creates the class of the program that <paramref name="progId"/> names: a loaded one
		/// first, then one of an assembly in the shared folder.
		/// </summary>
		/// <exception cref="TypeFactoryException">No class has that ProgID, or it can't be created.</exception>
		public static object CreateCOMComponent(string progId)
		{
			Type type = FindProgIdType(progId);
			if (type == null)
				throw new TypeFactoryException(String.Format("No component with ProgID '{0}' was found.", progId));
			try
			{
				return Activator.CreateInstance(type);
			}
			catch (Exception e)
			{
				throw Failure(progId, type.Assembly.GetName().Name, e);
			}
		}

		/// <summary>
		/// Loads an assembly given by name ("X", "X.dll" or a display name) from a codebase.
		/// </summary>
		internal static Assembly LoadAssembly(string assemblyName, string codebase)
		{
			bool hasExtension = assemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ||
				assemblyName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
			string displayName = hasExtension ? assemblyName.Substring(0, assemblyName.Length - 4) : assemblyName;
			string simpleName = new AssemblyName(displayName).Name;

			foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (String.Equals(loaded.GetName().Name, simpleName, StringComparison.OrdinalIgnoreCase))
					return loaded;
			}

			if (String.IsNullOrEmpty(codebase))
				return Assembly.Load(displayName);

			if (codebase.StartsWith("[") && codebase.EndsWith("]"))
				codebase = codebase.Substring(1, codebase.Length - 2);
			string location = PathRegistrar.ResolveUrl(codebase);
			if (File.Exists(location))
				return Assembly.LoadFrom(location);

			string file = Path.Combine(location, hasExtension ? assemblyName : simpleName + ".dll");
			if (!hasExtension && !File.Exists(file))
				file = Path.Combine(location, simpleName + ".exe");
			return Assembly.LoadFrom(file);
		}

		#endregion

		#region Private

		private static TypeFactoryException Failure(string typeName, string assemblyName, Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			return new TypeFactoryException(
				String.Format("Could not create '{0}' from '{1}': {2}", typeName, assemblyName, e.Message), e);
		}

		private static Type FindProgIdType(string progId)
		{
			HashSet<string> searched = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				searched.Add(assembly.GetName().Name);
				Type type = FindProgIdType(assembly, progId);
				if (type != null)
					return type;
			}

			List<string> files = new List<string>(Directory.GetFiles(Paths.SharedFolder, "*.dll"));
			files.AddRange(Directory.GetFiles(Paths.SharedFolder, "*.exe"));
			foreach (string file in files)
			{
				Assembly assembly;
				try
				{
					if (!searched.Add(AssemblyName.GetAssemblyName(file).Name))
						continue;
					assembly = Assembly.LoadFrom(file);
				}
				catch (Exception)
				{
					// not a .NET assembly, or one that can't be loaded here
					continue;
				}
				Type type = FindProgIdType(assembly, progId);
				if (type != null)
					return type;
			}
			return null;
		}

		private static Type FindProgIdType(Assembly assembly, string progId)
		{
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types;
			}
			catch (Exception)
			{
				return null;
			}

			foreach (Type type in types)
			{
				try
				{
					if (type == null || !type.IsClass || type.IsAbstract)
						continue;
					ProgIdAttribute attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
					if ((attribute != null && String.Equals(attribute.Value, progId, StringComparison.OrdinalIgnoreCase)) ||
						String.Equals(type.FullName, progId, StringComparison.OrdinalIgnoreCase))
						return type;
				}
				catch (Exception)
				{
					// a type whose attributes can't be loaded is not the one asked for
				}
			}
			return null;
		}

		private readonly TypeReader _typeReader;

		#endregion
	}
}
