/*
 * Replaces the field-code tokens in a text with the company's own descriptions by handing the text
 * to the custom-descriptions repository.
 */
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces.ServiceInterfaces;

namespace VelreLor.AccountingServices.Services.Common
{
	/// <summary>The company's own terms, from its custom descriptions.</summary>
	public class CustomDescriptionService : ICustomDescriptionService
	{
		private readonly ICustomDescriptionsRepository _descriptions;

		public CustomDescriptionService(ICustomDescriptionsRepository descriptions)
		{
			_descriptions = descriptions;
		}

		public string ReplaceCustomDescriptions(string text)
		{
			return _descriptions.ReplaceCustomDescriptions(text);
		}
	}
}
