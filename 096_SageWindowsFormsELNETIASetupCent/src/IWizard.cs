using System.Windows.Forms;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// A setup wizard that Setup Central opens for a task (any task type but PROCESS): the frame
	/// embeds its host control, in preview mode while the task's dependencies are incomplete, and
	/// records the task completed on Finish.
	/// </summary>
	public interface IWizard
	{
		event WizardEvent Close;

		event WizardEvent Finish;

		Control HostControl { get; }

		string WizardID { get; set; }

		bool HasPreviewMode { get; }

		bool PreviewMode { get; set; }

		bool CheckPreconditions();

		bool CanClose();

		void OnContentWindowClose();
	}
}
