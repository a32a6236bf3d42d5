/*
 * Runs MovePageUIElement.MoveData on a foreground thread named "Move", built when the
 * ThreadManager base calls CreateThread with the page it was given.
 */
namespace Sage.Windows.Forms.ELNETIA
{
	using System;
	using System.Threading;

	using Sage.Threading;
	
	[CLSCompliant(false)]
	public class MoveThread : ThreadManager
	{
		public MoveThread(object Object):base(Object)
		{
		}

		protected override void CreateThread (object Object)
		{
            MovePageUIElement _movePage = (MovePageUIElement) Object;
			_thread = new Thread(new ThreadStart(_movePage.MoveData));
			_thread.Name = "Move";
            _thread.IsBackground = false;
		}
	}
}
