using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Sage.MINOVIO.Core
{
	/// <summary>
	/// Window functions for the windows of this process, done through Windows Forms so that they work wherever it
	/// runs: registered message numbers, messages sent or posted to a window's WndProc on its own thread, the
	/// window's long values and bringing it to the front. A handle that is no window of this process gets
	/// nothing (false, 0).
	/// </summary>
	public static class NativeFunctions
	{
		/// <summary>Registered messages are numbered from here, as Windows numbers them.</summary>
		private const int FIRST_REGISTERED_MESSAGE = 0xC000;

		private static readonly Dictionary<string, int> _registeredMessages = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private static readonly Dictionary<IntPtr, Dictionary<int, uint>> _windowLongs = new Dictionary<IntPtr, Dictionary<int, uint>>();
		private static readonly MethodInfo _wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>The same number for the same name, for the life of the process.</summary>
		public static int RegisterWindowMessage(string messageName)
		{
			lock (_registeredMessages)
			{
				int message;
				if (!_registeredMessages.TryGetValue(messageName, out message))
				{
					message = FIRST_REGISTERED_MESSAGE + _registeredMessages.Count;
					_registeredMessages[messageName] = message;
				}
				return message;
			}
		}

		/// <summary>Runs the window's WndProc with the message on the window's thread and waits for it.</summary>
		public static int SendMessage(IntPtr windowHandle, uint message, int wParam, int lParam)
		{
			Control window = Control.FromHandle(windowHandle);
			if (window == null)
				return 0;
			Message m = Message.Create(windowHandle, (int)message, (IntPtr)wParam, (IntPtr)lParam);
			window.Invoke(new Action(() => Deliver(window, ref m)));
			return (int)m.Result;
		}

		/// <summary>Queues the message for the window's WndProc on the window's thread.</summary>
		public static bool PostMessage(IntPtr windowHandle, uint message, int wParam, int lParam)
		{
			Control window = Control.FromHandle(windowHandle);
			if (window == null)
				return false;
			window.BeginInvoke(new Action(() =>
			{
				Message m = Message.Create(windowHandle, (int)message, (IntPtr)wParam, (IntPtr)lParam);
				Deliver(window, ref m);
			}));
			return true;
		}

		private static void Deliver(Control window, ref Message message)
		{
			object[] arguments = { message };
			_wndProc.Invoke(window, arguments);
			message = (Message)arguments[0];
		}

		public static uint GetWindowLong(IntPtr windowHandle, int index)
		{
			lock (_windowLongs)
			{
				Dictionary<int, uint> values;
				uint value;
				return _windowLongs.TryGetValue(windowHandle, out values) && values.TryGetValue(index, out value) ? value : 0;
			}
		}

		/// <summary>Sets the value and gives the one before.</summary>
		public static uint SetWindowLong(IntPtr windowHandle, int index, uint newValue)
		{
			lock (_windowLongs)
			{
				uint previous = GetWindowLong(windowHandle, index);
				Dictionary<int, uint> values;
				if (!_windowLongs.TryGetValue(windowHandle, out values))
					_windowLongs[windowHandle] = values = new Dictionary<int, uint>();
				values[index] = newValue;
				return previous;
			}
		}

		public static bool SetForegroundWindow(IntPtr windowHandle)
		{
			Form form = Control.FromHandle(windowHandle) as Form;
			if (form == null)
				return false;
			form.Activate();
			return true;
		}
	}
}
