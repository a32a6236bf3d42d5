using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Sage.Configuration;

namespace Sage.Activation
{
	/// <summary>
	/// While enabled, loads the assemblies that the application domain can't find from the
	/// folders added as resolve paths, e.g. &lt;AssemblyResolvePaths&gt;&lt;Path&gt;tspath://shared&lt;/Path&gt;&lt;/AssemblyResolvePaths&gt;.
	/// </summary>
	public static class AssemblyResolver
	{
		public static bool Enabled
		{
			get { return _enabled; }
			set
			{
				lock (_resolvePaths)
				{
					if (value == _enabled)
						return;
					if (value)
						AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
					else
						AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
					_enabled = value;
				}
			}
		}

		/// <summary>
		/// Adds the folders that the text of <paramref name="pathNodes"/> names.
		/// </summary>
		public static void AddResolvePaths(XmlNodeList pathNodes)
		{
			foreach (XmlNode pathNode in pathNodes)
				AddResolvePath(pathNode.InnerText);
		}

		/// <summary>
		/// Adds the folders that the text of <paramref name="pathNodes"/> names.
		/// </summary>
		public static void AddResolvePaths(XPathNodeIterator pathNodes)
		{
			while (pathNodes.MoveNext())
				AddResolvePath(pathNodes.Current.Value);
		}

		private static void AddResolvePath(string path)
		{
			string folder = PathRegistrar.ResolveUrl(path.Trim());
			lock (_resolvePaths)
			{
				if (!_resolvePaths.Contains(folder))
					_resolvePaths.Add(folder);
			}
		}

		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			string name = new AssemblyName(args.Name).Name;
			lock (_resolvePaths)
			{
				foreach (string folder in _resolvePaths)
				{
					foreach (string extension in new string[] { ".dll", ".exe" })
					{
						string file = Path.Combine(folder, name + extension);
						if (File.Exists(file))
							return Assembly.LoadFrom(file);
					}
				}
			}
			return null;
		}

		private static readonly List<string> _resolvePaths = new List<string>();
		private static bool _enabled;
	}
}
