/*
 * Gives typed access to the control's localized strings and its Refresh image, each looked up by
 * name under Culture.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Sage.Windows.Forms.DataMaintenanceControl.Properties
{
	/// <summary>The strings and images of the data-maintenance control (Properties/Resources.resx).</summary>
	internal static class Resources
	{
		private static ResourceManager _resourceManager;

		internal static ResourceManager ResourceManager
		{
			// Created on first read and reused afterwards. The base name must match the embedded
			// resource, or every lookup throws MissingManifestResourceException.
			get { return _resourceManager ?? (_resourceManager = new ResourceManager("Sage.Windows.Forms.DataMaintenanceControl.Properties.Resources", typeof(Resources).Assembly)); }
		}

		/// <summary>
		/// Null means each lookup uses the current UI culture.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		internal static string TIMESTAMP
		{
			get { return ResourceManager.GetString("TIMESTAMP", Culture); }
		}

		internal static string RefreshButtonText
		{
			get { return ResourceManager.GetString("RefreshButtonText", Culture); }
		}

		internal static string SelectAllText
		{
			get { return ResourceManager.GetString("SelectAllText", Culture); }
		}

		internal static string SelectNoneText
		{
			get { return ResourceManager.GetString("SelectNoneText", Culture); }
		}

		internal static Bitmap Refresh
		{
			// GetObject gives null for a missing name, and the cast then yields null.
			get { return (Bitmap)ResourceManager.GetObject("Refresh", Culture); }
		}
	}
}
