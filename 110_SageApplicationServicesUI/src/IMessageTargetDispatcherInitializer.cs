using Sage.Messaging;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// Summary description for IMessageTargetDispatcherInitializer.
	/// </summary>
	public interface IMessageTargetDispatcherInitializer
	{
		/// <summary>
		/// Implementers register their handler methods on the dispatcher. EnterpriseMessageBoard
		/// calls this once for each target.
		/// </summary>
		void Initialize(IMessageTargetDispatcher dispatcher);
	}
}
