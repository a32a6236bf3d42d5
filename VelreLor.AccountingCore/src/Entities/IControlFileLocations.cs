namespace VelreLor.AccountingCore.Entities
{
	/// <summary>Where the company keeps the data files of one kind (a row of the control file's file locations).</summary>
	public interface IControlFileLocations
	{
		string FileAbbreviation { get; }

		string DataPath { get; }
	}
}
