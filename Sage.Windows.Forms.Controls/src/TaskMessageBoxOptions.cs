using System.Collections.Generic;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// Options of a TaskMessageBox: whether it shows the message's id, the id, and the text of
	/// buttons that replace the standard labels.
	/// </summary>
	public class TaskMessageBoxOptions
	{
		public TaskMessageBoxOptions()
			: this(false, null, null)
		{
		}

		public TaskMessageBoxOptions(bool showMessageId, string messageId, Dictionary<DialogResult, string> buttonLabels)
		{
			ShowMessageId = showMessageId;
			MessageId = messageId;
			ButtonLabels = buttonLabels ?? new Dictionary<DialogResult, string>();
		}

		public bool ShowMessageId { get; private set; }
		public string MessageId { get; private set; }
		public Dictionary<DialogResult, string> ButtonLabels { get; private set; }
	}
}
