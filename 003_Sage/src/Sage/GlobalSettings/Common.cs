/*
 * Shared helpers for the settings classes, which store each setting as one file in a per-scope
 * folder. GetPath maps a scope name to a folder under GlobalSettings in the all-users common
 * Documents folder, creating it on first use with an access list open to every user. SettingName
 * and MutexName turn arbitrary names into strings usable as a file name or a mutex name.
 * FormatMessage builds the text that reports a changed setting.
 */
using System;
using System.IO;

namespace Sage.GlobalSettings
{
    public static class Common
    {
        internal const int MillisecondsPerCharacter = 25;
        internal const int MinimumMessageTime = 2000;
        internal const int MaximumMessageTime = 10000;

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>String.</returns>
        public static String GetPath(String type)
        {
            // For type "Shared" this is <CommonDocuments>\GlobalSettings\Shared; the User class
            // passes "DOMAIN¦user", giving one folder per domain account.
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments),
                "GlobalSettings", type);

            // The access rules are applied only when the folder is created here; an existing
            // folder keeps whatever permissions it already has.
            if (!Directory.Exists(path)) {
                var everyone = new System.Security.Principal.SecurityIdentifier(
                    System.Security.Principal.WellKnownSidType.WorldSid, null); // Everyone
                var admin = new System.Security.Principal.SecurityIdentifier(
                    System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid, null); // Administrators
                var localSystem = new System.Security.Principal.SecurityIdentifier(
                    System.Security.Principal.WellKnownSidType.LocalSystemSid, null); // Local system
                var authenticated = new System.Security.Principal.SecurityIdentifier(
                    System.Security.Principal.WellKnownSidType.AuthenticatedUserSid, null); // Authenticated User
                // Four Allow rules, each granting FullControl, are added for Authenticated Users,
                // Everyone, Administrators and LocalSystem. ContainerInherit with ObjectInherit
                // and no propagation flags makes them apply to the folder, its subfolders and each
                // setting file created inside it, so any user can read, write or delete settings
                // written by another.
                var security = new System.Security.AccessControl.DirectorySecurity();

                security.AddAccessRule(
                    new System.Security.AccessControl.FileSystemAccessRule(authenticated,
                        System.Security.AccessControl.FileSystemRights.FullControl,
                        System.Security.AccessControl.InheritanceFlags.ContainerInherit |
                            System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                        System.Security.AccessControl.PropagationFlags.None,
                        System.Security.AccessControl.AccessControlType.Allow));

                security.AddAccessRule(
                    new System.Security.AccessControl.FileSystemAccessRule(everyone,
                        System.Security.AccessControl.FileSystemRights.FullControl,
                        System.Security.AccessControl.InheritanceFlags.ContainerInherit |
                            System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                        System.Security.AccessControl.PropagationFlags.None,
                        System.Security.AccessControl.AccessControlType.Allow));

                security.AddAccessRule(
                    new System.Security.AccessControl.FileSystemAccessRule(admin,
                        System.Security.AccessControl.FileSystemRights.FullControl,
                        System.Security.AccessControl.InheritanceFlags.ContainerInherit |
                            System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                        System.Security.AccessControl.PropagationFlags.None,
                        System.Security.AccessControl.AccessControlType.Allow));

                security.AddAccessRule(
                    new System.Security.AccessControl.FileSystemAccessRule(localSystem,
                        System.Security.AccessControl.FileSystemRights.FullControl,
                        System.Security.AccessControl.InheritanceFlags.ContainerInherit |
                            System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                        System.Security.AccessControl.PropagationFlags.None,
                        System.Security.AccessControl.AccessControlType.Allow));

                // A failure is swallowed and the path is still returned, so it may not exist; the
                // settings classes wrap their file access in try/catch and return empty or false
                // instead.
                try {
                    Directory.CreateDirectory(path, security);
                }
                catch {
                    // We may not have persmission to create this path.
                }
            }

            return path;
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with a broken bar, so "a:b"
        /// becomes "a¦b". Names that differ only in such characters, such as "a:b" and "a*b",
        /// therefore map to the same file. A null name throws on the first Replace.
        /// </summary>
        public static String SettingName(String name)
        {
            foreach (var c in Path.GetInvalidFileNameChars()) {
                name = name.Replace(c.ToString(), "¦");
            }

            return name;
        }

        /// <summary>
        /// Only backslashes are replaced, e.g. "Global\App" becomes "Global¦App"; Windows reads a
        /// backslash in a mutex name as a namespace separator, so the result always names a mutex
        /// in the default namespace.
        /// </summary>
        public static String MutexName(String name)
        {
            if (name == null) {
                throw new ArgumentNullException("name");
            }

            return name.Replace(@"\", "¦");
        }

        /// <summary>
        /// Formats the message.
        /// </summary>
        /// <param name="setting">The setting.</param>
        /// <param name="value">The value.</param>
        /// <param name="description">The description.</param>
        /// <returns>String.</returns>
        public static String FormatMessage(String setting, String value, String description)
        {
            // Formats with the current culture; setting Theme and value Dark give "Theme" is now
            // "Dark". with both values in double quotes.
            var message = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                "\"{0}\" is now \"{1}\".", setting, value);

            // Add any description.
            if (!String.IsNullOrEmpty(description)) {
                // A non-empty description is placed after one blank line (two line breaks); a null
                // or empty description adds nothing.
                message += Environment.NewLine +
                    Environment.NewLine + description;
            }

            return message;
        }
    }
}
