/*
 * Registers methods of the fixture itself as message targets on a board through
 * MessageTargetDispatcher, and checks that each one answers until it is unregistered. Answer
 * returns a success carrying the argument; Notify only counts calls.
 */
using System;
using NUnit.Framework;

namespace Sage.Messaging.Tests
{
	[TestFixture]
	public class MessageTargetDispatcherTests
	{
		private int _notified;

		private string Answer(string xmlTypeDescriptor, object argument)
		{
			SuccessResponse response = new SuccessResponse("Answer");
			response.ReturnParams.Add(new ReturnParam("Argument", (string)argument, "xsd:string"));
			return response.Xml;
		}

		private void Notify(string xmlTypeDescriptor, object argument)
		{
			_notified++;
		}

		[Test]
		public void RegisteredMethodsAnswerUntilUnregistered()
		{
			IMessageBoard board = MessageBoardFactory.Make();
			MessageTargetDispatcher dispatcher = new MessageTargetDispatcher(board);
			dispatcher.RegisterMessageTargetWithReturnDelegate("Ask", this, "Answer");
			dispatcher.RegisterMessageTargetDelegate("Ask", this, "Notify");

			MessageResponseCollection responses = new MessageResponseCollection(board.SendMessage(new MessageTypeDescriptor("Ask").Xml, "arg"));
			// Both methods answer Ask, and the one without a return value still counts as a
			// success.
			Assert.AreEqual(2, responses.SuccessCount);
			Assert.AreEqual("arg", responses.Successes[0].ReturnParams.Find("Argument").Value);
			Assert.AreEqual(1, _notified);

			dispatcher.UnRegisterMessageTargetWithReturnDelegate("Ask", this, "Answer");
			// Once Answer is removed, only Notify's success remains.
			Assert.AreEqual(1, new MessageResponseCollection(board.SendMessage(new MessageTypeDescriptor("Ask").Xml, "arg")).SuccessCount);

			dispatcher.UnRegisterAll();
			// UnRegisterAll leaves no target, so the collection is empty.
			Assert.AreEqual(0, new MessageResponseCollection(board.SendMessage(new MessageTypeDescriptor("Ask").Xml, "arg")).Count);
		}

		[Test]
		public void MethodThatDoesNotExistIsRefused()
		{
			MessageTargetDispatcher dispatcher = new MessageTargetDispatcher(MessageBoardFactory.Make());
			// The method name is resolved at registration, so a missing method fails at once.
			Assert.Throws<ArgumentException>(() => dispatcher.RegisterMessageTargetWithReturnDelegate("Ask", this, "NoSuchMethod"));
		}
	}
}
