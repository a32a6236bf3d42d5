using System;
using System.IO;

using Sage.Diagnostics;

namespace Sage.Messaging
{
	/// <summary>
	/// Makes message boards from routing catalogs.
	/// </summary>
	public static class MessageBoardFactory
	{
		/// <summary>A board of the default routing catalog.</summary>
		public static IMessageBoard Make()
		{
			return CreateMessageBoardFromDefaultCatalogFile();
		}

		/// <summary>
		/// A board of the default routing catalog (<see cref="MessagingConfigLocator.DefaultCatalogFile"/>),
		/// or of an empty one when that file is missing.
		/// </summary>
		public static IMessageBoard CreateMessageBoardFromDefaultCatalogFile()
		{
			RoutingCatalog catalog = new RoutingCatalog();
			string file = MessagingConfigLocator.DefaultCatalogFile;
			if (File.Exists(file))
			{
				catalog.LoadFrom(file);
			}
			else
			{
				WarningTrace.WriteLine(typeof(MessageBoardFactory), "Default routing catalog '{0}' not found; the board has an empty catalog.", file);
			}
			return new MessageBoardV1(catalog);
		}

		/// <summary>A board of the routing catalog files (*.xml, not encrypted) of the folder.</summary>
		public static IMessageBoard CreateMessageBoardFromCatalogFolder(string folder)
		{
			return CreateMessageBoardFromCatalogFolder(folder, "*.xml", null);
		}

		/// <summary>
		/// A board of the routing catalog files of the folder that match the pattern, in name order;
		/// with a key they are encrypted catalog files (see <see cref="RoutingCatalogFile"/>).
		/// </summary>
		/// <exception cref="DirectoryNotFoundException">The folder is missing.</exception>
		public static IMessageBoard CreateMessageBoardFromCatalogFolder(string folder, string searchPattern, byte[] key)
		{
			if (Path.DirectorySeparatorChar == '/')
			{
				folder = folder.Replace('\\', '/');
			}
			string[] files = Directory.GetFiles(folder, searchPattern);
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);

			RoutingCatalog catalog = new RoutingCatalog();
			foreach (string file in files)
			{
				catalog.LoadXml(key == null ? File.ReadAllText(file) : RoutingCatalogFile.Read(file, key));
			}
			return new MessageBoardV1(catalog);
		}
	}
}
