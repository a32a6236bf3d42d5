/*
 * Tests the two table-window view models directly, over a container that holds only the fake data
 * service, starting each from the Job path. Relationship rows keep their position in the service's
 * XML even when one-to-many rows are filtered out. OK needs a selection, and Cancel closes with
 * false and leaves no path. Fields can be added, moved and removed, and the result is written into
 * the selected path together with the column-heading flag.
 */
using System.Linq;
using JallaNor.WordDocumentAddin.Windows.ViewModels;
using JallaNor.WordDocumentAddinSupport.Events;
using JallaNor.WordIntegration.Interfaces;
using NUnit.Framework;

namespace JallaNor.WordDocumentAddin.Tests
{
	[TestFixture]
	public class TableWindowTests
	{
		private FakeWordPluginDataService _service;
		private UnityContainer _container;
		private string _job;

		[SetUp]
		public void Register()
		{
			_service = new FakeWordPluginDataService();
			_container = new UnityContainer();
			_container.RegisterInstance<IWordPluginDataService>(_service);
			_job = _service.CreateDataPathToCurrentEntity();
		}

		[Test]
		public void RelationshipRowsKeepTheirXmlIndexAndNameTheTableOnce()
		{
			var vm = new SelectTableWindowViewModel(_container, _job, false);
			var customer = vm.TableRelationships[0];
			// Contacts is entry 0 and one-to-many, so it is left out when one-to-many is excluded,
			// but Customer still keeps index 1.
			Assert.AreEqual(1, customer.Index, "Contacts, filtered out, still counts");
			var notes = vm.TableRelationships[1];
			Assert.AreEqual(2, notes.Index);
			Assert.IsTrue(notes.IsLogicalRelationship);
			Assert.AreEqual("Note", notes.FieldMappings.Single().TableName);

			var contacts = new SelectTableWindowViewModel(_container, _job, true).TableRelationships[0];
			// Of Contacts' two mappings only the first row names the table; the second has an
			// empty name.
			CollectionAssert.AreEqual(new[] { "Contact", "" }, contacts.FieldMappings.Select(m => m.TableName));
			CollectionAssert.AreEqual(new[] { "Job.Id", "Job.Site" }, contacts.FieldMappings.Select(m => m.FromFieldName));
		}

		[Test]
		public void OKNeedsARelationshipAndCancelLeavesNoPath()
		{
			var view = new FakeWindowView();
			var vm = new SelectTableWindowViewModel(_container, _job, true) { View = view };
			Assert.IsFalse(vm.OKCommand.CanExecute(null));
			vm.CancelCommand.Execute(null);
			Assert.AreEqual(false, view.DialogResult);
			Assert.IsNull(vm.SelectedTableDataPath);
		}

		[Test]
		public void FieldsAreAddedRemovedAndReordered()
		{
			var view = new FakeWindowView();
			var vm = new SelectTableFieldsWindowViewModel(_container, _job) { View = view };
			SelectItemEventHandlerArgs last = null;
			// The handler keeps the latest event arguments so the test can check which list and
			// item the view is told to select.
			vm.SelectItemEvent += (s, e) => last = e;
			Assert.IsFalse(vm.OKCommand.CanExecute(null));

			foreach (int i in new[] { 0, 1, 2 })
			{
				vm.SelectedSourceTableField = vm.SourceTableFields[i];
				// Both the item and its index are set, as the view would do on a selection.
				vm.SelectedSourceTableFieldIndex = i;
				vm.AddFieldCommand.Execute(null);
			}
			Assert.AreEqual(SelectItemEventHandlerArgs.ListType.Destination, last.List);
			// After the third add, the destination list selects index 2, the field just added.
			Assert.AreEqual(2, last.ItemIndex);

			// Move JobSite (index 2) up, then JobId (index 0) down: Name, Site... order becomes Name, Id, Site.
			vm.SelectedSelectedTableField = vm.SelectedTableFields[2];
			vm.SelectedSelectedTableFieldIndex = 2;
			Assert.IsFalse(vm.MoveFieldDownCommand.CanExecute(null), "already last");
			vm.MoveFieldUpCommand.Execute(null);
			// After the move up the list is JobId, JobSite, JobName; moving JobId down from index
			// 0 gives JobSite, JobId, JobName.
			vm.SelectedSelectedTableField = vm.SelectedTableFields[0];
			vm.SelectedSelectedTableFieldIndex = 0;
			Assert.IsFalse(vm.MoveFieldUpCommand.CanExecute(null), "already first");
			vm.MoveFieldDownCommand.Execute(null);
			CollectionAssert.AreEqual(new[] { "JobSite", "JobId", "JobName" }, vm.SelectedTableFields.Select(f => f.Name));

			vm.SelectedSelectedTableField = vm.SelectedTableFields[1];
			vm.SelectedSelectedTableFieldIndex = 1;
			// Removing index 1 drops JobId, leaving JobSite and JobName.
			vm.RemoveFieldCommand.Execute(null);
			vm.ShowColumnHeadingText = false;
			vm.OKCommand.Execute(null);

			Assert.AreEqual(true, view.DialogResult);
			CollectionAssert.AreEqual(new[] { "JobSite", "JobName" },
				System.Xml.Linq.XDocument.Parse(vm.SelectedTableDataPath).Descendants("Field").Select(f => f.Attribute("Name").Value));
			// The heading choice is carried in the selected path and read back through the fake
			// service.
			Assert.AreEqual(false, _service.GetShowColumnHeadingText(vm.SelectedTableDataPath));
		}
	}
}
