/*
 * Backs a multi-select window. The caller supplies every available item and the IDs that should
 * start out selected, and the view binds to AvailableItems and SelectedItems. The constructor only
 * stores the initial IDs, so RaiseAllPropertyValuesChanged must be called afterwards to fill
 * SelectedItems from them, matching IDs case-insensitively. Select all and Deselect all rewrite
 * SelectedItems in place, and SelectedItemValues projects the current selection back to IDs. OK
 * and Cancel only raise OKEvent or CancelEvent, so closing the window and reading the result fall
 * to the subscriber.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Sage.Configuration;
using VelreLor.MvvmInfrastructure.Commands;

namespace Sage.Business.Reporting.ViewModels
{
	public class SelectListItemsWindowViewModel : INotifyPropertyChanged, IDisposable
	{
		#region Event handling

		/// <summary>
		/// Typed as PropertyChangedEventHandler but raised with null arguments, so handlers must
		/// not read the args.
		/// </summary>
		public event PropertyChangedEventHandler OKEvent;
		public event PropertyChangedEventHandler CancelEvent;
		public event PropertyChangedEventHandler PropertyChanged;
		private void RaisePropertyChanged(string strPropertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(strPropertyName));
			}
		}

		#endregion Event handling

		#region Construction and Initialization

		public SelectListItemsWindowViewModel(string strWindowTitle,
																					string strPromptText,
																					IEnumerable<SelectionItem> listAvailableItems,
																					IEnumerable<string> listSelectedItemValues)
		{
			WindowTitle = strWindowTitle;
			PromptText = strPromptText;

			// Stored as given and not enumerated here. A lazily evaluated sequence runs only when
			// RaiseAllPropertyValuesChanged reads it, and runs again on every later call.
			InitialSelectedItemValues = listSelectedItemValues;

			AvailableItems = new ObservableCollection<SelectionItem>();
			SelectedItems = new ObservableCollection<SelectionItem>();

			// There is no argument check, so a null listAvailableItems throws
			// NullReferenceException at this loop.
			foreach (SelectionItem item in listAvailableItems)
			{
				AvailableItems.Add(item);
			}
		}

		/// <summary>
		/// Raises no PropertyChanged; it rebuilds the selection from the initial IDs and discards
		/// any changes the user made. For example, initial values "ab" and "zz" against items with
		/// IDs "AB" and "CD" select only the "AB" item, and "zz" is skipped silently.
		/// </summary>
		public void RaiseAllPropertyValuesChanged()
		{
			SelectedItems.Clear();

			foreach (string strValue in InitialSelectedItemValues)
			{
				// Comparing ToUpper forms makes the match case-insensitive. If AvailableItems has
				// duplicate IDs, only the first is selected, while a repeated initial value adds
				// the same item twice. A null ID or a null value throws here.
				SelectionItem item = AvailableItems.FirstOrDefault(i => i.ID.ToUpper() == strValue.ToUpper());
				if (item != null)
					SelectedItems.Add(item);
			}
		}
		#endregion Construction and Initialization

		#region Binding objects

		public ICommand SelectAllCommand
		{
			get { return _cmdSelectAllCommand ?? (_cmdSelectAllCommand = new RelayCommand(o => HandleSelectAllCommand(), o => IsSelectAllCommandEnabled)); }
		}

		public ICommand DeselectAllCommand
		{
			get { return _cmdDeselectAllCommand ?? (_cmdDeselectAllCommand = new RelayCommand(o => HandleDeselectAllCommand(), o => IsDeselectAllCommandEnabled)); }
		}

		public ICommand OKCommand
		{
			get { return _cmdOKCommand ?? (_cmdOKCommand = new RelayCommand(o => HandleOKCommand(), o => IsOKCommandEnabled)); }
		}

		public ICommand CancelCommand
		{
			get { return _cmdCancelCommand ?? (_cmdCancelCommand = new RelayCommand(o => HandleCancelCommand(), o => IsCancelCommandEnabled)); }
		}

		private RelayCommand _cmdSelectAllCommand;
		private RelayCommand _cmdDeselectAllCommand;
		private RelayCommand _cmdOKCommand;
		private RelayCommand _cmdCancelCommand;
		#endregion Binding objects

		#region Updating UI elements

		/// <summary>
		/// Clears and re-adds rather than replacing the collection, so bound views keep the same
		/// instance and see the change through collection notifications.
		/// </summary>
		private void HandleSelectAllCommand()
		{
			SelectedItems.Clear();

			foreach (SelectionItem i in AvailableItems)
			{
				SelectedItems.Add(i);
			}
		}

		/// <summary>
		/// AvailableItems is never null after construction, so this is false only when the supplied
		/// list was empty.
		/// </summary>
		private bool IsSelectAllCommandEnabled
		{
			get { return AvailableItems != null && AvailableItems.Count > 0; }
		}

		private void HandleDeselectAllCommand()
		{
			SelectedItems.Clear();
		}

		private bool IsDeselectAllCommandEnabled
		{
			get { return SelectedItems != null && SelectedItems.Count > 0; }
		}

		/// <summary>
		/// The selection is left for the subscriber to read through SelectedItems or
		/// SelectedItemValues.
		/// </summary>
		private void HandleOKCommand()
		{
			var handler = OKEvent;
			if (handler != null)
			{
				handler(this, null);
			}
		}

		private bool IsOKCommandEnabled
		{
			get
			{
				return true; // It should always be all right to close the window because both OK and Cancel do this without any additional prerequisite handling or conditions.
			}
		}
		
		private void HandleCancelCommand()
		{
			var handler = CancelEvent;
			if (handler != null)
			{
				handler(this, null);
			}
		}

		private bool IsCancelCommandEnabled
		{
			get
			{
				return true; // It should always be all right to close the window because both OK and Cancel do this without any additional prerequisite handling or conditions.
			}
		}
		#endregion Updating UI elements

		#region Display and Data members

		public string WindowTitle { get; private set; }

		public string PromptText { get; private set; }

		public ObservableCollection<SelectionItem> AvailableItems { get; private set; }

		private IEnumerable<string> InitialSelectedItemValues { get; set; }

		/// <summary>
		/// The public setter raises no PropertyChanged, so a view bound to this property will not
		/// pick up a replacement collection.
		/// </summary>
		public ObservableCollection<SelectionItem> SelectedItems { get; set; }

		/// <summary>
		/// An iterator, so it is evaluated lazily over the current SelectedItems each time it is
		/// enumerated. A held sequence therefore reflects later selection changes, and changing
		/// SelectedItems during enumeration throws.
		/// </summary>
		public IEnumerable<string> SelectedItemValues
		{
			get
			{
				foreach(SelectionItem item in SelectedItems)
				{
					yield return item.ID;
				}
			}
		}
		#endregion Display and Data members

		#region IDispose implementation

		bool Disposed { get; set; }

		/// <summary>
		/// Only records the disposed state. Nothing is released, and Disposed is checked nowhere
		/// else.
		/// </summary>
		void Dispose(bool bDisposing)
		{
			if (!Disposed)
			{
				Disposed = true;
			}
		}

		public void Dispose()
		{
			// Dispose of the instance.
			Dispose(true);

			// Suppress finalization of the instance because we have explicitly disposed it.
			GC.SuppressFinalize(this);
		}
		#endregion IDispose implementation
	}
}
