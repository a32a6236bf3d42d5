// Stand-in for the Office tools runtime's ServerDocument, which attaches a customization (an add-in's
// deployment manifest and solution id) to an Office document. This one keeps it as "<manifest>|<solution id>"
// in the document's custom property _AssemblyLocation, the property 068's DocumentHelper reads.
using System;
using System.Linq;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;

namespace Microsoft.VisualStudio.Tools.Applications
{
	public sealed class ServerDocument : IDisposable
	{
		private const string LocationProperty = "_AssemblyLocation";
		private const string FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

		private readonly string documentPath;
		private string solutionId;

		public ServerDocument(string documentPath)
		{
			this.documentPath = documentPath;
			string location = Read(documentPath);
			if (location == null)
				throw new InvalidOperationException("The document has no customization: " + documentPath);
			int bar = location.IndexOf('|');
			DeploymentManifestUrl = new Uri(bar < 0 ? location : location.Substring(0, bar), UriKind.RelativeOrAbsolute);
			solutionId = bar < 0 ? "" : location.Substring(bar);
		}

		public Uri DeploymentManifestUrl { get; set; }

		public void Save()
		{
			Write(documentPath, DeploymentManifestUrl.OriginalString + solutionId);
		}

		/// <summary>
		/// This does nothing, because each read and write opens and closes the file itself, whereas
		/// the real ServerDocument keeps the document open until it is disposed.
		/// </summary>
		public void Dispose()
		{
		}

		public static bool IsCustomized(string documentPath)
		{
			return Read(documentPath) != null;
		}

		public static void AddCustomization(string documentPath, string assemblyName, Guid solutionId, Uri deploymentManifestLocation, bool makePathsRelative, out string[] nonpublicCachedDataMembers)
		{
			if (IsCustomized(documentPath))
				throw new InvalidOperationException("The document is already customized: " + documentPath);
			// The assemblyName and makePathsRelative arguments are ignored and no cached data
			// members are ever reported, unlike the real method, which uses both arguments.
			Write(documentPath, deploymentManifestLocation.OriginalString + "|" + solutionId.ToString());
			nonpublicCachedDataMembers = new string[0];
		}

		public static void RemoveCustomization(string documentPath)
		{
			using (WordprocessingDocument document = WordprocessingDocument.Open(documentPath, true))
			{
				CustomFilePropertiesPart part = document.CustomFilePropertiesPart;
				CustomDocumentProperty property = part == null ? null : Find(part);
				if (property == null)
					throw new InvalidOperationException("The document has no customization: " + documentPath);
				property.Remove();
				part.Properties.Save();
			}
		}

		private static CustomDocumentProperty Find(CustomFilePropertiesPart part)
		{
			return part.Properties == null ? null : part.Properties.Elements<CustomDocumentProperty>().FirstOrDefault(p => p.Name == LocationProperty);
		}

		private static string Read(string documentPath)
		{
			// Only Word packages open here, while the real class also handles Excel workbooks.
			using (WordprocessingDocument document = WordprocessingDocument.Open(documentPath, false))
			{
				CustomFilePropertiesPart part = document.CustomFilePropertiesPart;
				CustomDocumentProperty property = part == null ? null : Find(part);
				return property == null ? null : property.InnerText;
			}
		}

		private static void Write(string documentPath, string value)
		{
			using (WordprocessingDocument document = WordprocessingDocument.Open(documentPath, true))
			{
				CustomFilePropertiesPart part = document.CustomFilePropertiesPart ?? document.AddCustomFilePropertiesPart();
				if (part.Properties == null)
					part.Properties = new Properties();
				CustomDocumentProperty property = Find(part);
				if (property == null)
				{
					int id = part.Properties.Elements<CustomDocumentProperty>().Select(p => p.PropertyId.Value).DefaultIfEmpty(1).Max() + 1;
					property = new CustomDocumentProperty { FormatId = FormatId, PropertyId = id, Name = LocationProperty };
					part.Properties.AppendChild(property);
				}
				property.RemoveAllChildren();
				property.AppendChild(new VTLPWSTR(value));
				part.Properties.Save();
			}
		}
	}
}
