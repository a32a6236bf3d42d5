/*
 * Compiles small plug-in assemblies into the shared folder once, then checks each way the type
 * factory creates objects. Objects are created from a task element's XML attributes, from a
 * ComponentActivationInfo with a resolved folder, by assembly and type name, and by a ProgId
 * attribute found among the shared folder's assemblies. They are also created through a TypeLookup
 * entry of task-factory XML, and ActivationType attribute text is mapped to enum values. Unknown
 * types, assemblies, ProgIds, lookups and activation names all surface as TypeFactoryException.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Microsoft.CSharp;
using NUnit.Framework;
using Sage.Configuration;

namespace Sage.Activation.Tests
{
	/// <summary>
	/// Plug-in assemblies are compiled into the shared folder (tspath://shared), as the installed
	/// program holds them, and created the way the task XML and the callers ask for them.
	/// </summary>
	[TestFixture]
	public class TypeFactoryTests
	{
		[OneTimeSetUp]
		public void CompilePlugins()
		{
			// One assembly a test, as an assembly already loaded is used as it is; the ProgID
			// search loads the whole shared folder, so it runs last.
			Compile("TaskProbe", "namespace Probe { public class Task { } }");
			// The logger implements IDisposable so CreateComponent<IDisposable> can return it
			// typed.
			Compile("LogProbe", "namespace Probe { public class Logger : System.IDisposable { public void Dispose() { } } }");
			Compile("ExtensionProbe", "namespace Probe { public class Extension { } }");
			// Only the ProgId attribute links the name Probe.ComThing to the class ComProbe.Thing,
			// so that lookup has to read type metadata.
			Compile("ComProbe",
				"namespace ComProbe { [System.Runtime.InteropServices.ProgId(\"Probe.ComThing\")] public class Thing { } }");
		}

		[Test, Order(1)]
		public void CreateObject_TaskXmlWithSharedCodebase_LoadsTypeFromSharedFolder()
		{
			XmlDocument doc = new XmlDocument();
			// Codebase holds the bracketed tspath form here, while later tests pass the bare URL
			// or its resolved path.
			doc.LoadXml("<TaskElement ActivationType=\"DOT_NET\" Assembly=\"TaskProbe\" Type=\"Probe.Task\" Codebase=\"[tspath://shared]\"/>");

			object task = TypeFactory.CreateObject(doc.DocumentElement);

			Assert.AreEqual("Probe.Task", task.GetType().FullName);
			// Comparing full directory paths proves the type came from the file compiled into the
			// shared folder.
			Assert.AreEqual(Path.GetFullPath(Paths.SharedFolder), Path.GetDirectoryName(task.GetType().Assembly.Location));
		}

		[Test, Order(2)]
		public void CreateComponent_DllNameAndResolvedSharedFolder_CreatesTypedComponent()
		{
			// Here the assembly is named with its .dll extension, and the folder is an already
			// resolved path rather than a tspath URL.
			IDisposable logger = ComponentFactory.CreateComponent<IDisposable>(
				new ComponentActivationInfo("LogProbe.dll", "Probe.Logger", PathRegistrar.ResolveUrl("tspath://shared")));

			Assert.AreEqual("Probe.Logger", logger.GetType().FullName);
		}

		[Test, Order(3)]
		public void CreateDotNetComponent_UnknownTypeOrAssembly_ThrowsTypeFactoryException()
		{
			// A type missing from a real assembly and an assembly that cannot be found both end in
			// TypeFactoryException.
			Assert.Throws<TypeFactoryException>(() => TypeFactory.CreateDotNetComponent("TaskProbe", "Probe.Missing", "tspath://shared"));
			Assert.Throws<TypeFactoryException>(() => TypeFactory.CreateDotNetComponent("NoSuchAssembly", "Probe.Task", "tspath://shared"));
		}

		[Test, Order(6)]
		public void CreateCOMComponent_ProgId_FindsProgramClassInSharedFolder()
		{
			Assert.AreEqual("ComProbe.Thing", TypeFactory.CreateCOMComponent("Probe.ComThing").GetType().FullName);
			// An unknown ProgId also ends in TypeFactoryException.
			Assert.Throws<TypeFactoryException>(() => TypeFactory.CreateCOMComponent("Probe.NoSuchThing"));
		}

		[Test, Order(4)]
		public void GetLocalObject_TaskFactoryXml_CreatesTypeByLookupAndRejectsUnknownLookup()
		{
			XPathDocument doc = new XPathDocument(new StringReader(
				"<TaskFactories><TaskFactory TypeLookup=\".probe\" Assembly=\"ExtensionProbe\" Type=\"Probe.Extension\" Codebase=\"[tspath://shared]\"/></TaskFactories>"));
			// TypeReader wraps a navigator over the TaskFactories list, and GetLocalObject finds
			// an entry by its TypeLookup value.
			TypeFactory factory = new TypeFactory(new TypeReader(doc.CreateNavigator()));

			Assert.AreEqual("Probe.Extension", factory.GetLocalObject(".probe").GetType().FullName);
			// No TaskFactory entry has TypeLookup ".txt", so the lookup fails.
			Assert.Throws<TypeFactoryException>(() => factory.GetLocalObject(".txt"));
		}

		[Test, Order(5)]
		public void GetActivationType_ReadsXmlSpellingAndWrittenBackNames()
		{
			Assert.AreEqual(ActivationType.DotNet, ActivationTypeOf("DOT_NET"));
			// ToString of DotNet gives "DotNet", a second spelling that reads back to the same
			// value as "DOT_NET".
			Assert.AreEqual(ActivationType.DotNet, ActivationTypeOf(ActivationType.DotNet.ToString()));
			Assert.AreEqual(ActivationType.COM, ActivationTypeOf("COM"));
			Assert.AreEqual(ActivationType.LocalAssembly, ActivationTypeOf("LocalAssembly"));
			// An unrecognised activation type name throws rather than falling back to a default.
			Assert.Throws<TypeFactoryException>(() => ActivationTypeOf("JAVA"));
		}

		private static ActivationType ActivationTypeOf(string value)
		{
			XmlDocument doc = new XmlDocument();
			// Only the ActivationType attribute is read; the element carries nothing else.
			doc.LoadXml(String.Format("<TaskElement ActivationType=\"{0}\"/>", value));
			return ActivationTypeNode.GetActivationType(doc.DocumentElement);
		}

		private static void Compile(string assemblyName, string source)
		{
			// Written to disk rather than kept in memory, so the factory can find and load it as a
			// file in the shared folder.
			string output = Path.Combine(Paths.SharedFolder, assemblyName + ".dll");
			CompilerParameters parameters = new CompilerParameters { OutputAssembly = output, GenerateInMemory = false };
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
			// A compile error fails the setup, with the assembly name in the message.
			Assert.IsFalse(results.Errors.HasErrors, "compiling " + assemblyName);
		}
	}
}
