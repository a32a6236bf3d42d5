/*
 * Typed collection of task elements that raises ListChanged with the affected index when an item
 * is added, inserted or removed. Only these three methods raise the event; CollectionBase's
 * inherited Clear and RemoveAt change the list silently.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for TaskElements.
	/// </summary>
	public class TaskElements : CollectionBase, ITaskElements
	{
		public TaskElements()
		{
			// does nothing.
		}

		#region Methods
		public bool Contains(ITaskElement item)
		{
			return this.InnerList.Contains(item);
		}


		public int Add(ITaskElement item)
		{
			int index = this.InnerList.Add(item);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
			return index;
		}

		public void Insert(int index, ITaskElement item)
		{
			this.InnerList.Insert(index, item);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		public void Remove(ITaskElement item)
		{
			// The index is read before removal because the event reports where the item was.
			// Removing an absent item changes nothing and raises no event.
			int index = this.InnerList.IndexOf(item);
			this.InnerList.Remove(item);
			if (index >= 0)
			{
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
			}
		}

		public ITaskElement TaskElement(int index)
		{
			return (ITaskElement) this.InnerList[index];
		}

		#endregion // end Methods

		#region Properties

		public ITaskElement this[int index]
		{
			get {return (ITaskElement) this.InnerList[index];}
		}

		#endregion // end Properties

		#region Events

		public event ListChangedEventHandler ListChanged;

		private void OnListChanged(ListChangedEventArgs arguments)
		{
			if (ListChanged != null)
			{
				ListChanged(this, arguments);
			}
		}

		#endregion // end Events
	}
}
