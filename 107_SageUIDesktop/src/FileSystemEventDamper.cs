/*
 * This wrapper of the FileSystemEventHandler is used to 'dampen' duplicate events.  With alot of editors,
 * especially VS.Net, a Dispose causes an event even though a new file is written with a delete. The task
 * provider subscribes and the menu is messed up because there are 3 objects, 2 with name collision, and
 * while there is 2N events, there is 1 object.
 */

using System.Threading;
using System.IO;
using System.Collections;

namespace Sage.UI.Desktop
{
	/// <summary>
	/// A damping class that limits the number of events transmitted per interval to 1.  All events are stored
	/// as args on an internal stack and the most recent event is handed to the handler.
	/// </summary>
	internal class FileSystemEventDamper
	{
		/// <summary>
		/// A stack is used because the last event pushed is the first popped, which is the most
		/// recent change in the window.
		/// </summary>
		private Stack _events = new Stack();
		private int _interval;
		private Timer _timer;
		private FileSystemEventHandler _handler;

		/// <summary>
		/// An event damping class.  This constructor blocks the preferred default constructor so that users
		/// provide a handler that will be used to refire the actual event.
		/// </summary>
		/// <param name="timerInterval"></param>
		/// <param name="handler"></param>
		internal FileSystemEventDamper(int timerInterval, FileSystemEventHandler handler)
		{
			this._interval = timerInterval;
			this._handler = handler;
		}

		/// <summary>
		/// Block the default constructor so that damped event refiring|refreshing can be performed.
		/// </summary>
		private FileSystemEventDamper()
		{
		}

		/// <summary>
		/// Process the event by firing the handler for the last event in a timer based span.
		/// </summary>
		/// <param name="o"></param>
		/// <param name="args"></param>
		internal void ProcessEvent(object o, FileSystemEventArgs args)
		{
		    #pragma warning disable

			// Only the first event in a window creates the timer. Later events in that window only
			// push their arguments.
			CreateTimer();
			PushEvent(o, args);

            #pragma warning restore

		}

		/// <summary>
		/// Create and lock the timer in use to ensure only one thread has access to this section
		/// at once.
		/// </summary>
		private void CreateTimer()
		{
			lock(this)
			{
				if(_timer == null)
				{
					// The callback is queued to the thread pool once _interval has elapsed.
					// _interval is also the repeat period and applies only while the timer still
					// exists.
					_timer = new Timer(new TimerCallback(TimerFired), null, _interval , _interval);
				}
			}
		}
		
		/// <summary>
		/// Destory the timer so that a new one can be created...
		/// </summary>
		private void DestroyTimer()
		{
			lock(this)
			{
				if(_timer != null)
				{
					// Disposing the timer and setting it to null lets the next incoming event
					// start a new window.
					_timer.Dispose();
					_timer = null;
				}
			}
		}
		
		/// <summary>
		/// store the event arg on the stack.
		/// </summary>
		/// <param name="o"></param>
		/// <param name="args"></param>
		private void PushEvent(object o, FileSystemEventArgs args)
		{
			lock(this._events)
			{
				this._events.Push(new FileSystemEventDamperArgs(o,args));
			} 
		}

		/// <summary>
		/// get out the most recent change event and execute the handler with it.
		/// </summary>
		private void PopExecuteAndClearEvent()
		{
			lock (this._events)
			{
				// A timer callback can run after a previous callback has already emptied the
				// stack, so an empty stack is skipped.
				if (this._events.Count > 0)
				{
					// pop the most recent event which has sufficient age to trigger the handler
					FileSystemEventDamperArgs args = (FileSystemEventDamperArgs) this._events.Pop();
					if (args!= null)
					{
						// fire the actual event now.
						this._handler.Invoke(args.Sender,args.Args);
						// loose everything else we accumulated ion this timeframe
						this._events.Clear();
					}
				}
            }
		}

		/// <summary>
		/// Actual timer [callback wrapper of the TimerProc]
		/// </summary>
		/// <param name="o">arg0 to the callback we provided, state object</param>
		private void TimerFired(object o)
		{
			//loose the timer first so a later event starts a new window
			DestroyTimer();
			//figure out which event to fire
			PopExecuteAndClearEvent();
		}
		
		/// <summary>
		/// Why not use the old metastyle since we are emulating it.
		/// </summary>
		private class FileSystemEventDamperArgs
		{
			internal object Sender;
			internal FileSystemEventArgs Args;

			internal FileSystemEventDamperArgs(object o, FileSystemEventArgs args)
			{
				this.Sender = o;
				this.Args = args;
			}
		}
	}
}
