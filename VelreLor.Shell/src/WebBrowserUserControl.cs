using System;
using System.Windows.Controls;
using System.Xml;
using Sage.UI.AppShell;

namespace VelreLor.Shell
{
	/// <summary>
	/// A web browser for a shell content window: it opens at the initial URL (the home URL when
	/// there is none), and reports its page as settings (the page title as DocumentTitle, the page address in XML).
	/// </summary>
	public class WebBrowserUserControl : UserControl, IDisposable
	{
		private readonly WebBrowser _browser = new WebBrowser();
		public WebBrowserUserControl(string initialUrl, string homeUrl)
		{
			Content = _browser;
			_browser.Navigated += (sender, e) => OnSettingsChanged();
			Navigate(string.IsNullOrEmpty(initialUrl) ? homeUrl : initialUrl);
			IsUsable = true;
		}

		public event EventHandler<SettingsChangedEventArguments> SettingsChanged;

		public bool IsUsable { get; set; }

		public bool IsActive { get; set; }

		public string DocumentTitle { get; set; }

		/// <summary>The settings: &lt;WebBrowser URL="..."/&gt;. Setting it opens that URL.</summary>
		public string XML
		{
			get
			{
				XmlDocument document = new XmlDocument();
				XmlElement element = document.CreateElement("WebBrowser");
				element.SetAttribute("URL", _browser.Source == null ? string.Empty : _browser.Source.OriginalString);
				document.AppendChild(element);
				return document.OuterXml;
			}
			set
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml(value);
				Navigate(document.DocumentElement.GetAttribute("URL"));
			}
		}

		public void Dispose()
		{
			_browser.Dispose();
		}

		private void Navigate(string url)
		{
			if (!string.IsNullOrEmpty(url))
			{
				_browser.Navigate(url);
			}
		}

		private void OnSettingsChanged()
		{
			object document = _browser.Document;
			DocumentTitle = document == null ? null
				: (string)document.GetType().InvokeMember("title", System.Reflection.BindingFlags.GetProperty, null, document, null);
			EventHandler<SettingsChangedEventArguments> handler = SettingsChanged;
			if (handler != null)
			{
				handler(this, new SettingsChangedEventArguments());
			}
		}
	}
}
