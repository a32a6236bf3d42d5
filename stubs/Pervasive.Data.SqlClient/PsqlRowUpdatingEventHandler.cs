// Stand-in for Pervasive.Data.SqlClient.PsqlRowUpdatingEventHandler.
namespace Pervasive.Data.SqlClient
{
	public delegate void PsqlRowUpdatingEventHandler(object sender, PsqlRowUpdatingEventArgs e);
}
