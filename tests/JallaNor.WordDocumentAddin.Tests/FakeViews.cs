using System;
using System.Linq;
using JallaNor.WordDocumentAddin.Windows.ViewModels;

namespace JallaNor.WordDocumentAddin.Tests
{
	/// <summary>The table windows as the view would drive them: the user's choice is made by the given action.</summary>
	public class FakeWindowView : ISelectTableWindowViewModelView, ISelectTableFieldsWindowViewModelView
	{
		/// <summary>
		/// This stays null until the view model closes the view; the pane's fake reports success
		/// only when it is true.
		/// </summary>
		public bool? DialogResult;
		public void ShowMessage(string message, bool error = false) { }
		public bool ShowPromptMessage(string message, string caption) { return true; }
		public void CloseView(bool bDialogResult) { DialogResult = bDialogResult; }
		public void ShowHelp(string helpTopic) { }
	}

	/// <summary>The actions pane: opens the two table windows over the pane's container.</summary>
	public class FakeActionsPaneView : IActionsPaneUserControlViewModelView
	{
		/// <summary>
		/// Both actions cancel by default, so a test that sets neither sees every table window
		/// cancelled.
		/// </summary>
		public Action<SelectTableWindowViewModel> PickTable = vm => vm.CancelCommand.Execute(null);
		public Action<SelectTableFieldsWindowViewModel> PickFields = vm => vm.CancelCommand.Execute(null);
		/// <summary>
		/// The most recent table window is kept so that tests can inspect the relationships it
		/// offered.
		/// </summary>
		public SelectTableWindowViewModel LastTableWindow;

		public void ShowMessage(string message, bool error = false) { }

		public bool ShowSelectTableWindow(UnityContainer container, string strDataPath, bool bIncludeOneToManyRelationships,
			string strHelpTopic, string strOKButtonText, out string strSelectedTableDataPath, out bool bLogicalRelationshipSelected,
			out bool bDefaultRelationshipSelected)
		{
			var view = new FakeWindowView();
			var vm = new SelectTableWindowViewModel(container, strDataPath, bIncludeOneToManyRelationships)
			{ HelpTopic = strHelpTopic, OKButtonText = strOKButtonText, View = view };
			LastTableWindow = vm;
			PickTable(vm);
			strSelectedTableDataPath = vm.SelectedTableDataPath;
			// Both flags are false when no relationship was selected.
			bLogicalRelationshipSelected = vm.SelectedTableRelationship != null && vm.SelectedTableRelationship.IsLogicalRelationship;
			bDefaultRelationshipSelected = vm.SelectedTableRelationship != null && vm.SelectedTableRelationship.IsDefaultRelationship;
			// A view that was never closed leaves DialogResult null, which counts as cancelled.
			return view.DialogResult == true;
		}

		public bool ShowSelectTableFieldsWindow(UnityContainer container, string strDataPath, out string strSelectedTableDataPath)
		{
			var view = new FakeWindowView();
			var vm = new SelectTableFieldsWindowViewModel(container, strDataPath) { View = view };
			PickFields(vm);
			strSelectedTableDataPath = vm.SelectedTableDataPath;
			return view.DialogResult == true;
		}

		public static void Choose(SelectTableWindowViewModel vm, string description)
		{
			// Single throws unless exactly one relationship has that description.
			vm.SelectedTableRelationship = vm.TableRelationships.Single(r => r.Description == description);
			vm.OKCommand.Execute(null);
		}
	}
}
