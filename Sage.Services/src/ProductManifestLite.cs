using Sage.Configuration;

namespace Sage.Services
{
	/// <summary>
	/// The installed products' versions, kept in the keyed value set Registry\ProductManifest\{product}.xml
	/// under the application data folder (see DataRegistry): the section is the suite version, the key the
	/// application code, the value its version.
	/// </summary>
	public class ProductManifestLite
	{
		/// <summary>The application's version in that suite, or null when it is not installed.</summary>
		public string GetProductVersion(string productName, string suiteVersion, string applicationCode)
		{
			return DataRegistry.CreateKeyedValueSet(DataScope.Global, "ProductManifest", productName).GetValue(suiteVersion, applicationCode);
		}
	}
}
