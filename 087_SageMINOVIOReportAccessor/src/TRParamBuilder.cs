/*
 * Asks the native tsReportMenuAccessor.dll for a report design's information and returns it as
 * three XML strings, for parameters, files used and filters, plus any error texts found in them.
 * GetTRParams calls the native getter and copies each non-null pointer into a managed string. It
 * then scans each string for Error elements and finally calls the native free function. The
 * Boolean result is the native call's own status; errors found in the XML are only appended to the
 * caller's list and do not change that result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Sage.MINOVIO.ReportAccessor
{
    internal static class TRParamBuilder
    {
        private const string tsReportMenuAccessorDllName = "tsReportMenuAccessor.dll";

        /// <summary>
        /// The return value is marshalled as a one-byte bool, and the report path is passed as an
        /// ANSI string.
        /// </summary>
        [DllImport(tsReportMenuAccessorDllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool GetSolvinorReportDesignInfo(string reportPath, out IntPtr reportParamsXML, out IntPtr filesUsedXML, out IntPtr reportFiltersXML);

        /// <summary>
        /// Releases the buffers handed back by GetSolvinorReportDesignInfo; it must be called
        /// after those strings are copied out.
        /// </summary>
        [DllImport(tsReportMenuAccessorDllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern void FreeSolvinorReportDesignInfo(out IntPtr reportParamsXML, out IntPtr filesUsedXML, out IntPtr reportFiltersXML);

        public static bool GetTRParams(string reportPath, out string reportParamsXML, out string filesUsedXML, out string reportFiltersXML, ref List<string> errors)
        {
            var status = false;
            IntPtr tempReportParamsXMLPtr = IntPtr.Zero;
            IntPtr tempFilesUsedXMLPtr = IntPtr.Zero;
            IntPtr tempReportFiltersXMLPtr = IntPtr.Zero;
            // The outputs start as empty strings, so a null pointer from the native side gives an
            // empty string rather than null.
            reportParamsXML = "";
            filesUsedXML = "";
            reportFiltersXML = "";
            status = GetSolvinorReportDesignInfo(reportPath, out tempReportParamsXMLPtr, out tempFilesUsedXMLPtr, out tempReportFiltersXMLPtr);
            if (tempReportParamsXMLPtr != IntPtr.Zero)
            {
                reportParamsXML = Marshal.PtrToStringAnsi(tempReportParamsXMLPtr);
            }
            // Errors are collected in the order parameters, files used, filters. An empty string
            // adds nothing.
            ExtractErrorsFromXML(reportParamsXML, ref errors);
            if (tempFilesUsedXMLPtr != IntPtr.Zero)
            {
                filesUsedXML = Marshal.PtrToStringAnsi(tempFilesUsedXMLPtr);
            }
            ExtractErrorsFromXML(filesUsedXML, ref errors);
            if (tempReportFiltersXMLPtr != IntPtr.Zero)
            {
                reportFiltersXML = Marshal.PtrToStringAnsi(tempReportFiltersXMLPtr);
            }
            ExtractErrorsFromXML(reportFiltersXML, ref errors);
            FreeSolvinorReportDesignInfo(out tempReportParamsXMLPtr, out tempFilesUsedXMLPtr, out tempReportFiltersXMLPtr);
            return status;
        }

        private static void ExtractErrorsFromXML(string xmlString, ref List<string> errors)
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                return;
            }

            // XElement.Parse throws XmlException on text that is not well-formed XML, and nothing
            // in this method catches it.
            var xml = XElement.Parse(xmlString);
            // A root without content, such as a self-closing element, has no children to scan.
            if (xml == null || xml.IsEmpty || string.IsNullOrEmpty(xml.Name.ToString()))
            { return; }

            // Only two levels are searched: Error children of the root, and Error children of any
            // other child. For <R><Error Text="a"/><P><Error Text="b"/></P></R> this adds a and
            // then b. An Error nested deeper, or a root that is itself named Error, is not read.
            foreach (var element in xml.Elements())
            {
                if (element == null || element.Name == null)
                { continue; }
                if (element.Name.ToString() == "Error")
                {
                    var errorAttribute = element.Attribute("Text");
                    if(errorAttribute != null)
                    {
                        errors.Add(errorAttribute.Value);
                    }
                    continue;
                }
                foreach (var errorElement in element.Elements("Error"))
                {
                    if (errorElement == null || errorElement.Name == null || errorElement.Name.ToString() != "Error")
                    { continue; }
                    var errorAttribute = errorElement.Attribute("Text");
                    if (errorAttribute != null)
                    {
                        errors.Add(errorAttribute.Value);
                    }
                }
            }
        }
    }
}
