// Stand-in for Telerik UI for WPF: finds the nearest visual ancestor of a type.
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ParentOfTypeExtensions
    {
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var parent = element == null ? null : VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
