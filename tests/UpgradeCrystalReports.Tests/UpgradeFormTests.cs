using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace UpgradeCrystalReports.Tests
{
	[TestFixture]
	public class UpgradeFormTests
	{
		private static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		[Test]
		public void SearchListsTheOneReportHoldingTheText()
		{
			string folder = Path.Combine(Path.GetTempPath(), "upgradecr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Path.Combine(folder, "data"));
			File.WriteAllLines(Path.Combine(folder, "Aging.rpt"), new[] { "Crystal Reports 11.5", "ReportTitle=AP Aging", "FormulaField=Held={APTRANS.RETAINAGE} * 2" });
			File.WriteAllLines(Path.Combine(folder, "Checks.rpt"), new[] { "Crystal Reports 11.5", "ReportTitle=Check Register" });

			using (Form form = new UpgradeForm(new[] { "/s" }))
			{
				Field<TextBox>(form, "textboxReportDirectory").Text = folder;
				Field<TextBox>(form, "textboxSearchPattern").Text = "retainage";
				Field<CheckBox>(form, "checkboxIgnoreCase").Checked = true;
				form.GetType().GetMethod("buttonSearchReports_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

				string results = Field<RichTextBox>(form, "richtextboxResults").Text;
				Assert.That(results, Does.Contain("Aging.rpt").And.Contain("Formula Held"));
				Assert.That(results, Does.Not.Contain("Checks.rpt"));
				Assert.That(results, Does.Contain("1 items found containing search pattern in 1 reports"));
			}
		}
	}
}
