namespace JallaNor.WordDocumentAddinSupport.Business_Objects
{
   /// <summary>
   /// One data field of a document type, read from the plug-in's Fields XML.
   /// </summary>
   public class Field
   {
      public string Name { get; set; }
      public bool IsCustomField { get; set; }
      public string FullDescription { get; set; }
      public bool IsSelected { get; set; }
   }
}
