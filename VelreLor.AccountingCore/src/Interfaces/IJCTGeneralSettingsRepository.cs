namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The general settings of a Job Cost transaction file: who holds it for writing.</summary>
	public interface IJCTGeneralSettingsRepository
	{
		/// <summary>Holds the file for the holder; false when another holds it.</summary>
		bool Reserve(string holder);

		void Release(string holder);
	}
}
