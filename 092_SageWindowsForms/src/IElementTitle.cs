/*
 * Defines a contract for an element that has a readable and settable string title.
 */
namespace Sage.Windows.Forms
{
	public interface IElementTitle
	{
		string Title { get; set;}
	}
}
