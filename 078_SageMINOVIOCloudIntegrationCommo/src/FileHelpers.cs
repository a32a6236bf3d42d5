/*
 * Wraps native functions exported by tsReportMenuAccessor.dll that return ANSI strings describing
 * files for a file extension. Each wrapper copies a returned pointer into a managed string with
 * Marshal.PtrToStringAnsi and then passes the pointer to FreeTChar, so the copy must happen first.
 * The two name-list wrappers split a "|"-separated string into distinct names and throw when the
 * native side reports an error text longer than one character. The location and descriptor
 * wrappers return a single string, or an empty one when the native pointer is zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    public static class FileHelpers
    {
        /// <summary>
        /// Every import below binds to this DLL with the Cdecl calling convention.
        /// </summary>
        private const string tsReportMenuAccessorDllName = "tsReportMenuAccessor.dll";

        [DllImport(tsReportMenuAccessorDllName, EntryPoint = "GetFileNamesForFileExtensionAndCode", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern void GetFileNamesForFileExtensionAndCode(string fileExtension, string fileCode, out IntPtr fileNames, out IntPtr fileErrors);

        [DllImport(tsReportMenuAccessorDllName, EntryPoint = "GetAskFileForFileExtension", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool GetAskFileForFileExtension(string fileExtension);

        [DllImport(tsReportMenuAccessorDllName, EntryPoint = "GetDefaultFileNamesForFileExtension", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern void GetDefaultFileNamesForFileExtension(string fileExtension, out IntPtr fileNames, out IntPtr fileErrors);

        [DllImport(tsReportMenuAccessorDllName, EntryPoint = "GetFileLocationForFileExtension", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern void GetFileLocationForFileExtension(string fileExtension, out IntPtr fileNames);

        [DllImport(tsReportMenuAccessorDllName, EntryPoint = "GetFileDescriptorForFileExtension", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern void GetFileDescriptorForFileExtension(string fileExtension, out IntPtr fileDescriptor);

        [DllImport(tsReportMenuAccessorDllName, EntryPoint = "FreeTChar", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern void FreeTChar(out IntPtr pTchar);

        #region Public methods
        /// <summary>
        /// Returns distinct file names for the extension and code, keeping their first-seen order.
        /// For example "A|B|A" gives [A, B], and an empty native string gives a single empty entry.
        /// </summary>
        public static List<string> GetFileNamesForFileExtensionAndCode(string fileExtension, string fileCode)
        {
            List<string> list = new List<string>();
            IntPtr fileNames = IntPtr.Zero;
            IntPtr fileErrors = IntPtr.Zero;

            GetFileNamesForFileExtensionAndCode(fileExtension, fileCode, out fileNames, out fileErrors);

            if (fileNames != IntPtr.Zero)
            {
                // The string must be copied before FreeTChar receives the pointer.
                string fileNamesStr = Marshal.PtrToStringAnsi(fileNames);
                FreeTChar(out fileNames);

                int idx = fileNamesStr.IndexOf("|");
                // Splitting stops at a separator in position 0, so "A||B" gives [A, "|B"] and "|A"
                // is kept whole as one name.
                while (idx > 0)
                {
                    string str = fileNamesStr.Substring(0, idx);
                    if (str != null)
                    {
                        if (!list.Contains(str))
                            list.Add(str);
                    }
                    fileNamesStr = fileNamesStr.Remove(0, idx + 1);
                    idx = fileNamesStr.IndexOf("|");
                }

                // Whatever follows the last separator is added as the final name unless it is
                // already in the list.
                if (!list.Contains(fileNamesStr))
                    list.Add(fileNamesStr);
            }

            if (fileErrors != IntPtr.Zero)
            {
                string fileErrorsStr = Marshal.PtrToStringAnsi(fileErrors);
                FreeTChar(out fileErrors);
                // Error text of one character or less is ignored. Longer text is thrown as a plain
                // Exception after the names have been parsed, so no list is returned in that case.
                if (fileErrorsStr.Length > 1)
                    throw new System.Exception(fileErrorsStr);
            }

            return list;
        }

        /// <summary>
        /// Passes the native boolean result straight through.
        /// </summary>
        public static bool GetAskFileStateForFileExtension(string fileExtension)
        {
            return GetAskFileForFileExtension(fileExtension);
        }

        /// <summary>
        /// Same parsing and error rules as GetFileNamesForFileExtensionAndCode, but the names come
        /// from the extension's defaults and no file code is involved.
        /// </summary>
        public static List<string> GetDefaultFileNamesForFileExtension(string fileExtension)
        {
            List<string> list = new List<string>();
            IntPtr fileNames = IntPtr.Zero;
            IntPtr fileErrors = IntPtr.Zero;

            GetDefaultFileNamesForFileExtension(fileExtension, out fileNames, out fileErrors);

            if (fileNames != IntPtr.Zero)
            {
                string fileNamesStr = Marshal.PtrToStringAnsi(fileNames);
                FreeTChar(out fileNames);

                int idx = fileNamesStr.IndexOf("|");
                while (idx > 0)
                {
                    string str = fileNamesStr.Substring(0, idx);
                    if (str != null)
                    {
                        if (!list.Contains(str))
                            list.Add(str);
                    }
                    fileNamesStr = fileNamesStr.Remove(0, idx + 1);
                    idx = fileNamesStr.IndexOf("|");
                }

                if (!list.Contains(fileNamesStr))
                    list.Add(fileNamesStr);
            }

            if (fileErrors != IntPtr.Zero)
            {
                string fileErrorsStr = Marshal.PtrToStringAnsi(fileErrors);
                FreeTChar(out fileErrors);
                if (fileErrorsStr.Length > 1)
                    throw new System.Exception(fileErrorsStr);
            }

            return list;
        }

        /// <summary>
        /// Returns the native location string unchanged, or an empty string when the native side
        /// returns no pointer.
        /// </summary>
        public static string GetFileLocationForFileExtension(string fileExtension)
        {
            string fileLocation = string.Empty;
            IntPtr fileNames = IntPtr.Zero;

            GetFileLocationForFileExtension(fileExtension, out fileNames);

            if (fileNames != IntPtr.Zero)
            {
                fileLocation = Marshal.PtrToStringAnsi(fileNames);
                FreeTChar(out fileNames);
            }
            return fileLocation;
        }

        public static string GetFileDescriptorForFileExtension(string fileExtension)
        {
            string fileDescriptor = string.Empty;
            IntPtr fileDescriptorOut = IntPtr.Zero;

            GetFileDescriptorForFileExtension(fileExtension, out fileDescriptorOut);
            if (fileDescriptorOut != IntPtr.Zero)
            {
                fileDescriptor = Marshal.PtrToStringAnsi(fileDescriptorOut);
                FreeTChar(out fileDescriptorOut);

                // Uppercase the first character and lowercase the remainder
                fileDescriptor = fileDescriptor.ToLower();
                var initial = fileDescriptor.Substring(0, 1).ToUpper();
                fileDescriptor =  fileDescriptor.Remove(0, 1);
                fileDescriptor = fileDescriptor.Insert(0, initial);
            }

            return fileDescriptor;
        }
        #endregion
    }
}
