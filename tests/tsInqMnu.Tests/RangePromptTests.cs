using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Sage.Business.Reporting.ViewModels;

namespace tsInqMnu.Tests
{
	/// <summary>
	/// TSRangeSelector's prompt for a report's range values: its two windows are WPF, which doesn't run under Mono, so
	/// their view models are driven as the windows drive them (PromptForTSRangeValues can't be compiled here at all).
	/// </summary>
	[TestFixture]
	public class RangePromptTests
	{
		[Test]
		public void ThePromptTakesAPrefixThenTheValuesPicked()
		{
			SelectFilenamePrefixWindowViewModel prefix = new SelectFilenamePrefixWindowViewModel("Select Range", "OPAPS", new List<string> { "Vendor", "Vendor2" });
			bool? closed = null;
			prefix.CloseViewEvent += (sender, e) => closed = e.DialogResult;
			Assert.IsFalse(prefix.OKCommand.CanExecute(null), "OK waits for a prefix");
			prefix.SelectedTableFilenamePrefix = "Vendor2";
			prefix.OKCommand.Execute(null);
			Assert.That(closed, Is.True);

			SelectionItem[] rows = { new SelectionItem { ID = "V1", Description = "Acme" }, new SelectionItem { ID = "V2", Description = "Brick" }, new SelectionItem { ID = "V3", Description = "Cord" } };
			SelectListItemsWindowViewModel values = new SelectListItemsWindowViewModel("Select Ranges", "Vendor", rows, new[] { "v2", "V9" });
			bool ok = false;
			values.OKEvent += delegate { ok = true; };
			values.RaiseAllPropertyValuesChanged();
			Assert.That(values.SelectedItemValues, Is.EqualTo(new[] { "V2" }), "the parameter's current values, matched without case");
			values.SelectedItems.Add(rows[0]);
			values.OKCommand.Execute(null);

			Assert.IsTrue(ok);
			Assert.That(values.SelectedItemValues, Is.EqualTo(new[] { "V2", "V1" }));
		}
	}
}
