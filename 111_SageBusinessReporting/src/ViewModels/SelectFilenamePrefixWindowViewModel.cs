/*
 * Backs a dialog that asks the user to pick one table filename prefix from a supplied list. The
 * constructor checks and copies its inputs, and the view binds to the title, the prompt, the list
 * and SelectedTableFilenamePrefix. OK and Cancel close nothing themselves: they raise
 * CloseViewEvent with DialogResult true or false and leave closing to the subscriber. Help raises
 * ShowHelpEvent with the help file and topic. OK stays disabled until a non-empty prefix is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VelreLor.MvvmInfrastructure.Commands;
using VelreLor.MvvmInfrastructure.ViewModels;
using Sage.Business.Reporting.Events;

namespace Sage.Business.Reporting.ViewModels
{
	public class SelectFilenamePrefixWindowViewModel : ViewModelBase, IDisposable
	{

		public SelectFilenamePrefixWindowViewModel(string strDialogTitle, string strPromptText, List<string> listTableFilenamePrefixes)
		{
			// Empty strings are rejected as well as null, and both cases are reported as
			// ArgumentNullException.
			if (string.IsNullOrEmpty(strDialogTitle))
				throw new ArgumentNullException("strDialogTitle");
			if (string.IsNullOrEmpty(strPromptText))
				throw new ArgumentNullException("strPromptText");
			if (listTableFilenamePrefixes == null)
				throw new ArgumentNullException("listTableFilenamePrefixes");

			//1 Initialize the properties

			DialogTitle = strDialogTitle;

			PromptText = strPromptText;

			// Copies the elements into a new collection, so later changes to the caller's list do
			// not reach the view, and the view's changes do not reach the caller's list.
			TableFilenamePrefixes = new ObservableCollection<string>(listTableFilenamePrefixes);
		}

		public event CloseViewEventHandler CloseViewEvent;
		public event ShowHelpEventHandler ShowHelpEvent;

		public string HelpFilename
		{
			get
			{
				return Sage.Configuration.PathRegistrar.ResolveUrl("tsPath://Help/Core.chm");
			}
		}

		public string HelpTopic
		{
			get { return "otherwin/win_9760_file_selection.htm";}
		}

		/// <summary>
		/// Plain auto-property with no change notification. The OK command reads it through
		/// IsTableFilenamePrefixSelected each time its enabled state is queried.
		/// </summary>
		public string SelectedTableFilenamePrefix { get ; set ; }

		public string DisabledOKButtonTooltipText { get { return Strings.DisabledUntilTableFilenamePrefixSelectedTooltipText; } }

		private string _strPromptText = "";
		public string PromptText
		{
			get { return _strPromptText; }
			set
			{
				if (value != _strPromptText)
				{
					_strPromptText = value;
					RaisePropertyChanged("PromptText");
				}
			}
		}

		private ObservableCollection<string> _listTableFilenamePrefixes;
		public ObservableCollection<string> TableFilenamePrefixes
		{
			get { return _listTableFilenamePrefixes; }
			set
			{
				if (value != _listTableFilenamePrefixes)
				{
					_listTableFilenamePrefixes = value;
					RaisePropertyChanged("TableFilenamePrefixes");
				}
			}
		}

		public string DialogTitle { get; set; }

		/// <summary>
		/// An empty string counts as no selection, so OK stays disabled for it just as for null.
		/// </summary>
		private bool IsTableFilenamePrefixSelected { get { return !string.IsNullOrEmpty(SelectedTableFilenamePrefix); } }

		// Commands
		RelayCommand _cmdHelpCommand;
		public RelayCommand HelpCommand
		{
			// Created on first access and then cached. If ShowHelpEvent has no subscriber,
			// executing the command does nothing.
			get { return _cmdHelpCommand ?? (_cmdHelpCommand = new RelayCommand(obj => { if(ShowHelpEvent != null){ShowHelpEvent(this, new ShowHelpEventHandlerArgs(){HelpFilename=this.HelpFilename, HelpTopic=this.HelpTopic});}}, obj => true)); }
		}

		RelayCommand _cmdOKCommand;
		public RelayCommand OKCommand
		{
			// DialogResult true signals confirmation, and the chosen value stays in
			// SelectedTableFilenamePrefix for the caller.
			get { return _cmdOKCommand ?? (_cmdOKCommand = new RelayCommand(obj => { if(CloseViewEvent != null){CloseViewEvent(this, new CloseViewEventHandlerArgs(){DialogResult=true});}}, obj => IsTableFilenamePrefixSelected)); }
		}

		RelayCommand _cmdCancelCommand;
		public RelayCommand CancelCommand
		{
			get { return _cmdCancelCommand ?? (_cmdCancelCommand = new RelayCommand(obj => { if (CloseViewEvent != null) { CloseViewEvent(this, new CloseViewEventHandlerArgs() { DialogResult = false }); } }, obj => true)); }
		}

		#region IDisposable Members

		public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
		/// <summary>
		/// Holds no resources, so nothing is released here.
		/// </summary>
		protected virtual void Dispose(bool bDisposing) { }

		#endregion IDisposable Members
	}
}
