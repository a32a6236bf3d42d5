/*
 * Tests the actions pane's view model against a fake data service, fake views and a new Word
 * document, all supplied through a Unity container. Each test starts with a fresh document,
 * container and pane, then runs the pane's commands. Inserting a field or a table adds a content
 * control whose tag keys an entry in the document's data dictionary, and that entry holds the data
 * path. Browsing relationships extends the breadcrumb trail or replaces it. Construction is
 * checked with a service missing and with a failing entity query. The fake view decides each table
 * window's outcome through PickTable and PickFields, which cancel unless a test sets them.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using JallaNor.WordDocumentAddin.Windows.ViewModels;
using JallaNor.WordDocumentAddinSupport.Interfaces;
using JallaNor.WordDocumentAddinSupport.Services;
using JallaNor.WordIntegration.Interfaces;
using Microsoft.Office.Interop.Word;
using NUnit.Framework;

namespace JallaNor.WordDocumentAddin.Tests
{
	[TestFixture]
	public class ActionsPaneTests
	{
		/// <summary>
		/// Fixed strings are enough here; the pane only needs some IWordIntegrationPaths
		/// registered.
		/// </summary>
		private class Paths : IWordIntegrationPaths
		{
			public string ServerSharedDirectory { get { return "shared"; } }
			public string FullMasterTemplateFilename { get { return "master.dotx"; } }
			public string UserTemplateDirectory { get { return "templates"; } }
		}

		private FakeWordPluginDataService _service;
		private UnityContainer _container;
		private FakeActionsPaneView _view;
		private ActionsPaneUserControlViewModel _pane;

		[SetUp]
		public void OpenDocument()
		{
			// The document is replaced for each test, so each test sees only the content controls
			// it inserts.
			Globals.ThisDocument = new ThisDocument(new Document());
			_service = new FakeWordPluginDataService();
			_container = new UnityContainer();
			_container.RegisterInstance<IWordPluginDataService>(_service);
			_container.RegisterInstance<IWordIntegrationPaths>(new Paths());
			// Registered as a type, the server document service is built by the container when it
			// is resolved.
			_container.RegisterType<IServerDocumentService, JallaNor.WordDocumentAddinSupport.Services.ServerDocumentService.ServerDocumentService>();
			_view = new FakeActionsPaneView();
			_pane = new ActionsPaneUserControlViewModel(_container) { View = _view };
		}

		private static string DataPathOf(ContentControl control)
		{
			// Parses the data dictionary, finds the Entry whose Key attribute equals the control's
			// tag and returns its text; Single throws unless exactly one entry matches.
			return XElement.Parse(Globals.ThisDocument.DataDictionary).Elements("Entry").Single(e => e.Attribute("Key").Value == control.Tag).Value;
		}

		private static string[] PathFields(string dataPath)
		{
			// Field names come back in document order, which is the order AddSelectedDataFieldName
			// appended them to the path.
			return XDocument.Parse(dataPath).Descendants("Field").Select(f => f.Attribute("Name").Value).ToArray();
		}

		[Test]
		public void InsertFieldPutsATaggedRichTextControlAtTheSelection()
		{
			// The trail starts with a single breadcrumb at the fake's current entity, Job.
			Assert.AreEqual("Job", FakeWordPluginDataService.LastTable(_pane.Breadcrumbs.Single().DataPath));
			Assert.IsFalse(_pane.InsertFieldCommand.CanExecute(null), "no field selected");
			// The fake names each field as table plus field, so Job offers JobId, JobName and
			// JobSite.
			_pane.SelectedField = _pane.Fields.Single(f => f.Name == "JobName");
			Assert.IsTrue(_pane.Fields.Single(f => f.Name == "JobName").IsSelected);
			Assert.IsTrue(_pane.InsertFieldCommand.CanExecute(null));

			_pane.InsertFieldCommand.Execute(null);

			ContentControl control = Globals.ThisDocument.InnerObject.ContentControls.Single();
			Assert.AreEqual(WdContentControlType.wdContentControlRichText, control.Type);
			// The control's text is the field's full description from the fake, "Job Name", in
			// braces.
			Assert.AreEqual("{Job Name}", control.Range.Text);
			string path = DataPathOf(control);
			Assert.AreEqual(new[] { "JobName" }, PathFields(path));
			Assert.AreEqual(false, _service.GetIsTableData(path));
		}

		[Test]
		public void InsertTableAddsTheChosenFieldsInOrderWithHeadings()
		{
			// Contacts is the fake's one-to-many relationship and its destination table is
			// Contact, hence the description "Fields for Contact".
			_view.PickTable = vm => FakeActionsPaneView.Choose(vm, "Contacts");
			_view.PickFields = vm =>
			{
				foreach (string name in new[] { "ContactName", "ContactId" })
				{
					vm.SelectedSourceTableField = vm.SourceTableFields.Single(f => f.Name == name);
					vm.AddFieldCommand.Execute(null);
				}
				Assert.AreEqual("Fields for Contact", vm.TableFieldsDescription);
				vm.OKCommand.Execute(null);
			};

			_pane.InsertTableCommand.Execute(null);

			ContentControl control = Globals.ThisDocument.InnerObject.ContentControls.Single();
			Assert.AreEqual(1, Globals.ThisDocument.InnerObject.Tables.Count);
			string path = DataPathOf(control);
			Assert.AreEqual("Contact", FakeWordPluginDataService.LastTable(path));
			Assert.AreEqual(new[] { "ContactName", "ContactId" }, PathFields(path));
			Assert.AreEqual(true, _service.GetIsTableData(path));
			Assert.AreEqual(true, _service.GetShowColumnHeadingText(path));
		}

		[Test]
		public void CancellingEitherTableWindowInsertsNothing()
		{
			// The first call cancels at the table window through the default PickTable; the second
			// picks Contacts, but the default PickFields cancels the field window.
			_pane.InsertTableCommand.Execute(null);
			_view.PickTable = vm => FakeActionsPaneView.Choose(vm, "Contacts");
			_pane.InsertTableCommand.Execute(null);
			Assert.AreEqual(0, Globals.ThisDocument.InnerObject.ContentControls.Count);
		}

		[Test]
		public void InsertTableIsOffWhenTheEntityHasNoChildTables()
		{
			// The fake returns this flag for DoesTableHaveChildRelationships whatever is asked.
			_service.HasChildRelationships = false;
			Assert.IsFalse(_pane.InsertTableCommand.CanExecute(null));
		}

		[Test]
		public void BrowsingToARelatedTableExtendsTheTrailAndShowsItsFields()
		{
			_view.PickTable = vm => FakeActionsPaneView.Choose(vm, "Customer");

			_pane.BrowseTableRelationshipsCommand.Execute(null);

			// Browsing offers one-to-one relationships only.
			CollectionAssert.AreEqual(new[] { "Customer", "Notes" }, _view.LastTableWindow.TableRelationships.Select(r => r.Description));
			Assert.AreEqual("Tables for Job", _view.LastTableWindow.TableRelationshipsDescription);
			// The trail is Job then Customer, and the fields come from the fake's GetFields on
			// Customer: CustomerId, CustomerName, CustomerSite.
			CollectionAssert.AreEqual(new[] { "Job", "Customer" }, _pane.Breadcrumbs.Select(b => FakeWordPluginDataService.LastTable(b.DataPath)));
			CollectionAssert.AreEqual(new[] { "CustomerId", "CustomerName", "CustomerSite" }, _pane.Fields.Select(f => f.Name));
		}

		[Test]
		public void ALogicalTableStartsANewTrailAndABreadcrumbCutsItBack()
		{
			_view.PickTable = vm => FakeActionsPaneView.Choose(vm, "Customer");
			_pane.BrowseTableRelationshipsCommand.Execute(null);
			// Selecting the first breadcrumb cuts the trail back to Job alone.
			_pane.SelectBreadcrumbCommand.Execute(_pane.Breadcrumbs[0]);
			Assert.AreEqual(1, _pane.Breadcrumbs.Count);
			Assert.AreEqual("JobId", _pane.Fields[0].Name);

			// Notes is a logical relationship, so the fake's CreateDataPathToLogicalTable starts a
			// new path at Note and the trail becomes that one breadcrumb.
			_view.PickTable = vm => FakeActionsPaneView.Choose(vm, "Notes");
			_pane.BrowseTableRelationshipsCommand.Execute(null);
			CollectionAssert.AreEqual(new[] { "Note" }, _pane.Breadcrumbs.Select(b => FakeWordPluginDataService.LastTable(b.DataPath)));
		}

		[Test]
		public void AMissingServiceFailsConstructionAndABadEntityDisablesThePane()
		{
			var container = new UnityContainer();
			container.RegisterInstance<IWordPluginDataService>(new BrokenService());
			// With only the data service registered, construction throws and names the missing
			// interface.
			var ex = Assert.Throws<ArgumentNullException>(() => new ActionsPaneUserControlViewModel(container));
			Assert.AreEqual("IWordIntegrationPaths", ex.ParamName);

			container.RegisterInstance<IWordIntegrationPaths>(new Paths());
			container.RegisterType<IServerDocumentService, JallaNor.WordDocumentAddinSupport.Services.ServerDocumentService.ServerDocumentService>();
			// Construction succeeds even though the entity query throws; the pane is left with no
			// data path and its browse and breadcrumb commands disabled.
			var pane = new ActionsPaneUserControlViewModel(container);
			Assert.IsNull(pane.CurrentDataPath);
			Assert.IsFalse(pane.BrowseTableRelationshipsCommand.CanExecute(null));
			Assert.IsFalse(pane.SelectBreadcrumbCommand.CanExecute(null));
		}

		private class BrokenService : FakeWordPluginDataService
		{
			public override string CreateDataPathToCurrentEntity() { throw new InvalidOperationException("no entity"); }
		}
	}
}
