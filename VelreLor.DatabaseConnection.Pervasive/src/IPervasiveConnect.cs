using System;

namespace VelreLor.DatabaseConnection.Pervasive
{
	/// <summary>A connection to a company data folder, with the numbers of its open data files by name ("MASTER.JCM").</summary>
	public interface IPervasiveConnect : IDisposable
	{
		string dataFolder { get; set; }

		void SetFileNum(string fileName, int fileNumber, int openMode = 0);

		/// <summary>The number of the data file, which is opened when it isn't yet.</summary>
		short GetFileNum(string fileName);
	}
}
