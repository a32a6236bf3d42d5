namespace Sage.Business.ELNETIA
{
	using System.Xml;
	using System.Data;
	using Sage.Data.AOF;

	public interface IMoveData
	{
		IConnectionInfo Source
		{
			get;
		}
		IConnectionInfo Destination
		{
			get;
		}
		string SourceCommandType
		{
			get;
		}
		string DestinationCommandType
		{
			get;
		}
		string Command
		{
			get;
		}
		/// <summary>
		/// May be null, in which case the table is read using Command.
		/// </summary>
		DataTable PrimaryTable
		{
			get;
		}
		string TableID
		{
			get;
		}
		XmlDocument DatabaseInformation
		{
			get;
		}
		/// <summary>
		/// Should a record/row be rejected for duplicate key, and continue with the move.
		/// </summary>
		bool RejectDuplicateAndContinue
		{
			get;
		}
	}
}
