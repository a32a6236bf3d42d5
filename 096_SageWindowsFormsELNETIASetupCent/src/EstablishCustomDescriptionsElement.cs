using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Welcome wizard step that gives the company the custom descriptions of its industry: each
	/// &lt;Description FieldCode="n" Text="..." /&gt; of the industry in Industries.xml becomes the
	/// field's description (section 0 of CTL_TS_SECTIONS).
	/// </summary>
	public class EstablishCustomDescriptionsElement : NonUIElementsBase
	{
		public EstablishCustomDescriptionsElement(object oWorkingSet) : base(oWorkingSet)
		{
		}

		public override bool OnElementActivate()
		{
			new ConfigurationService().Industry.ApplyCustomDescriptions(SharedStaticHelpers.GetAccountingConnection(WorkingSetReference()));
			return base.OnElementActivate();
		}
	}
}
