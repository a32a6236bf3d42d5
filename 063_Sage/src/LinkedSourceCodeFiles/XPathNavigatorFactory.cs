using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Sage.LinkedSourceCodeFiles
{
  internal static class XPathNavigatorFactory
  {
    /// <summary>
    /// One document, &lt;XPathNavigatorFactory_Root&gt;, holding the document element of each encrypted XML
    /// file of <paramref name="folderPath"/> that matches <paramref name="searchPattern"/>, in name order.
    /// </summary>
    public static XPathNavigator CreateFromFolderPath(string folderPath, string searchPattern, string cryptoAlgorithmName, byte[] key, byte[] initVector)
    {
      XmlDocument document = new XmlDocument();
      document.LoadXml("<XPathNavigatorFactory_Root />");
      string[] files = Directory.GetFiles(folderPath, searchPattern);
      System.Array.Sort(files, System.StringComparer.OrdinalIgnoreCase);
      foreach (string file in files)
      {
        XmlDocument part = CryptoXmlSerializer.DecryptBinaryFileToXmlDocument(file, cryptoAlgorithmName, key, initVector);
        document.DocumentElement.AppendChild(document.ImportNode(part.DocumentElement, true));
      }
      return document.CreateNavigator();
    }
  }
}
