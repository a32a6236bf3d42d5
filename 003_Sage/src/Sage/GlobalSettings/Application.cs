using System;
using System.Diagnostics;
using System.IO;

namespace Sage.GlobalSettings
{
    /// <summary>
    /// This settings type is for this executable only.
    /// All users will share these same settings.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Settings the setting.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>System.String.</returns>
        public static String SetSetting(String name)
        {
            // Each setting is one file. Its existence means "set" and its text is the value.
            // Failures are swallowed and reported as an empty path.
            try {
                return Application.CreateSettingFile(name);
            }
            catch {
                return String.Empty;
            }
        }

        /// <summary>
        /// Settings the setting value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns>String.</returns>
        public static String SetSetting(String name, String value)
        {
            try {
                // CreateSettingFile runs first so that an existing file is overwritten in place.
                var path = Application.CreateSettingFile(name);

                File.WriteAllText(path, value);

                return path;
            }
            catch {
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the setting value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>String.</returns>
        public static String GetSetting(String name)
        {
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
        /// Gets the setting value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>String.</returns>
        public static Int32 GetSetting(String name, Int32 defaultValue)
        {
            Int32 value = 0;
            var val = GetSetting(name);

            // An empty or non-numeric value falls back to the default: "abc" gives defaultValue.
            if (String.IsNullOrEmpty(val) ||
                !Int32.TryParse(val, out value)) {
                value = defaultValue;
            }

            return value;
        }

        /// <summary>
        /// Gets the setting value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>String.</returns>
        public static String GetSetting(String name, String defaultValue )
        {
            try {
                var file = GetFileName(name);

                // A missing file yields defaultValue, but a read failure yields an empty string,
                // not the default.
                if (!File.Exists(file)) {
                    return defaultValue;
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
                // The new state is the opposite of the file's presence. Clearing deletes the file
                // together with any stored value. An exception also yields false, the same as a
                // successful clear.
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
        /// Gets the path.
        /// </summary>
        /// <returns>String.</returns>
        public static String GetPath()
        {
            try {
                // The path is computed once per process under the lock. If an exception occurs
                // before assignment, it stays empty and is retried on the next call.
                lock (Application.pathLock) {
                    if (Application.path == String.Empty) {
                        // ProcessName carries no directory or extension, so GetDirectoryName
                        // returns empty and the folder is keyed by the process name alone.
                        var fileName = Process.GetCurrentProcess().ProcessName;
                        var name = Path.GetFileNameWithoutExtension(fileName);

                        // Names starting with "⍺" that are longer than 33 characters drop their
                        // first 33 characters, so a 40-character name keeps its last 7.
                        if (name.StartsWith("⍺") && name.Length > 33) {
                            name = name.Substring(33);
                        }

                        Application.path = Common.GetPath(Path.Combine(Path.GetDirectoryName(fileName), name));
                    }
                }

                return Application.path;
            }
            catch {
                return String.Empty;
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
        /// Creates the setting file.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>String.</returns>
        private static String CreateSettingFile(String name)
        {
            var file = GetFileName(name);

            if (!File.Exists(file)) {
                // File.Create returns an open stream. Disposing it releases the handle so that
                // later writes and deletes can open the file.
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
