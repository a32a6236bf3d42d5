using System.Drawing;
using System.Resources;

namespace Sage.Activation
{
	/// <summary>
	/// Reads images from an assembly named as for <see cref="TypeFactory"/> (name and codebase).
	/// </summary>
	public static class ResourceFactory
	{
		/// <summary>
		/// The bitmap of the manifest resource <paramref name="resourceName"/>.
		/// </summary>
		public static Bitmap GetEmbeddedBitmap(string assemblyName, string codebase, string resourceName)
		{
			return new Bitmap(TypeFactory.LoadAssembly(assemblyName, codebase).GetManifestResourceStream(resourceName));
		}

		/// <summary>
		/// The bitmap <paramref name="resourceName"/> of the resources <paramref name="baseName"/>.
		/// </summary>
		public static Bitmap GetResourceBitmap(string assemblyName, string codebase, string baseName, string resourceName)
		{
			return (Bitmap)new ResourceManager(baseName, TypeFactory.LoadAssembly(assemblyName, codebase)).GetObject(resourceName);
		}
	}
}
