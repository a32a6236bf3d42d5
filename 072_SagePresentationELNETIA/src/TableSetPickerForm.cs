/*
 * Builds a modal file chooser in code and turns its result into a path. The list shows bare file
 * names in the order given. Pick turns OK into the full path at the same index, None (Ignore) into
 * null, and any other close into ResolveCancelException.
 */
using System.IO;
using System.Windows.Forms;

namespace Sage.Presentation.ELNETIA
{
	/// <summary>
	/// Lets the user pick one of a dictionary's data files. OK takes the selected file; None, shown
	/// only for an optional resolver, takes no file; Cancel throws ResolveCancelException.
	/// </summary>
	internal class TableSetPickerForm : Form
	{
		private ListBox files = new ListBox();

		private TableSetPickerForm(TableSetResolver resolver, string[] fileNames)
		{
			Text = string.Format("Select {0} file", resolver.Dictionary);
			StartPosition = FormStartPosition.CenterParent;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(320, 240);
			files.SetBounds(8, 8, 304, 190);
			foreach (string fileName in fileNames)
				files.Items.Add(Path.GetFileName(fileName));
			// Preselects the first file, so OK always has a row to return. An empty fileNames
			// array would make this assignment throw.
			files.SelectedIndex = 0;
			files.DoubleClick += delegate { DialogResult = DialogResult.OK; };
			Controls.Add(files);
			AcceptButton = AddButton("OK", DialogResult.OK, 232);
			CancelButton = AddButton("Cancel", DialogResult.Cancel, 152);
			// The None button is added only for optional resolvers. Its Ignore result is the only
			// way Pick returns null.
			if (resolver.Optional)
				AddButton("None", DialogResult.Ignore, 72);
		}

		private Button AddButton(string text, DialogResult result, int left)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			button.SetBounds(left, 206, 75, 25);
			Controls.Add(button);
			return button;
		}

		public static string Pick(TableSetResolver resolver, string[] fileNames)
		{
			using (TableSetPickerForm form = new TableSetPickerForm(resolver, fileNames))
			{
				DialogResult result = form.ShowDialog();
				if (result == DialogResult.OK)
					return fileNames[form.files.SelectedIndex];
				if (result == DialogResult.Ignore)
					return null;
				throw new ResolveCancelException();
			}
		}
	}
}
