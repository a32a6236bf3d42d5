using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VelreLor.AccountingUI.CustomControls;
using VelreLor.LicenseAdmin.Core.Entities;
using VelreLor.LicenseAdmin.Properties;
using VelreLor.LicenseAdmin.ViewModels.ViewModels;
using VelreLor.MvvmInfrastructure;
using VelreLor.MvvmInfrastructure.Commands;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace VelreLor.LicenseAdmin.Windows
{
    /// <summary>
    /// The mobile license control.
    /// </summary>
    public partial class MobileLicenseControl
    {
        private RelayCommand _addNewUserCommand;
        private RelayCommand _removeSelectedUsersCommand;
        /// <summary>
        /// _parentRow and _currentGrid follow the child grid last loaded or focused. Every expanded
        /// license has its own child grid, and Add, Remove and Delete act on this pair.
        /// </summary>
        private LicenseInfoRow _parentRow;
        private GridViewDataControl _currentGrid;

        /// <summary>
        /// Initializes a new instance of the <see cref="MobileLicenseControl"/> class.
        /// </summary>
        public MobileLicenseControl()
        {
            InitializeComponent();
            // LocalizationManager.Manager is a static Telerik setting. Each new instance therefore
            // replaces localization for every Telerik control in the process.
            LocalizationManager.Manager = new MobileControlLocalizationManager();
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public MobileLicenseViewModel ViewModel
        {
            get
            {
                return (MobileLicenseViewModel)DataContext;
            }

            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Gets or sets the main window view model.
        /// </summary>
        /// <value>
        /// The main window view model.
        /// </value>
        public MainWindowViewModel MainWindowViewModel { get; set; }

        /// <summary>
        /// Gets the add new user command.
        /// </summary>
        /// <value>
        /// The add new user command.
        /// </value>
        public RelayCommand AddNewUserCommand => this._addNewUserCommand ?? (this._addNewUserCommand = new RelayCommand(
            o =>
            {
                // Add stays disabled while no child grid or parent row is tracked, because the
                // lifted comparison with a null count is false. It is also disabled once the grid
                // holds AllocatedUses rows. For example, 3 allocated uses and 3 rows disable Add.
                this._currentGrid?.BeginInsert();
                ViewModel.IsDirty = true;
            },
            o => this._parentRow != null &&
                 this._currentGrid?.Items.Count < this._parentRow.AllocatedUses));

        /// <summary>
        /// Gets the remove selected users command.
        /// </summary>
        /// <value>
        /// The remove selected users command.
        /// </value>
        public RelayCommand RemoveSelectedUsersCommand => this._removeSelectedUsersCommand ?? (this._removeSelectedUsersCommand = new RelayCommand(
            o =>
            {
                // Enabled only while the tracked grid has at least one selected row.
                this.DeleteSelectedRows();
            },
            o => this._currentGrid?.SelectedItems.Count > 0));

        /// <summary>
        /// Gets the add new user tool tip.
        /// </summary>
        /// <value>
        /// The add new user tool tip.
        /// </value>
        public string AddNewUserToolTip => Properties.Resources.AddNewUser_ToolTip;

        /// <summary>
        /// Gets the remove selected users tool tip.
        /// </summary>
        /// <value>
        /// The remove selected users tool tip.
        /// </value>
        public string RemoveSelectedUsersToolTip => Properties.Resources.RemoveSelectedUsers_ToolTip;

        #region Event Handlers

        /// <summary>
        /// The mobile license control on loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The routed event args.</param>
        private void MobileLicenseControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The control first inherits the window's MainWindowViewModel. Replacing DataContext
            // with its MobileLicenseViewModel means a later Loaded finds no MainWindowViewModel
            // and leaves it unchanged.
            var window = ((MobileLicenseControl)sender).DataContext as MainWindowViewModel;

            if (window != null)
            {
                ViewModel = window.MobileLicenseViewModel;
            }
        }

        /// <summary>
        /// The mobile license grid on data loading.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The grid view data loading event args.</param>
        private void MobileLicenseGrid_OnDataLoading(object sender, GridViewDataLoadingEventArgs e)
        {
            // This handler also runs for nested grids, which are identified by a parent row. Only
            // the top-level load initializes the view model.
            if (((GridViewDataControl)sender).ParentRow != null)
            {
                var dataContext = ((FrameworkElement)sender).DataContext;

                return;
            }

            ViewModel.Initialize();

            var licenseInfoList = ViewModel?.LicenseInfoList;
        }

        /// <summary>
        /// The mobile users grid on data loading.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The grid view data loading event args.</param>
        private void MobileUsersGrid_OnDataLoading(object sender, GridViewDataLoadingEventArgs e)
        {
            // Each expanded license has its own users grid, so loading or focusing one makes it
            // the target for Add and Remove.
            this.SetCurrentControls(sender);
        }

        /// <summary>
        /// The mobile users grid on got focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The routed event args.</param>
        private void MobileUsersGrid_OnGotFocus(object sender, RoutedEventArgs e)
        {
            this.SetCurrentControls(sender);
        }

        /// <summary>
        /// The set current controls.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void SetCurrentControls(object sender)
        {
            if (!(sender is GridViewDataControl gridViewDataControl))
            {
                return;
            }

            this._currentGrid = gridViewDataControl;

            // The hierarchy row's item is expected to be a LicenseInfoRow. Any other item leaves
            // _parentRow null, which disables Add.
            this._parentRow = gridViewDataControl.ParentRow.Item as LicenseInfoRow;
        }

        /// <summary>
        /// The delete selected rows.
        /// </summary>
        private void DeleteSelectedRows()
        {
            if (!(this._currentGrid?.SelectedItems.Count > 0))
            {
                return;
            }

            // The selection is copied first so that removing rows does not change SelectedItems
            // while it is being enumerated.
            var mobileLicenseInfoList = new Collection<MobileLicenseInfoRow>();
            foreach (MobileLicenseInfoRow item in this._currentGrid.SelectedItems)
            {
                mobileLicenseInfoList.Add(item);
            }

            this.DeleteRows(mobileLicenseInfoList);
        }

        /// <summary>
        /// The mobile users grid on deleted.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The grid view deleted event args.</param>
        private void MobileUsersGrid_OnDeleted(object sender, GridViewDeletedEventArgs e)
        {
            ViewModel.IsDirty = true;
        }

        /// <summary>
        /// The delete row button on click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The routed event args.</param>
        private void DeleteRowButton_OnClick(object sender, RoutedEventArgs e)
        {
            var mobileLicenseInfoList = new Collection<MobileLicenseInfoRow>();
            // When the button's DataContext is not a user row, the list stays empty and nothing is
            // removed.
            if (((FrameworkElement)sender).DataContext is MobileLicenseInfoRow row)
            {
                mobileLicenseInfoList.Add(row);
            }

            this.DeleteRows(mobileLicenseInfoList);
        }

        /// <summary>
        /// The delete rows.
        /// </summary>
        /// <param name="rows">The rows.</param>
        private void DeleteRows(IEnumerable<MobileLicenseInfoRow> rows)
        {
            foreach (var row in rows)
            {
                // Rows are removed from the license in _parentRow, which is why the grid must have
                // been loaded or focused beforehand.
                this._parentRow?.MobileLicenseInfoList.Remove(row);
                ViewModel.IsDirty = true;
            }
        }

        /// <summary>
        /// The update user rows.
        /// </summary>
        /// <param name="currentRow">The current row.</param>
        private void UpdateUserRows(LicenseInfoRow currentRow)
        {
            foreach (var mobileUser in currentRow.MobileLicenseInfoList)
            {
                // Only rows without a LicenseID, such as ones just added, are stamped. Existing
                // assignments keep theirs.
                if (mobileUser.LicenseID != null)
                {
                    continue;
                }

                mobileUser.LicenseID = currentRow.LicenseID;
            }
        }

        /// <summary>
        /// The popup on user selected.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The generic event args.</param>
        private void F4Popup_OnItemSelected(object sender, GenericEventArgs<string> e)
        {
            this.SelectUserAsync(sender, e.Value);
        }

        private async void SelectUserAsync(object sender, string value)
        {
            var control = sender as F4Popup;
            var context = control?.DataContext as MobileLicenseInfoRow;
            if (context == null)
            {
                return;
            }

            // An emptied popup clears the row only if it held a user. An already blank row is left
            // as is.
            if (string.IsNullOrEmpty(value))
            {
                if (string.IsNullOrEmpty(context.UserName) || string.IsNullOrEmpty(context.UserID))
                {
                    return;
                }

                this.ClearRow(context);
                return;
            }

            // Tuples hold ID, user name, full name and Windows user, in that order. A value
            // matching neither an ID nor a name opens the full user list, filtered by what was
            // typed.
            var user = this.GetUserForKey(value);
            if (string.IsNullOrEmpty(user.Item1) || string.IsNullOrEmpty(user.Item2))
            {
                var popup = new F4PopupDialog(await ViewModel.FetchUsersListAsync(), value)
                {
                    Owner = ParentOfTypeExtensions.ParentOfType<Window>(this),
                    Title = "Users",
                };

                var selectedUserResult = popup.ShowDialog();
                // A null dialog result counts as cancel, the same as false.
                if (selectedUserResult.GetValueOrDefault())
                {
                    var userKey = popup.SelectedKey;
                    if (string.IsNullOrEmpty(userKey))
                    {
                        // this is an error
                        return;
                    }
                    user = this.GetUserForKey(userKey);
                }
                else
                {
                    // nothing found and cancel clicked
                    this.ClearRow(context);
                    return;
                }
            }

            // Matching either the ID or the name counts as the same user, so only the popup text
            // is refreshed.
            if (string.CompareOrdinal(context.UserName, user.Item2) == 0 ||
                string.CompareOrdinal(context.UserID, user.Item1) == 0)
            {
                //selected the same name back, update number only
                control.Text = user.Item2;
                return;
            }

            // This check cannot match the row being edited, because a match on its own ID or name
            // has already returned above. Only rows under the same license are checked.
            if (this.UserAlreadySelected(user))
            {
                control.Text = string.Empty;
                MessageBox.Show(Properties.Resources.UserAlreadyAssignedMessage);
                this.ClearRow(context);
                return;
            }

            context.UserID = user.Item1;
            context.UserName = user.Item2;
            context.UserFullName = user.Item3;
            context.WindowsUser = user.Item4;
            control.Text = user.Item2;
        }

        private void ClearRow(MobileLicenseInfoRow context)
        {
            context.UserID = string.Empty;
            context.UserName = string.Empty;
            context.UserFullName = string.Empty;
            context.WindowsUser = string.Empty;
        }

        /// <summary>
        /// The user already selected.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>True if already selected</returns>
        private bool UserAlreadySelected(Tuple<string, string, string, string> user)
        {
            var rowItems = this._parentRow?.MobileLicenseInfoList;
            if (rowItems == null)
            {
                return false;
            }

            // check if parent row already has that user
            return rowItems.Any(
                row => string.CompareOrdinal(row.UserID, user.Item1) == 0 ||
                       string.CompareOrdinal(row.UserName, user.Item2) == 0);
        }

        /// <summary>
        /// The get user for key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>A tuple of strings</returns>
        private Tuple<string, string, string, string> GetUserForKey(string value)
        {
            // Matches on either ID or user name, and the first match wins.
            foreach (var item in ViewModel.MINOVIOMobileUsers)
            {
                if (item.Item1 == value || item.Item2 == value)
                {
                    return item;
                }
            }

            // An all-empty tuple means not found. Callers test Item1 and Item2 for empty.
            return new Tuple<string, string, string, string>(string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// The users f 4 popup on loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The routed event args.</param>
        private void UsersF4Popup_OnLoaded(object sender, RoutedEventArgs e)
        {
            var f4Popup = sender as F4Popup;
            if (f4Popup?.DataContext is MobileLicenseInfoRow)
            {
                // The popup fetches through the list source only; the view source is cleared.
                f4Popup.FetchViewPopupListAsync = null;
                f4Popup.FetchPopupListAsync = ViewModel.FetchListAsync;
            }
        }

        /// <summary>
        /// The mobile users grid on adding new data item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The grid view adding new event args.</param>
        private void MobileUsersGrid_OnAddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            var dataContext = ((FrameworkElement)sender).DataContext;
            var grid = e.OwnerGridViewItemsControl;
            // Column 0 is the select column, so index 1 puts editing on the User column.
            grid.CurrentColumn = grid.Columns[1];
        }

        /// <summary>
        /// The mobile users grid on row edit ended.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The grid view row edit ended event args.</param>
        private void MobileUsersGrid_OnRowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            var currentRow = ((FrameworkElement)sender).DataContext as LicenseInfoRow;

            // A row left without an ID or name, such as a cancelled add, is removed so that it
            // takes no seat.
            if (e.NewData is MobileLicenseInfoRow row
                && (string.IsNullOrEmpty(row.UserID)
                    || string.IsNullOrEmpty(row.UserName)))
            {
                this.DeleteRows(new Collection<MobileLicenseInfoRow> { row });
                return;
            }

            if (currentRow == null)
            {
                return;
            }

            // Reached only for completed user rows, which are then stamped with the license ID.
            this.UpdateUserRows(currentRow);
        }

        /// <summary>
        /// The mobile users grid on cell validating.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The grid view cell validating event args.</param>
        private void MobileUsersGrid_OnCellValidating(object sender, GridViewCellValidatingEventArgs e)
        {
            if (!(e.EditingElement is F4Popup popup))
            {
                return;
            }

            var popupText = popup.Text;

            if (!string.IsNullOrEmpty(popup.Text))
            {
                return;
            }

            e.IsValid = false;
            e.ErrorMessage = "User cannot be empty.";
            e.Handled = false;
        }

        #endregion
    }
}
