using System.Reflection;
using System.Resources;
using Sage.Diagnostics;
using Sage.Formatting;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// This class wrote to handle adition of validation failures to the overall section we're passing in.
	/// </summary>
	internal class ValidationFailureHelper
	{
		private ISectionWithLines _validationFailures;
		/// <summary>
		/// The description of the last failure or context line; it is used as the inner item in the
		/// next context line.
		/// </summary>
		private string _previousDescription = string.Empty;
		/// <summary>
		/// Position of the last failure line, where each context line is inserted, so later context
		/// appears above earlier context, outermost first.
		/// </summary>
		private int _index;
		private ResourceManager _resourceManager;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="validationFailures">Any validation failures will be reported here.</param>
		public ValidationFailureHelper(ISectionWithLines validationFailures)
		{
			this._validationFailures = validationFailures;
			_resourceManager = new ResourceManager("Sage.Business.ELNETIA.StringTable", Assembly.GetExecutingAssembly());
		}
		
		/// <summary>
		/// Adding a failure is an intentional one-time method, useful for generating a validation failure.
		/// </summary>
		public void AddFailure(string failureMessage, string description)
		{
			ArgumentValidator.ValidateNonEmptyString(failureMessage, "failureMessage", GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(description, "description", GetType().Name);

			ISection section = this._validationFailures as ISection;
			// Separates consecutive failures with a blank line, but not before the first one.
			if (section.GetRowCount() > 0)
			{
				this._validationFailures.AddBlankLine();
			}

			// Format the string in <description> FAILED\r\n<failure message>.
			string failure = string.Format(_resourceManager.GetString("FAILURE"),
				FormattingService.ModifyString(description, FormattingService.Modifier.BoldUnderline), failureMessage);
			this._validationFailures.AddLine(failure);

			this._previousDescription = description;
			// Must be recorded after AddLine so that the index points at the line just added.
			this._index = section.GetRowCount() - 1;
		}

		/// <summary>
		/// After a failure has already been added, additional context is allowed to be supplied.
		/// </summary>
		public void AddContext(string description)
		{
			ArgumentValidator.ValidateNonEmptyString(description, "description", GetType().Name);
			string context = string.Format(_resourceManager.GetString("CONTEXT"), 
				FormattingService.ModifyString(description, FormattingService.Modifier.BoldUnderline), this._previousDescription);
			// Inserting at the same index pushes the failure line down, so a chain reads from the
			// outermost parent down to the failing row.
			this._validationFailures.InsertLine(this._index, context);

			this._previousDescription = description;
		}
	}
}
