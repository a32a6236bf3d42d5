/*
 * Turns an XML string with a Fields root element into a list of Field objects, one for each
 * repeated Field element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace JallaNor.WordDocumentAddinSupport.Business_Objects
{
   public class Fields
   {
      [XmlIgnore()]
      public List<Field> FieldObjects 
      {
         get
         {
            return _listFields;
         }
      }

      /// <summary>
      /// This is public so XmlSerializer can fill it, and XmlIgnore on FieldObjects keeps the same
      /// list from being serialized a second time.
      /// </summary>
      [XmlElement("Field")]
      public List<Field> _listFields = new List<Field>();

      public static List<Field> GetFields(string strXML)
      {
         XmlSerializer serializer = new XmlSerializer(typeof(Fields));
         using (StringReader strReader = new StringReader(strXML))
         {
            return ((Fields)serializer.Deserialize(strReader)).FieldObjects;
         }
      }
   }
}
