using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using System.IO;
using System.Xml;


namespace JallaNor.WordDocumentAddinSupport.Extensions
{
   /// <summary>
   /// Extensions and extension methods
   /// </summary>
   public static class LocalExtensions
   {
      #region IEnumerable extensions

      /// <summary>
      /// Concatenates a delegate on each member of a collection and then concatenates it to the common text
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <param name="source"></param>
      /// <param name="func"></param>
      /// <returns></returns>
      public static string StringConcatenate<T>(this IEnumerable<T> source, Func<T, string> func)
      {
         // Calls func once per element, in enumeration order. An empty source gives an empty
         // string.
         StringBuilder strBuilder = new StringBuilder();

         foreach (T element in source)
         {
            strBuilder.Append(func(element));
         }

         return strBuilder.ToString();
      }

      /// <summary>
      /// Concatenates each string in a collection
      /// </summary>
      /// <param name="source"></param>
      /// <returns></returns>
      public static string StringConcatenate(this IEnumerable<string> source)
      {
         StringBuilder strBuilder = new StringBuilder();

         foreach (string strElement in source)
         {
            strBuilder.Append(strElement);
         }

         return strBuilder.ToString();
      }

      #endregion


      #region DocumentFormat.OpenXml extensions

      /// <summary>
      /// Creates an XDocument out of the part. The XDocument is cached as an annotation on the part
      /// and returned on later calls.
      /// </summary>
      /// <param name="part"></param>
      /// <returns></returns>
      public static XDocument GetXDocument(this OpenXmlPart part)
      {
         // The cached XDocument is reused, so edits made to it are seen by every later caller for
         // this part until the part is written back.
         XDocument xDoc = part.Annotation<XDocument>();

         if (xDoc != null)
         {
            return xDoc;
         }

         // Loads the part once, then stores it as an annotation so later calls skip the reparse.
         using (Stream partStream = part.GetStream())
         using (StreamReader partStreamReader = new StreamReader(partStream))
         using (XmlReader partXmlReader = XmlReader.Create(partStreamReader))
         {
            xDoc = XDocument.Load(partXmlReader);
         }

         part.AddAnnotation(xDoc);

         return xDoc;
      }

      #endregion

      #region string extensions

      /// <summary>
      /// Extracts the extension from a filename or registry file attribute
      /// that may be specified in a few formats.
      /// 1. "short"
      /// 2. "short extra"
      /// 3. "short extra extra2"
      /// 4. "filename.ext"
      /// 5. "filename.ext extra"
      /// 
      /// This method return the short, in all cases for 1-3 above, but
      /// returns ext for 4-5, which is expected to be the case when the string 
      /// supplied is a filename
      /// </summary>
      /// <param name="strFilename"></param>
      /// <returns></returns>
      public static string GetExtension(this string strFilename)
      {
         // Text with no dot gives its first word, for example "short extra" gives "short". With
         // a dot, Path.GetExtension takes the text after the last dot and its first word is kept,
         // for example "a.doc x" gives "doc".
         if (strFilename.IndexOf('.') == -1)
         {
            return strFilename.Split(' ')[0];
         }
         return Path.GetExtension(strFilename).TrimStart(new char[] { '.' }).Split(' ')[0];
      }

      /// <summary>
      /// Converts space delimited strings to make each word and each word with an upper
      /// case first letter (e.g. 'ID card' would become 'ID Card')
      /// </summary>
      /// <param name="strSource">The string to extend</param>
      /// <returns>The extended string</returns>
      public static string ToInitialUpperCase(this string strSource)
      {
         // Only spaces are trimmed, not tabs. Input that is all spaces returns an empty string.
         strSource = strSource.TrimStart(' ').TrimEnd(' ');

         if (string.IsNullOrEmpty(strSource))
         {
            return "";
         }

         string strResult = "";
         // Two spaces in a row are treated as one; empty words are dropped.
         string[] arrStrings = strSource.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
         bool bFirstWord = true;

         foreach (string strCurrentString in arrStrings)
         {
            if (!bFirstWord)
            {
               strResult += " ";
            }

            // Only the first letter is raised; the rest of the word is kept as is, so "mIXed"
            // becomes "MIXed".
            string strCurrentStringRemainder = strCurrentString.Length >= 2 ? strCurrentString.Substring(1) : "";
            string strUpperCaseCurrentString = strCurrentString.Substring(0, 1).ToUpper() + strCurrentStringRemainder;

            // "id" and "co" are written in full capitals whatever their case, for example "ID
            // card" becomes "ID Card".
            if (strUpperCaseCurrentString.ToLower() == "id")
            {
               strUpperCaseCurrentString = "ID";
            }
            else if (strUpperCaseCurrentString.ToLower() == "co")
            {
               strUpperCaseCurrentString = "CO";
            }

            strResult += strUpperCaseCurrentString;

            bFirstWord = false;
         }

         return strResult;
      }
      #endregion


      /// <summary>
      /// Gets the boolean value of an attribute if present and If not present, or non-boolean assumes false.
      /// And special cases single element being null assumes false.
      /// </summary>
      /// <param name="element"></param>
      /// <param name="strAttributeName"></param>
      /// <returns></returns>
      public static bool GetAttributeBooleanValue(this XElement element, string strAttributeName)
      {
         // A null element, a missing attribute, and any value other than lower-case "true" all
         // give false.
         if (element == null)
         {
            return false;
         }
         XAttribute attrib = element.Attribute(strAttributeName);
         if (attrib == null)
         {
            return false;
         }

         return attrib.Value == "true";
      }

   }
}
