/*
 * A one-way WPF binding converter that returns the negation of a boolean source value; converting
 * back from the target is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace AdminUI.ViewModels
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only bool targets are accepted, and the value is unboxed directly, so a null or
            // non-bool value throws rather than converting.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
