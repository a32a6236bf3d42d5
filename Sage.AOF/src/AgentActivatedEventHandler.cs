/*
 * Handler signature for Agent.Activated, raised once OnActivate has returned without error.
 */
namespace Sage.AOF
{
	public delegate void AgentActivatedEventHandler(object sender, AgentActivatedEventArgs e);
}
