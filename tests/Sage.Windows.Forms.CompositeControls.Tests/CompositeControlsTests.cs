/*
 * Tests two controls on real forms. A PersistWindowStateComponent saves a form's bounds into a
 * per-run settings folder and restores them on a second form. An OnScreenTextControl loads an HTML
 * file and shows only the page's text in its RichTextBox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace Sage.Windows.Forms.CompositeControls.Tests
{
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class CompositeControlsTests
	{
		[Test]
		public void WindowReopensWhereTheUserLeftIt()
		{
			// A unique folder name keeps runs apart; the saved settings land under ApplicationData
			// in a Sage folder of that name, which the finally block removes.
			string folder = "Tests-" + Guid.NewGuid().ToString("N");
			try
			{
				using (Form form = NewForm(folder))
				{
					form.Show();
					// The bounds change after Show, and closing the form is what saves them. The
					// second form starts at 0, 0, 300 by 200, so it can reach 40, 30, 500 by 350
					// only from the saved settings.
					form.Bounds = new Rectangle(40, 30, 500, 350);
					form.Close();
				}
				using (Form again = NewForm(folder))
				{
					again.Show();
					Assert.That(again.Bounds, Is.EqualTo(new Rectangle(40, 30, 500, 350)));
					again.Close();
				}
			}
			finally
			{
				string saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage", folder);
				if (Directory.Exists(saved))
					Directory.Delete(saved, true);
			}
		}

		private static Form NewForm(string folder)
		{
			// A manual start position keeps Windows from placing the form, so its Bounds stay as
			// set.
			Form form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 300, 200) };
			PersistWindowStateComponent persist = new PersistWindowStateComponent(new Container());
			persist.Form = form;
			persist.PersistenceEnabled = true;
			persist.SettingsFileName = "WindowState-Test";
			persist.SettingsFolderName = folder;
			return form;
		}

		[Test]
		public void HtmlPageShowsAsItsText()
		{
			string page = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".htm");
			// The page holds a style block, two paragraphs and an &amp; entity. The box must show
			// the decoded "&" and neither the tags nor the CSS rule.
			File.WriteAllText(page, "<html><head><style>p{}</style></head><body><p>Back up your data</p><p>before &amp; after</p></body></html>");
			try
			{
				using (OnScreenTextControl text = new OnScreenTextControl())
				{
					text.SetHtmlFileSource(page);
					RichTextBox box = (RichTextBox)text.Controls[0];
					Assert.That(box.Text, Does.Contain("Back up your data").And.Contain("before & after").And.Not.Contain("<p>").And.Not.Contain("p{}"));
				}
			}
			finally
			{
				File.Delete(page);
			}
		}
	}
}
