using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using Sage.Configuration;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>What the cloud connector's plug-ins share: loading the product's assemblies, reporting exceptions and tables as XML.</summary>
    public static class CloudUtility
    {
        /// <summary>
        /// Loads an assembly the connector's folder lacks from the product's shared folder.
        /// </summary>
        public static Assembly AssemblyResolveHandler(object sender, ResolveEventArgs e)
        {
            string name = e.Name.Split(',')[0];
            string path = Path.Combine(PathRegistrar.ResolveUrl("tspath://shared"), name + ".dll");
            return !name.EndsWith("resources") && File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }

        /// <summary>
        /// Gives the exception and each inner one as an error for the user (the message, after the
        /// text given), and their stack traces as traces.
        /// </summary>
        public static void FormatExceptionText(Exception e, string text, ref List<ErrorInformation> errors, ref List<string> traces)
        {
            for (Exception x = e; x != null; x = x.InnerException)
            {
                errors.Add(new ErrorInformation(text + x.Message, x.ToString()));
                traces.Add(x.StackTrace ?? string.Empty);
            }
        }

        /// <summary>
        /// The table as XML: its rows, under its DataSet's name when it belongs to one.
        /// </summary>
        public static string ToStringAsXml(DataTable table)
        {
            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                table.WriteXml(writer);
                return writer.ToString();
            }
        }
    }
}
