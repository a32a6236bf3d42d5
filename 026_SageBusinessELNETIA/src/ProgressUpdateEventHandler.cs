using System;

namespace Sage.Business.ELNETIA
{
	// Delegate declaration

	public delegate void ProgressUpdateEventHandler(Object sender, ProgressUpdateEventArgs e);
}
