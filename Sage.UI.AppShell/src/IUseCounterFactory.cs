namespace Sage.UI.AppShell
{
	/// <summary>
	/// Creates the use counter for a key.
	/// </summary>
	public interface IUseCounterFactory
	{
		IUseCounter Create(object key);
		bool IsApplicable(object key);
	}
}
