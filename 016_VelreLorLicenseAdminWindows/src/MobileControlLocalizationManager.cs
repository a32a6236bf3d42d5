/*
 * Returns a custom prompt for the grid's always-visible new-row key and hands every other key to
 * the base manager.
 */
using Telerik.Windows.Controls;

namespace VelreLor.LicenseAdmin.Windows
{
    public class MobileControlLocalizationManager : LocalizationManager
    {
        public override string GetStringOverride(string key)
        {
            switch (key)
            {
                case "GridViewAlwaysVisibleNewRow":
                    return "Click here to add new user";
                default:
                    // Falling back keeps the built-in Telerik text for all other keys.
                    return base.GetStringOverride(key);
            }
        }
    }
}
