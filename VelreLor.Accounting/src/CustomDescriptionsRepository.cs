namespace VelreLor.Accounting
{
	/// <summary>The current company's descriptions of its field codes, and the widths of those fields.</summary>
	public class CustomDescriptionsRepository : ICustomDescriptionsRepository
	{
		public string ReplaceCustomDescriptions(string text)
		{
			return RepTermCodeWrapper.ReplaceCustomDescriptions(text);
		}

		public int GetFieldWidth(int fieldCode, int section = 0)
		{
			return RepTermCodeWrapper.GetFieldWidth(fieldCode, section);
		}
	}
}
