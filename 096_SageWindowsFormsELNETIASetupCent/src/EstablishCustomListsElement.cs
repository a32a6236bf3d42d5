namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Welcome wizard step for the company's custom lists. The configuration here ships no custom
	/// lists, so the step only passes on to the next one.
	/// </summary>
	public class EstablishCustomListsElement : NonUIElementsBase
	{
		public EstablishCustomListsElement(object oWorkingSet) : base(oWorkingSet)
		{
		}
	}
}
