namespace VelreLor.Accounting
{
	/// <summary>The company's own descriptions of its field codes.</summary>
	public interface ICustomDescriptionsRepository
	{
		/// <summary>The text with its field-code tokens ("[18F]", "&lt;303I&gt;") replaced by the company's descriptions.</summary>
		string ReplaceCustomDescriptions(string text);

		int GetFieldWidth(int fieldCode, int section = 0);
	}
}
