/*
 * Exercises message boards built from routing catalog folders and from the running target cache.
 * EchoTarget and FailingTarget are the targets. Each test gets a new catalog folder, writes
 * catalog XML through Catalog (as plain .xml or as an encrypted .dat), and sends descriptors built
 * by Message that carry a Text parameter. The board gathers one response per target into a
 * collection: a success for an answer, an error for an exception or a target that cannot be
 * created, and nothing when no target exists. A posted message hands its responses later to a
 * sink.
 */
using System;
using System.IO;
using System.Threading;
using NUnit.Framework;

namespace Sage.Messaging.Tests
{
	/// <summary>A catalog target: answers with the parameter "Text" and the number of instances made.</summary>
	public class EchoTarget : IMessageTargetWithReturn
	{
		/// <summary>
		/// Shared by all tests, so a test compares against the count it read before acting rather
		/// than against zero. Interlocked keeps concurrent creations from losing increments.
		/// </summary>
		public static int Created;

		public EchoTarget()
		{
			Interlocked.Increment(ref Created);
		}

		public string ReceiveMessage(string xmlTypeDescriptor, object argument)
		{
			SuccessResponse response = new SuccessResponse("Echo");
			response.ReturnParams.Add(new ReturnParam("Text", new MessageTypeDescriptorReader(xmlTypeDescriptor)["Text"], "xsd:string"));
			return response.Xml;
		}
	}

	public class FailingTarget : IMessageTarget
	{
		public void ReceiveMessage(string xmlTypeDescriptor, object argument)
		{
			// Every call throws, so the board has an error response to report.
			throw new InvalidOperationException("broken");
		}
	}

	[TestFixture]
	public class MessageBoardTests
	{
		private string _folder;

		[SetUp]
		public void SetUp()
		{
			// A new folder for each test keeps one test's catalog files out of the next.
			_folder = Path.Combine(Path.GetTempPath(), "catalog-" + Guid.NewGuid());
			Directory.CreateDirectory(_folder);
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// Builds a catalog with one message and one managed local target in this test assembly.
		/// The cache argument sets whether the board keeps the created target instance.
		/// </summary>
		private static string Catalog(string messageId, string targetId, string type, string cache = "false")
		{
			return "<RoutingCatalog><RoutingCatalogMessage MessageId='" + messageId + "'>" +
				"<RoutingCatalogTarget TargetId='" + targetId + "' Assembly='Sage.Messaging.Tests' QualifiedTypeName='" + type +
				"' ExecutionEnvironment='managed' Location='local' HasReturnParams='true' CacheTarget='" + cache + "'/>" +
				"</RoutingCatalogMessage></RoutingCatalog>";
		}

		private static string Message(string id, string text)
		{
			MessageTypeDescriptor descriptor = new MessageTypeDescriptor(id);
			descriptor["Text"] = text;
			return descriptor.Xml;
		}

		[Test]
		public void MessageReachesTheTargetOfAnEncryptedCatalogAndTheResponseComesBack()
		{
			// The same key both writes and reads the catalog.
			byte[] key = new byte[8];
			RoutingCatalogFile.Write(Path.Combine(_folder, "echo.dat"), key, Catalog("Echo", "Echo", typeof(EchoTarget).FullName));

			IMessageBoard board = MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_folder, "*.dat", key);
			MessageResponseCollection responses = new MessageResponseCollection(board.SendMessage(Message("Echo", "hello"), null));

			Assert.AreEqual(1, responses.SuccessCount);
			Assert.AreEqual("hello", responses.Successes.Item(0).ReturnParams.Find("Text").Value);
		}

		[Test]
		public void EncryptedCatalogIsNotReadWithAnotherKey()
		{
			RoutingCatalogFile.Write(Path.Combine(_folder, "echo.dat"), new byte[8], Catalog("Echo", "Echo", typeof(EchoTarget).FullName));
			// With a different key, building the board fails outright rather than giving an empty
			// catalog.
			Assert.That(() => MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_folder, "*.dat", new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }), Throws.Exception);
		}

		[Test]
		public void MessageWithoutTargetGetsNoResponse()
		{
			IMessageBoard board = MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_folder);
			string xml = board.SendMessage(Message("Nobody", "x"), null);

			Assert.IsTrue(MessageResponse.IsMessageResponseCollection(xml));
			// A message that no target handles still returns a response collection, with no
			// entries.
			Assert.AreEqual(0, new MessageResponseCollection(xml).Count);
		}

		[Test]
		public void ResponsesOfCatalogAndRunningTargetsAreMerged()
		{
			File.WriteAllText(Path.Combine(_folder, "a.xml"), Catalog("Echo", "Echo", typeof(EchoTarget).FullName));
			IMessageBoard board = MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_folder);
			// Three successes come from the catalog EchoTarget, the running Echo target and the
			// universal target. The FailingTarget is registered for Other, so it never sees Echo
			// and adds no error.
			board.TargetCache.AddRunningTarget("Echo", new EchoTarget());
			board.TargetCache.AddUniversalTarget(new EchoTarget());
			board.TargetCache.AddRunningTarget("Other", new FailingTarget());

			MessageResponseCollection responses = new MessageResponseCollection(board.SendMessage(Message("Echo", "x"), null));

			Assert.AreEqual(3, responses.SuccessCount);
			Assert.AreEqual(0, responses.ErrorCount);
		}

		[Test]
		public void FailingTargetAnswersWithAnErrorResponseBesideTheOthers()
		{
			IMessageBoard board = MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_folder);
			// Two running targets on one id both get the message. That gives one success and one
			// error whose message holds the thrown 'broken'.
			board.TargetCache.AddRunningTarget("Echo", new FailingTarget());
			board.TargetCache.AddRunningTarget("Echo", new EchoTarget());

			MessageResponseCollection responses = new MessageResponseCollection(board.SendMessage(Message("Echo", "x"), null));

			Assert.AreEqual(1, responses.SuccessCount);
			Assert.AreEqual(1, responses.ErrorCount);
			Assert.That(() => responses.ThrowExceptionIfErrorExists(), Throws.Exception.With.Message.Contains("broken"));
		}

		[Test]
		public void CatalogTargetThatCannotBeCreatedAnswersWithAnErrorResponse()
		{
			File.WriteAllText(Path.Combine(_folder, "a.xml"), Catalog("Echo", "Missing", "No.Such.Type"));
			IMessageBoard board = MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_folder);

			MessageResponseCollection responses = new MessageResponseCollection(board.SendMessage(Message("Echo", "x"), null));

			Assert.AreEqual(1, responses.ErrorCount);
			// The error response names the failed catalog target by its TargetId.
			StringAssert.Contains("TargetId=\"Missing\"", responses.Xml);
		}

		[Test]
		public void CachedCatalogTargetIsCreatedOnce()
		{
			File.WriteAllText(Path.Combine(_folder, "a.xml"), Catalog("Echo", "Echo", typeof(EchoTarget).FullName, "true"));
			IMessageBoard board = MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_folder);
			// Created is read after the board is built, so only instances made while sending
			// count. With CacheTarget true, two sends make one instance.
			int before = EchoTarget.Created;

			board.SendMessage(Message("Echo", "1"), null);
			board.SendMessage(Message("Echo", "2"), null);

			Assert.AreEqual(before + 1, EchoTarget.Created);
		}

		[Test]
		public void CatalogFilesOfAFolderJoin()
		{
			File.WriteAllText(Path.Combine(_folder, "a.xml"), Catalog("Echo", "One", typeof(EchoTarget).FullName));
			File.WriteAllText(Path.Combine(_folder, "b.xml"), Catalog("Echo", "Two", typeof(EchoTarget).FullName));
			IMessageBoard board = MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_folder);

			// Targets for the same message id in separate files are joined under one catalog
			// message.
			Assert.AreEqual(2, board.RoutingCatalog.RoutingCatalogMessages.Find("Echo").RoutingCatalogTargets.Count);
		}

		/// <summary>
		/// Receives a posted message's responses. Setting MessageResponse stores them and signals
		/// Done.
		/// </summary>
		private class Sink : IPostMessageReturn
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public string Response;

			public string MessageResponse
			{
				set { Response = value; Done.Set(); }
			}
		}

		[Test]
		public void PostedMessageHandsTheResponsesToTheSink()
		{
			IMessageBoard board = MessageBoardFactory.Make();
			board.TargetCache.AddRunningTarget("Echo", new EchoTarget());
			Sink sink = new Sink();

			board.PostMessage(Message("Echo", "posted"), null, sink);

			// Waits up to five seconds for the later delivery, so a post that never answers fails
			// instead of blocking.
			Assert.IsTrue(sink.Done.WaitOne(5000));
			Assert.AreEqual("posted", new MessageResponseCollection(sink.Response).Successes[0].ReturnParams.Find("Text").Text);
		}
	}
}
