namespace Sage.Messaging
{
	/// <summary>
	/// Registers methods of objects as running targets of a message board. A method is found by
	/// name; it takes (string xmlTypeDescriptor, object argument) and returns the response (XML)
	/// for a target with return, or nothing.
	/// </summary>
	public interface IMessageTargetDispatcher
	{
		void RegisterMessageTargetDelegate(string msgId, object target, string methodName);

		void RegisterMessageTargetWithReturnDelegate(string msgId, object target, string methodName);

		void UnRegisterMessageTargetWithReturnDelegate(string msgId, object target, string methodName);

		/// <summary>Removes every target that this dispatcher registered.</summary>
		void UnRegisterAll();
	}
}
