// Stand-in for Telerik UI for WPF: the grid's behaviour on WPF's DataGrid (loading, inserting, deleting, edit end).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewDataControl : DataGrid
    {
        public GridViewDataControl()
        {
            CanUserAddRows = false;
            Loaded += (sender, e) => DataLoading?.Invoke(this, new GridViewDataLoadingEventArgs());
            RowEditEnding += (sender, e) =>
            {
                if (e.EditAction == DataGridEditAction.Commit)
                {
                    Dispatcher.BeginInvoke(new Action(() => RowEditEnded?.Invoke(this, new GridViewRowEditEndedEventArgs(e.Row.Item))));
                }
            };
            PreviewKeyDown += (sender, e) =>
            {
                if (e.Key == Key.Delete && !IsReadOnly && SelectedItems.Count > 0 && ItemsSource is IList list)
                {
                    foreach (var item in SelectedItems.Cast<object>().ToList())
                    {
                        list.Remove(item);
                    }
                    Deleted?.Invoke(this, new GridViewDeletedEventArgs());
                    e.Handled = true;
                }
            };
        }

        public event EventHandler<GridViewDataLoadingEventArgs> DataLoading;
        public event EventHandler<GridViewDeletedEventArgs> Deleted;
        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;
        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;

        /// <summary>The row of the outer grid whose details hold this grid; null for a top-level grid.</summary>
        public DataGridRow ParentRow => this.ParentOfType<DataGridRow>();

        /// <summary>Adds a new item of the list's element type at the end and starts editing it.</summary>
        public void BeginInsert()
        {
            if (!(ItemsSource is IList list))
            {
                return;
            }
            var type = list.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(i => i.GetGenericArguments()[0]).First();
            AddingNewDataItem?.Invoke(this, new GridViewAddingNewEventArgs(this));
            var item = Activator.CreateInstance(type);
            list.Add(item);
            CurrentCell = new DataGridCellInfo(item, CurrentColumn ?? Columns.FirstOrDefault());
            BeginEdit();
        }
    }
}
