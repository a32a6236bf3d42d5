/*
 * Each property looks up the resource whose key equals its own name through one shared
 * ResourceManager. The lookup uses the Culture property when it is set. A renamed property must
 * keep its key string in step with it.
 */
using System.Globalization;
using System.Resources;

namespace JallaNor.WordDocumentAddin.Properties
{
   /// <summary>
   /// The strings in Resources.resx.
   /// </summary>
   internal static class Resources
   {
      private static readonly ResourceManager resourceManager = new ResourceManager("JallaNor.WordDocumentAddin.Properties.Resources", typeof(Resources).Assembly);

      /// <summary>
      /// When it is null, as it is by default, lookups use the current thread's UI culture; setting
      /// it changes every later lookup.
      /// </summary>
      internal static CultureInfo Culture { get; set; }

      private static string Get(string name)
      {
         // Gives null when no culture in the fallback chain has a resource by this name.
         return resourceManager.GetString(name, Culture);
      }

      internal static string AccessFromBrowse_HelpTopic { get { return Get("AccessFromBrowse_HelpTopic"); } }
      internal static string AccessFromBrowse_OKButtonText { get { return Get("AccessFromBrowse_OKButtonText"); } }
      internal static string AccessFromInsertTableButton_HelpTopic { get { return Get("AccessFromInsertTableButton_HelpTopic"); } }
      internal static string AccessFromInsertTableButton_OKButtonText { get { return Get("AccessFromInsertTableButton_OKButtonText"); } }
      internal static string DISABLED_UNTIL_SELECTED_TABLE { get { return Get("DISABLED_UNTIL_SELECTED_TABLE"); } }
      internal static string DisabledAddFieldButtonTooltipText { get { return Get("DisabledAddFieldButtonTooltipText"); } }
      internal static string DisabledOKButtonTooltipText { get { return Get("DisabledOKButtonTooltipText"); } }
      internal static string DisabledRemoveFieldButtonTooltipText { get { return Get("DisabledRemoveFieldButtonTooltipText"); } }
      internal static string FieldsForTableFormat { get { return Get("FieldsForTableFormat"); } }
      internal static string TABLES_FOR_ENTITIES { get { return Get("TABLES_FOR_ENTITIES"); } }
   }
}
