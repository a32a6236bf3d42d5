using System;

namespace Sage.Messaging
{
	/// <summary>
	/// A sink for a posted message whose sender doesn't wait for the answer: it keeps the
	/// responses the board hands back, for whoever looks later.
	/// </summary>
	public class PostMessageReturnImpl : MarshalByRefObject, IPostMessageReturn
	{
		private string _messageResponse;

		public string MessageResponse
		{
			get { return _messageResponse; }
			set { _messageResponse = value; }
		}
	}
}
