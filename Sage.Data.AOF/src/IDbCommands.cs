namespace Sage.Data.AOF
{
	/// <summary>
	/// Gives the text of a group's commands by name; an unknown name gives "".
	/// </summary>
	public interface IDbCommands
	{
		string Command(string commandName);
	}
}
