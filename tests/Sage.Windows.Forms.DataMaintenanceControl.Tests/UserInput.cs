using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.DataMaintenanceControl.Tests
{
	/// <summary>
	/// A user's clicks and keys under Xvfb: the window gets the X focus (as a window manager gives it),
	/// and the mouse buttons and keys come as the X server's events, handled in the message loop.
	/// </summary>
	internal static class UserInput
	{
		/// <summary>An X button or key event (XButtonEvent, XKeyEvent): detail is the button or the key code.</summary>
		[StructLayout(LayoutKind.Sequential, Size = 192)]
		private struct XInputEvent
		{
			public int type;
			public IntPtr serial;
			public int send_event;
			public IntPtr display;
			public IntPtr window;
			public IntPtr root;
			public IntPtr subwindow;
			public IntPtr time;
			public int x, y, x_root, y_root;
			public uint state;
			public uint detail;
			public int same_screen;
		}

		[DllImport("libX11")]
		private static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11")]
		private static extern int XCloseDisplay(IntPtr display);

		[DllImport("libX11")]
		private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

		[DllImport("libX11")]
		private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XInputEvent e);

		[DllImport("libX11")]
		private static extern IntPtr XStringToKeysym(string name);

		[DllImport("libX11")]
		private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);

		/// <summary>Makes the form's window the one that has the keyboard.</summary>
		public static void Activate(Form form)
		{
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
			XCloseDisplay(display);
			Pump();
		}

		private const int KeyPress = 2, KeyRelease = 3, ButtonPress = 4, ButtonRelease = 5;

		/// <summary>Clicks the grid's cell at a grid row (1 and up) in the named column.</summary>
		public static void Click(GridDataBoundGrid grid, int rowIndex, string column)
		{
			DataGridView view = (DataGridView)grid.Controls[0];
			System.Drawing.Rectangle cell = view.GetCellDisplayRectangle(view.Columns[column].Index, rowIndex - 1, false);
			Click(view, new System.Drawing.Point(cell.X + 5, cell.Y + 5));
		}

		/// <summary>Clicks the control at a point of its client area.</summary>
		public static void Click(Control control, System.Drawing.Point point)
		{
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			Send(display, control.Handle, ButtonPress, 1, 0, point.X, point.Y);
			Send(display, control.Handle, ButtonRelease, 1, 0, point.X, point.Y);
			XCloseDisplay(display);
			Pump();
		}

		/// <summary>Presses keys in the form: each stroke a key's X name ("F2", "Return"), "ctrl+" one, or a character.</summary>
		public static void Keys(Form form, params string[] strokes)
		{
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			foreach (string stroke in strokes)
			{
				bool ctrl = stroke.StartsWith("ctrl+");
				string key = ctrl ? stroke.Substring(5) : stroke == " " ? "space" : stroke;
				string held = ctrl ? "Control_L" : key.Length == 1 && char.IsUpper(key[0]) ? "Shift_L" : null;
				uint state = ctrl ? 4u : held != null ? 1u : 0u;
				if (held != null)
					Send(display, form.Handle, KeyPress, XKeysymToKeycode(display, XStringToKeysym(held)), 0, 0, 0);
				uint code = XKeysymToKeycode(display, XStringToKeysym(key));
				Send(display, form.Handle, KeyPress, code, state, 0, 0);
				Send(display, form.Handle, KeyRelease, code, state, 0, 0);
				if (held != null)
					Send(display, form.Handle, KeyRelease, XKeysymToKeycode(display, XStringToKeysym(held)), state, 0, 0);
			}
			XCloseDisplay(display);
			Pump();
		}

		/// <summary>Presses the keys that type <paramref name="text"/>.</summary>
		public static void Type(Form form, string text)
		{
			Keys(form, Array.ConvertAll(text.ToCharArray(), c => c.ToString()));
		}

		private static void Send(IntPtr display, IntPtr window, int type, uint detail, uint state, int x, int y)
		{
			XInputEvent e = new XInputEvent { type = type, display = display, window = window, x = x, y = y, detail = detail, state = state, same_screen = 1 };
			// The event masks of KeyPress, KeyRelease, ButtonPress and ButtonRelease are 1, 2, 4 and 8.
			XSendEvent(display, window, false, (IntPtr)(1 << (type - KeyPress)), ref e);
		}

		/// <summary>
		/// Runs the message loop a moment, as the program's own does (Application.DoEvents leaves out the
		/// key pre-processing that gives Enter to the grid).
		/// </summary>
		private static void Pump()
		{
			ApplicationContext loop = new ApplicationContext();
			Timer stop = new Timer { Interval = 300 };
			stop.Tick += delegate
			{
				stop.Dispose();
				loop.ExitThread();
			};
			stop.Start();
			Application.Run(loop);
		}
	}
}
