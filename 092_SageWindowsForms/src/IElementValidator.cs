namespace Sage.Windows.Forms
{
	/// <summary>
	/// defines the element validation contract
	/// </summary>
	public interface IElementValidator
	{
		/// <summary>
		/// False removes the element; accessibility is asked separately.
		/// </summary>
		bool ElementAllowedToExist();
		bool ElementCanBeAccessed();
	}
}
