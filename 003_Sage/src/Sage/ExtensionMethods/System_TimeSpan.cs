using System;
using System.Globalization;

namespace Sage.ExtensionMethods
{
    public static class System_TimeSpan
    {
        /// <summary>
        /// The duration in the largest unit that keeps it at one or more (ms, s, min, h), with two
        /// decimals, padded on the left to the given width.
        /// </summary>
        public static string Scaled(this TimeSpan value, int width = 0)
        {
            string text;
            if (value.TotalSeconds < 1)
                text = value.TotalMilliseconds.ToString("N2", CultureInfo.CurrentCulture) + " ms";
            else if (value.TotalMinutes < 1)
                text = value.TotalSeconds.ToString("N2", CultureInfo.CurrentCulture) + " s";
            else if (value.TotalHours < 1)
                text = value.TotalMinutes.ToString("N2", CultureInfo.CurrentCulture) + " min";
            else
                text = value.TotalHours.ToString("N2", CultureInfo.CurrentCulture) + " h";
            return text.PadLeft(width);
        }
    }
}
