namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts
{
	/// <summary>What an address book entry stands for.</summary>
	public enum ContactType
	{
		Job,
		Vendor,
		Company,
		Person
	}
}
