namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System.Collections;

	/// <summary>
	/// The navigation bar's links, in wizard order.
	/// </summary>
	public class NavigationLinkCollection : CollectionBase
	{
		public NavigationLink this[int index]
		{
			get { return (NavigationLink)List[index]; }
		}

		public int Add(NavigationLink link)
		{
			return List.Add(link);
		}

		public int IndexOf(NavigationLink link)
		{
			return List.IndexOf(link);
		}
	}
}
