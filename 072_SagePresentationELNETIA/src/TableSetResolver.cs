using System;
using System.ComponentModel;
using System.IO;

namespace Sage.Presentation.ELNETIA
{
	/// <summary>
	/// Resolves the data file (table set) of one dictionary, the file extension, in the folder
	/// where the company keeps it. One file is taken as it is; of several, the user picks one.
	/// </summary>
	public class TableSetResolver : Component
	{
		private int code;
		private string dictionary;
		private bool creatable;
		private bool noHelp;
		private bool optional;
		private FileInfo resolvedName;
		private Exception resolvedException;

		public TableSetResolver()
		{
		}

		/// <summary>The file code of the table set.</summary>
		public int Code
		{
			get { return code; }
			set { code = value; }
		}

		/// <summary>The file extension of the table set, e.g. QXT.</summary>
		public string Dictionary
		{
			get { return dictionary; }
			set { dictionary = value; }
		}

		/// <summary>Whether the user may create a new file; the picker offers only existing ones.</summary>
		public bool Creatable
		{
			get { return creatable; }
			set { creatable = value; }
		}

		public bool NoHelp
		{
			get { return noHelp; }
			set { noHelp = value; }
		}

		/// <summary>Whether the user may skip the choice, leaving the resolver unresolved.</summary>
		public bool Optional
		{
			get { return optional; }
			set { optional = value; }
		}

		public bool IsResolved
		{
			get { return resolvedName != null; }
		}

		public FileInfo ResolvedName
		{
			get { return resolvedName; }
		}

		/// <summary>The exception that made the last resolve fail.</summary>
		public Exception ResolvedException
		{
			get { return resolvedException; }
		}

		/// <summary>
		/// Looks for the dictionary's files in the folder. None throws TableSetNotAvailableException;
		/// a folder that can't be read throws ResolveErrorException; a cancelled choice throws
		/// ResolveCancelException.
		/// </summary>
		public void Resolve(string location)
		{
			resolvedName = null;
			resolvedException = null;
			string[] files;
			try
			{
				files = Directory.GetFiles(location, "*." + dictionary);
			}
			catch (Exception e)
			{
				resolvedException = e;
				throw new ResolveErrorException(this);
			}
			if (files.Length == 0)
				throw new TableSetNotAvailableException(this);
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			string file = files.Length == 1 ? files[0] : TableSetPickerForm.Pick(this, files);
			if (file != null)
				resolvedName = new FileInfo(file);
		}
	}
}
