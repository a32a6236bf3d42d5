/*
 * Checks that message type descriptors carry named parameters and an extended XML payload,
 * including a whole descriptor nested as the payload of a terminal services session envelope. It
 * also checks how MessageResponse.Create treats the text a target answers with.
 */
using NUnit.Framework;

namespace Sage.Messaging.Tests
{
	[TestFixture]
	public class MessageTypeDescriptorTests
	{
		[Test]
		public void EnvelopeCarriesItsParametersAndTheInnerMessage()
		{
			MessageTypeDescriptor inner = new MessageTypeDescriptor("Inner");
			inner["ProcessId"] = "42";
			MessageTypeDescriptor envelope = new MessageTypeDescriptor(Const.MessageId.TERMINAL_SERVICES_SESSION);
			envelope[Const.ParamName.OriginatorTerminalServicesSessionId] = "3";
			envelope.ExtendedXml = inner.Xml;

			MessageTypeDescriptorReader outer = new MessageTypeDescriptorReader(envelope.Xml);
			Assert.AreEqual(Const.MessageId.TERMINAL_SERVICES_SESSION, outer.MessageId);
			Assert.AreEqual("3", outer[Const.ParamName.OriginatorTerminalServicesSessionId]);
			// Reading an absent parameter gives null rather than throwing.
			Assert.IsNull(outer["Missing"]);

			MessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(outer.ExtendedXml);
			Assert.AreEqual("Inner", reader.MessageId);
			Assert.AreEqual("42", reader["ProcessId"]);
		}

		[Test]
		public void PayloadCanBeSelected()
		{
			MessageTypeDescriptor descriptor = new MessageTypeDescriptor("Task");
			descriptor.ExtendedXml = "<Task><ProcessId>7</ProcessId></Task>";

			// The XPath runs over the whole descriptor, so elements inside the payload can be
			// reached.
			IMessageTypeDescriptorIterator iterator = new MessageTypeDescriptorReader(descriptor.Xml).Select("//ProcessId");
			Assert.IsTrue(iterator.MoveNext());
			Assert.AreEqual("7", iterator.Value);
		}

		[Test]
		public void AnswerThatIsNoResponseBecomesAnErrorOfItsTarget()
		{
			// An empty answer counts as a success, while text that is no response becomes an error
			// tagged with the target id.
			Assert.IsInstanceOf<SuccessResponse>(MessageResponse.Create("T", ""));
			IMessageResponse response = MessageResponse.Create("T", "garbage");
			Assert.IsInstanceOf<ErrorResponse>(response);
			Assert.AreEqual("T", response.TargetId);
		}
	}
}
