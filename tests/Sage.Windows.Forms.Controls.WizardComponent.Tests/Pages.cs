using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Windows.Forms;

namespace Sage.Windows.Forms.Controls.WizardComponent.Tests
{
	/// <summary>A wizard page that records how it was left and can refuse to leave.</summary>
	public class CompanyPage : UIElementsBase
	{
		public readonly List<ElementDeactivationDirection> Departures = new List<ElementDeactivationDirection>();
		public bool RefuseToLeave;

		public CompanyPage(object workingSet)
			: base(workingSet)
		{
			Controls.Add(new Label { Text = "Company name:", Left = 10, Top = 12, AutoSize = true });
			Controls.Add(new TextBox { Text = "Sample Builders Ltd", Left = 110, Top = 10, Width = 200 });
		}

		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			Departures.Add(eDirection);
			return !RefuseToLeave;
		}
	}

	public class ReviewPage : CompanyPage
	{
		public ReviewPage(object workingSet)
			: base(workingSet)
		{
		}
	}

	/// <summary>A page that does not apply, so the wizard must leave it out.</summary>
	public class NotApplicablePage : UIElementsBase
	{
		public NotApplicablePage(object workingSet)
			: base(workingSet)
		{
		}

		public override bool IsElementAllowedToExist()
		{
			return false;
		}
	}
}
