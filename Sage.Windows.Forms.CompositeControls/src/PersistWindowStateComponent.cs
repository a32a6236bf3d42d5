using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// Remembers where a form was and how big it was: the state is saved for the user when the
	/// form closes and put back when it next loads.
	/// </summary>
	public class PersistWindowStateComponent : Component
	{
		private Form _form;

		public PersistWindowStateComponent(IContainer container)
		{
			container.Add(this);
		}

		public bool PersistenceEnabled { get; set; }
		public string SettingsFileName { get; set; }
		public string SettingsFolderName { get; set; }

		public Form Form
		{
			get { return _form; }
			set
			{
				if (_form != null)
				{
					_form.Load -= OnFormLoad;
					_form.FormClosing -= OnFormClosing;
				}
				_form = value;
				if (_form != null)
				{
					_form.Load += OnFormLoad;
					_form.FormClosing += OnFormClosing;
				}
			}
		}

		/// <summary>The file, in the user's application data, that holds the state.</summary>
		private string SettingsFile
		{
			get
			{
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sage", SettingsFolderName ?? "");
				return Path.Combine(folder, SettingsFileName + ".xml");
			}
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			if (!PersistenceEnabled || !File.Exists(SettingsFile))
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(SettingsFile);
			XmlElement state = doc.DocumentElement;
			Rectangle bounds = new Rectangle(
				int.Parse(state.GetAttribute("Left")), int.Parse(state.GetAttribute("Top")),
				int.Parse(state.GetAttribute("Width")), int.Parse(state.GetAttribute("Height")));
			// A window saved on a screen that is no longer there keeps its own place.
			if (Screen.AllScreens.Length > 0 && Array.Exists(Screen.AllScreens, s => s.WorkingArea.IntersectsWith(bounds)))
			{
				_form.StartPosition = FormStartPosition.Manual;
				_form.Bounds = bounds;
			}
			_form.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), state.GetAttribute("WindowState"));
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			if (!PersistenceEnabled)
			{
				return;
			}
			Rectangle bounds = _form.WindowState == FormWindowState.Normal ? _form.Bounds : _form.RestoreBounds;
			Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
			XmlDocument doc = new XmlDocument();
			XmlElement state = doc.CreateElement("WindowState");
			state.SetAttribute("Left", bounds.Left.ToString());
			state.SetAttribute("Top", bounds.Top.ToString());
			state.SetAttribute("Width", bounds.Width.ToString());
			state.SetAttribute("Height", bounds.Height.ToString());
			state.SetAttribute("WindowState", (_form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : _form.WindowState).ToString());
			doc.AppendChild(state);
			doc.Save(SettingsFile);
		}
	}
}
