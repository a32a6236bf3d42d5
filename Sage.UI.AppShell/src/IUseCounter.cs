namespace Sage.UI.AppShell
{
	/// <summary>
	/// Counts concurrent uses of a licensed application.
	/// </summary>
	public interface IUseCounter
	{
		bool IsApplicable();
		int MaxCount { get; }
		int CurrentCount { get; }
		bool Increment();
		void Decrement();
	}
}
