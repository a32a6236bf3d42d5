namespace VelreLor.AccountingCore.Entities
{
	/// <summary>Where the company keeps the data files of one kind (a row of the control file's file locations).</summary>
	public class ControlFileLocations : IControlFileLocations
	{
		public string FileAbbreviation { get; set; }

		public string DataPath { get; set; }
	}
}
