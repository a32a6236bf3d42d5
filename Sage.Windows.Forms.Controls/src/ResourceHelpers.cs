using System.Drawing;
using System.IO;
using System.Reflection;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>Reads images that an assembly embeds as manifest resources.</summary>
	public static class ResourceHelpers
	{
		/// <summary>The image embedded under resourceName, or null when the assembly has none.</summary>
		public static Image LoadImageFromResource(Assembly assembly, string resourceName)
		{
			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			{
				if (stream == null)
					return null;
				// The image keeps its stream open, so it is made from a copy the image owns.
				MemoryStream copy = new MemoryStream();
				stream.CopyTo(copy);
				copy.Position = 0;
				return Image.FromStream(copy);
			}
		}
	}
}
