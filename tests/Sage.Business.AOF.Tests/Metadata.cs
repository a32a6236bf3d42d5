using System;
using System.Data;
using System.IO;
using NUnit.Framework;

namespace Sage.Business.AOF.Tests
{
	/// <summary>
	/// Points the application data folder (SAGE_DATA_FOLDER) at a new folder and writes metadata
	/// views there as the .sch/.dta pairs that the entity service reads.
	/// </summary>
	internal static class Metadata
	{
		private static string _folder;

		public static string DataFolder
		{
			get
			{
				if (_folder == null)
				{
					_folder = Path.Combine(Path.GetTempPath(), "Sage.Business.AOF.Tests." + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(Path.Combine(_folder, "metadata"));
					Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _folder);
				}
				return _folder;
			}
		}

		public static void Write(DataTable view)
		{
			string path = Path.Combine(DataFolder, "metadata", view.TableName);
			view.WriteXmlSchema(path + ".sch");
			view.WriteXml(path + ".dta");
		}

		/// <summary>Lists the test components of this assembly by name.</summary>
		public static void WriteComponents(params object[] nameTypeCategory)
		{
			DataTable components = new DataTable("Components");
			components.Columns.Add("ComponentId", typeof(Guid));
			components.Columns.Add("Name", typeof(string));
			components.Columns.Add("Category", typeof(string));
			components.Columns.Add("AssemblyName", typeof(string));
			components.Columns.Add("TypeName", typeof(string));
			components.Columns.Add("Codebase", typeof(string));
			for (int i = 0; i < nameTypeCategory.Length; i += 3)
			{
				Type type = (Type)nameTypeCategory[i + 1];
				components.Rows.Add(Guid.NewGuid(), nameTypeCategory[i], nameTypeCategory[i + 2], type.Assembly.GetName().Name, type.FullName,
					Path.GetDirectoryName(type.Assembly.Location));
			}
			Write(components);
		}
	}
}
