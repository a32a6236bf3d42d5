/*
 * Checks message routing across working sets. A target registered in the running-target cache of
 * one working set's default board receives a message sent through another working set's SameHost
 * board, but not one sent through that set's Self board.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Sage.AOF;
using Sage.Messaging;

namespace Sage.AOF.Tests
{
	[TestFixture]
	public class MessageBoardTests
	{
		private class Target : IMessageTarget
		{
			/// <summary>
			/// Arguments are kept in arrival order, so the final assertion also proves the second
			/// send never arrived.
			/// </summary>
			public readonly List<object> Received = new List<object>();

			public void ReceiveMessage(string xmlTypeDescriptor, object argument)
			{
				Received.Add(argument);
			}
		}

		[Test]
		public void TargetRegisteredOnAWorkingSetsBoardIsReachedFromAnotherWorkingSet_NotThroughASelfBoard()
		{
			// As setup central registers its close target and a wizard page later sends the message.
			string id = System.Guid.NewGuid().ToString();
			Target target = new Target();
			// A fresh GUID id keeps this registration apart from other targets in the cache.
			new WorkingSet().MessageBoard().TargetCache.AddRunningTarget(id, target);

			WorkingSetV1 other = new WorkingSet();
			other.MessageBoard(WorkingSetScope.SameHost).SendMessage(new MessageTypeDescriptor(id).Xml, "close");
			other.MessageBoard(WorkingSetScope.Self).SendMessage(new MessageTypeDescriptor(id).Xml, "not for it");

			CollectionAssert.AreEqual(new object[] { "close" }, target.Received);
		}
	}
}
