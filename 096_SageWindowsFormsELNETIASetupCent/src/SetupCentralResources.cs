/*
 * Supplies Setup Central's shared visuals and text: embedded GIF images and a dashed pen, fixed
 * colors, localized strings from the StringTable resources, and texts looked up in
 * SetupCentralInfo.xml through a TextService. Each image or pen is created on first access and
 * recorded in _itemsToDispose, so Dispose releases what was created.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	public class SetupCentralResources :IDisposable
	{
		#region Construction, initialization, disposal

		public SetupCentralResources()
		{
		}

		/// <summary>
		/// The finalizer passes false, which releases nothing; the images and pen are freed only by
		/// an explicit Dispose.
		/// </summary>
		~SetupCentralResources()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				foreach (IDisposable item in _itemsToDispose)
				{
					item.Dispose();
				}
			}
		}

		#endregion

		#region Properties

		public Image CompletetedTaskImage
		{
			get
			{
				if (_taskCompletedImage == null)
				{
					_taskCompletedImage = _LoadImage("Sage.Windows.Forms.ELNETIA.SetupCentral.Resources.CheckMark.gif");
					_itemsToDispose.Add(_taskCompletedImage);
				}
				return _taskCompletedImage;
			}
		}

		public Image ChecklistImage
		{
			get
			{
				if (_checklistImage == null)
				{
					_checklistImage = _LoadImage("Sage.Windows.Forms.ELNETIA.SetupCentral.Resources.CheckList.gif");
					_itemsToDispose.Add(_checklistImage);
				}
				return _checklistImage;
			}
		}

		public Image ModerateCommitmentImage
		{
			get
			{
				if (_moderateTimeCommitmentImage == null)
				{
					_moderateTimeCommitmentImage = _LoadImage("Sage.Windows.Forms.ELNETIA.SetupCentral.Resources.SmallCommit.gif");
					_itemsToDispose.Add(_moderateTimeCommitmentImage);
				}
				return _moderateTimeCommitmentImage;
			}
		}

		public Image LargeCommitmentImage
		{
			get
			{
				if (_largeTimeCommitmentImage == null)
				{
					_largeTimeCommitmentImage = _LoadImage("Sage.Windows.Forms.ELNETIA.SetupCentral.Resources.BigCommit.gif");
					_itemsToDispose.Add(_largeTimeCommitmentImage);
				}
				return _largeTimeCommitmentImage;
			}
		}

		public Pen DashedLinePen
		{
			get
			{
				if (_dashedLinePen == null)
				{
					// Drawn in GridLineColor, the same value as ForeColor, with a width of 1.
					_dashedLinePen = new Pen(SetupCentralResources.GridLineColor, 1);
					_dashedLinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					_itemsToDispose.Add(_dashedLinePen);
				}
				return _dashedLinePen;
			}
		}

		/// <summary>
		/// Grid lines and default links both return ForeColor, so changing ForeColor changes both.
		/// </summary>
		public static Color GridLineColor
		{
			get {return SetupCentralResources.ForeColor;}
		}

		public static Color LinkDefaultColor 
		{
			get {return SetupCentralResources.ForeColor;}
		}

		public static Color LinkHoverColor
		{
            get { return Color.FromArgb(126, 163, 0); }
		}

		public static Color LinkDisabledColor
		{
            get { return Color.FromArgb(212, 205, 197); }
		}

		public static Color ForeColor
		{
            get { return Color.FromArgb(65, 57, 50); }
		}

		/// Utility method returns localized string when given an id into our resources
		public string GetString(string id)
		{
			return Resources.GetString(id);
		}

		/// <summary>
		/// Returns an empty string when no supporting files folder is configured; otherwise returns
		/// the text found at the given XPath.
		/// </summary>
		public string GetText(string xPath)
		{
			string strText = "";

			if (TextService != null)
			{
				strText = TextService.GetText(xPath);
			}

			return strText;
		}

		#endregion // Properties

		#region Private utilities

		/// <summary>
		/// Returns null when the named resource is not embedded in this assembly.
		/// </summary>
		private static Image _LoadImage(string resourceName)
		{
			Image image = null;

			Assembly thisAssembly = Assembly.GetExecutingAssembly();
			if (thisAssembly != null)
			{
				Stream stream = thisAssembly.GetManifestResourceStream(resourceName);
				if (stream != null)
				{
					image = Image.FromStream(stream);
				}
			}

			return image;
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Created on the first string lookup and reused afterwards; it reads the StringTable
		/// resources of this assembly.
		/// </summary>
		private ResourceManager Resources
		{
			get
			{
				if (_resources == null)
				{
					_resources = new ResourceManager("Sage.Windows.Forms.ELNETIA.SetupCentral.Resources.StringTable", Assembly.GetExecutingAssembly());
				}

				return _resources;
			}
		}

		/// <summary>
		/// Built once the supporting files folder is known, from SetupCentralInfo.xml in that
		/// folder. While the folder is empty or null the field stays null, and the check is
		/// repeated on each access.
		/// </summary>
		private TextService TextService
		{
			get
			{
				if (_textService == null)
				{
					if (string.IsNullOrEmpty(ConfigurationService.SetupCentralSupportingFilesFolder) == false)
					{
						_textService = new TextService(Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "SetupCentralInfo.xml"));
					}
				}

				return _textService;
			}
		}

		#endregion

		#region Fields

		/// <summary>
		/// Collects every image and pen created by the properties so that Dispose can free them
		/// together.
		/// </summary>
		ArrayList _itemsToDispose			= new ArrayList();
		Image		_taskCompletedImage		= null;
		Image     _checklistImage         = null;
		Image     _moderateTimeCommitmentImage = null;
		Image		_largeTimeCommitmentImage	= null;
		Pen	      _dashedLinePen          = null;
		ResourceManager _resources			= null;
		TextService _textService			= null;

		#endregion // Fields
	}
}
