using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A block of on-screen text for a page: an optional title and icon beside text that comes
	/// from a string, from rich text or from an HTML file.
	/// </summary>
	public class OnScreenTextControl : UserControl
	{
		private readonly Label lblTitle = new Label();
		private readonly PictureBox picLeft = new PictureBox();
		private readonly Panel pnlRight = new Panel();
		private readonly RichTextBox rtbText = new RichTextBox();
		private string _sStaticText;
		private StringCollection _textSources;

		public OnScreenTextControl()
		{
			lblTitle.Dock = DockStyle.Top;
			lblTitle.Font = new Font("Arial", 9F, FontStyle.Bold);
			lblTitle.Height = 20;
			picLeft.Dock = DockStyle.Left;
			picLeft.Width = 32;
			picLeft.SizeMode = PictureBoxSizeMode.CenterImage;
			pnlRight.Dock = DockStyle.Right;
			pnlRight.Visible = false;
			rtbText.Dock = DockStyle.Fill;
			rtbText.ReadOnly = true;
			rtbText.BorderStyle = BorderStyle.None;
			rtbText.BackColor = SystemColors.Window;
			Controls.Add(rtbText);
			Controls.Add(pnlRight);
			Controls.Add(picLeft);
			Controls.Add(lblTitle);
		}

		/// <summary>True when the text comes from an HTML file rather than from a string.</summary>
		public bool BrowserMode { get; set; }

		public bool ControlHasBorder
		{
			get { return BorderStyle != BorderStyle.None; }
			set { BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
		}

		public string InfoTipTitle
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}

		public bool ShowTitle
		{
			get { return lblTitle.Visible; }
			set { lblTitle.Visible = value; }
		}

		public bool ShowLeftImage
		{
			get { return picLeft.Visible; }
			set { picLeft.Visible = value; }
		}

		public bool ShowRightImage
		{
			get { return pnlRight.Visible; }
			set { pnlRight.Visible = value; }
		}

		public int RightImageWidth
		{
			get { return pnlRight.Width; }
			set { pnlRight.Width = value; }
		}

		/// <summary>Plain text to show; null shows nothing.</summary>
		public string StaticTextSource
		{
			get { return _sStaticText; }
			set
			{
				_sStaticText = value;
				rtbText.Text = value ?? "";
			}
		}

		/// <summary>Several texts, shown one a paragraph.</summary>
		public StringCollection TextSourceColection
		{
			get { return _textSources; }
			set
			{
				_textSources = value;
				if (value != null)
				{
					string[] texts = new string[value.Count];
					value.CopyTo(texts, 0);
					rtbText.Text = string.Join(Environment.NewLine + Environment.NewLine, texts);
				}
			}
		}

		public void SetLeftImage(DataEntryTipType type)
		{
			picLeft.Image = TipAppearance.Icon(type);
		}

		public void SetRtfText(string rtf)
		{
			rtbText.Rtf = rtf;
		}

		/// <summary>Shows the text of an HTML file; a file that isn't there shows nothing.</summary>
		public void SetHtmlFileSource(string path)
		{
			string text = File.Exists(path) ? File.ReadAllText(path) : "";
			text = Regex.Replace(text, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			text = Regex.Replace(text, @"<(br|/p|/div|/li|/h\d)[^>]*>", Environment.NewLine, RegexOptions.IgnoreCase);
			text = System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", ""));
			rtbText.Text = Regex.Replace(text, @"[ \t]+", " ").Trim();
		}
	}
}
