namespace VelreLor.AccountingCore.Interfaces.ServiceInterfaces
{
	/// <summary>The company's own terms in a text: its field-code tokens replaced by the company's descriptions.</summary>
	public interface ICustomDescriptionService
	{
		string ReplaceCustomDescriptions(string text);
	}
}
