using System;
using System.IO;

namespace Sage.GlobalSettings
{
    /// <summary>
    /// The name User is a bit misleading, this is more like a per domain user setting scheme.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Sets a setting value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>The full path to the setting.</returns>
        public static String SetSetting(String name, String value)
        {
            // Creates the file if needed, then overwrites its contents. Returns the full path, or
            // an empty string on any failure.
            try {
                var path = User.CreateSettingFile(name);

                File.WriteAllText(path, value);

                return path;
            }
            catch {
                return String.Empty;
            }
        }

        /// <summary>
        /// Creates a setting.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The full path to the setting.</returns>
        public static String SetSetting(String name)
        {
            // Marks the setting as set without writing a value. An existing file keeps its
            // contents.
            try {
                return User.CreateSettingFile(name);
            }
            catch {
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the setting.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The value or empty if not found.</returns>
        public static String GetSetting(String name)
        {
            // A missing file and an empty file both return an empty string. Use IsSet to tell them
            // apart.
            try {
                var file = GetFileName(name);

                if (!File.Exists(file)) {
                    return String.Empty;
                }

                return File.ReadAllText(file);
            }
            catch {
                return String.Empty;
            }
        }

        /// <summary>
        /// Determines whether the setting is set.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if [is setting set] [the specified name]; otherwise, <c>false</c>.</returns>
        public static Boolean IsSet(String name)
        {
            try {
                return File.Exists(GetFileName(name));
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Flips the setting.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if the setting is now set, <c>false</c> if no longer set.</returns>
        public static Boolean FlipSetting(String name)
        {
            try {
                // The state is the file's presence. Clearing deletes the file together with any
                // stored value.
                var set = !IsSet(name);

                if (set) {
                    CreateSettingFile(name);
                }
                else {
                    DeleteSettingsFile(name);
                }

                return set;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Clears the setting.
        /// </summary>
        /// <param name="name">The name.</param>
        public static void ClearSetting(String name)
        {
            try {
                if (IsSet(name)) {
                    DeleteSettingsFile(name);
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>String.</returns>
        private static String GetFileName(String name)
        {
            return Path.Combine(GetPath(), Common.SettingName(name));
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <returns>String.</returns>
        private static String GetPath()
        {
            lock (User.pathLock) {
                // The path is cached on first use, so a later change of domain or user name in the
                // same process still uses the first folder.
                if (User.path == String.Empty) {
                    // Domain and user are joined with "¦" rather than "\" so the pair stays one
                    // folder name, such as "DOMAIN¦name", instead of a nested path.
                    User.path = Common.GetPath(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "{0}¦{1}", Environment.UserDomainName, Environment.UserName));
                }
            }

            return User.path;
        }

        /// <summary>
        /// Creates the setting file.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>String.</returns>
        private static String CreateSettingFile(String name)
        {
            var file = GetFileName(name);

            if (!File.Exists(file)) {
                // Disposing the stream File.Create returns releases the handle before any write or
                // delete.
                File.Create(file).Dispose();
            }

            return file;
        }

        /// <summary>
        /// Deletes the settings file.
        /// </summary>
        /// <param name="name">The name.</param>
        private static void DeleteSettingsFile(String name)
        {
            var file = GetFileName(name);

            if (File.Exists(file)) {
                File.Delete(file);
            }
        }

        static Object pathLock = new Object();
        static String path = String.Empty;
    }
}
