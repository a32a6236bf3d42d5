using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Sage.MINOVIO.Core.Utilities.RememberFormPosition
{
	/// <summary>
	/// Remembers where a form was: when the form closes its bounds are kept in the user's registry
	/// (Software\Sage\MINOVIO\FormPositions, value named StorageName, or the form's type when that is empty),
	/// and when it loads again they are put back.
	/// </summary>
	public class RememberFormPosition : Component, ISupportInitialize
	{
		private const string KEY = @"Software\Sage\MINOVIO\FormPositions";

		public RememberFormPosition()
		{
		}

		public RememberFormPosition(IContainer container)
		{
			container.Add(this);
		}

		public Form Form { get; set; }

		public string StorageName { get; set; }

		private string ValueName
		{
			get { return string.IsNullOrEmpty(StorageName) ? Form.GetType().FullName : StorageName; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (Form == null)
				return;
			Form.Load += delegate { Restore(); };
			Form.FormClosing += delegate { Save(); };
		}

		private void Restore()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY))
			{
				string[] bounds = key == null ? null : (key.GetValue(ValueName) as string ?? "").Split(',');
				int left, top, width, height;
				if (bounds != null && bounds.Length == 4 && int.TryParse(bounds[0], out left) && int.TryParse(bounds[1], out top)
					&& int.TryParse(bounds[2], out width) && int.TryParse(bounds[3], out height))
				{
					Form.StartPosition = FormStartPosition.Manual;
					Form.SetBounds(left, top, width, height);
				}
			}
		}

		private void Save()
		{
			if (Form.WindowState != FormWindowState.Normal)
				return;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
			{
				key.SetValue(ValueName, string.Format("{0},{1},{2},{3}", Form.Left, Form.Top, Form.Width, Form.Height));
			}
		}
	}
}
