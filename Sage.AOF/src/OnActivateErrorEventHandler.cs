/*
 * Handler signature for Agent.ActivationError; a handler sets ErrorHandled to keep the exception
 * from the caller.
 */
namespace Sage.AOF
{
	public delegate void OnActivateErrorEventHandler(object sender, OnAgentErrorEventArgs e);
}
