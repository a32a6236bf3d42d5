using System;

namespace Sage.ExtensionMethods
{
    public static class System_DateTime
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The time as a C time_t: whole seconds since 1970-01-01 UTC.
        /// </summary>
        public static long time_t(this DateTime value)
        {
            return (long)(value.ToUniversalTime() - Epoch).TotalSeconds;
        }
    }
}
