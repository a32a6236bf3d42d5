using System.Collections;
using System.ComponentModel;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The elements of a folder or provider.
	/// </summary>
	public interface ITaskElements : ICollection
	{
		ITaskElement this[int index] { get; }
		ITaskElement TaskElement(int index);
		bool Contains(ITaskElement item);
		int Add(ITaskElement item);
		void Insert(int index, ITaskElement item);
		void Remove(ITaskElement item);
		event ListChangedEventHandler ListChanged;
	}
}
