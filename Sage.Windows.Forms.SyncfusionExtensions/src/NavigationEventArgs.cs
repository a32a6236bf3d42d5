using System;

namespace Sage.Windows.Forms.SyncfusionExtensions
{
	/// <summary>
	/// Tells that the user moved to another object, such as a breadcrumb's view, and which way.
	/// </summary>
	public class NavigationEventArgs : EventArgs
	{
		public NavigationEventArgs(object navigatedToObject, NavigationDirection direction)
		{
			NavigatedToObject = navigatedToObject;
			Direction = direction;
		}

		public object NavigatedToObject { get; private set; }
		public NavigationDirection Direction { get; private set; }
	}
}
