/*
 * Returns the add-in's user-facing strings by name from the embedded Resources table. Each
 * property passes its own name to Get, which asks the one shared ResourceManager for that key in
 * Culture. Culture starts as null, so lookups follow the thread's current UI culture until a
 * caller sets it.
 */
using System.Globalization;
using System.Resources;

namespace JallaNor.WordDocumentAddinSupport.Properties
{
   /// <summary>
   /// The strings in Resources.resx.
   /// </summary>
   internal static class Resources
   {
      /// <summary>
      /// The base name must match the namespace and file name of the embedded resources; if it
      /// doesn't, lookups throw MissingManifestResourceException.
      /// </summary>
      private static readonly ResourceManager resourceManager = new ResourceManager("JallaNor.WordDocumentAddinSupport.Properties.Resources", typeof(Resources).Assembly);

      internal static CultureInfo Culture { get; set; }

      private static string Get(string name)
      {
         // A key missing from the table gives null rather than an exception.
         return resourceManager.GetString(name, Culture);
      }

      /// <summary>
      /// Each property name matches its resource key exactly, so renaming a key in the .resx
      /// without renaming the property makes the property return null.
      /// </summary>
      internal static string ARE_YOU_SURE_DELETE_TEMPLATE { get { return Get("ARE_YOU_SURE_DELETE_TEMPLATE"); } }
      internal static string CANT_LINK_AS_ATTACHMENT { get { return Get("CANT_LINK_AS_ATTACHMENT"); } }
      internal static string COULD_NOT_DELETE_TEMPLATE { get { return Get("COULD_NOT_DELETE_TEMPLATE"); } }
      internal static string DELETE_TEMPLATE_CAPTION { get { return Get("DELETE_TEMPLATE_CAPTION"); } }
      internal static string DISABLED_UNTIL_ENTERED_FILENAME { get { return Get("DISABLED_UNTIL_ENTERED_FILENAME"); } }
      internal static string DISABLED_UNTIL_SELECTED_TEMPLATE { get { return Get("DISABLED_UNTIL_SELECTED_TEMPLATE"); } }
      internal static string FILE_NOT_IN_SHARED_LOCATION { get { return Get("FILE_NOT_IN_SHARED_LOCATION"); } }
      internal static string MUST_SPECIFY_TEMPLATE_FILENAME { get { return Get("MUST_SPECIFY_TEMPLATE_FILENAME"); } }
      internal static string NO_PERMISSION_CREATE_DOCUMENTS { get { return Get("NO_PERMISSION_CREATE_DOCUMENTS"); } }
      internal static string NO_PERMISSION_MANAGE_TEMPLATES { get { return Get("NO_PERMISSION_MANAGE_TEMPLATES"); } }
      internal static string TEMPLATES_FOR_ENTITIES { get { return Get("TEMPLATES_FOR_ENTITIES"); } }
      internal static string TEMPLATES_OPEN_IN_WORD_NOT_DISPLAYED { get { return Get("TEMPLATES_OPEN_IN_WORD_NOT_DISPLAYED"); } }
      internal static string TEMPLATE_ALREADY_EXISTS { get { return Get("TEMPLATE_ALREADY_EXISTS"); } }
   }
}
