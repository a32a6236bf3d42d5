/*
 * Gives the plugin's tooltip text from the embedded Resources resource through a shared
 * ResourceManager, looked up on each get in Culture, or the current UI culture when Culture is
 * null.
 */
using System.Globalization;
using System.Resources;

namespace VelreLor.WordDocumentPlugin.Properties
{
	/// <summary>
	/// The strings in Resources.resx.
	/// </summary>
	internal static class Resources
	{
		private static readonly ResourceManager resourceManager = new ResourceManager("VelreLor.WordDocumentPlugin.Properties.Resources", typeof(Resources).Assembly);

		internal static CultureInfo Culture { get; set; }

		internal static string DisabledUntilTableFilenameSelectedTooltipText
		{
			get { return resourceManager.GetString("DisabledUntilTableFilenameSelectedTooltipText", Culture); }
		}
	}
}
