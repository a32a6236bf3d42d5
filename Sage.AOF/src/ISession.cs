namespace Sage.AOF
{
	/// <summary>
	/// A user's session with a company; the working set holds it under Constants.Session.
	/// </summary>
	public interface ISession
	{
	}
}
