namespace Sage.Messaging
{
	/// <summary>
	/// The running targets of a message board: targets of one message id, and universal targets,
	/// which receive every message. A target is an <see cref="IMessageTarget"/> or an
	/// <see cref="IMessageTargetWithReturn"/>.
	/// </summary>
	public interface ITargetCache
	{
		void AddRunningTarget(string msgId, object target);

		void RemoveRunningTarget(string msgId, object target);

		void RemoveRunningTargets(string msgId);

		void AddUniversalTarget(object target);

		void RemoveUniversalTarget(object target);

		void RemoveUniversalTargets();
	}
}
