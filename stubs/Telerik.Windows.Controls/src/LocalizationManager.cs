// Stand-in for Telerik UI for WPF: the process-wide source of the controls' texts.
namespace Telerik.Windows.Controls
{
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; } = new LocalizationManager();

        public virtual string GetStringOverride(string key)
        {
            return null;
        }
    }
}
