/*
 * Dumps an object graph as indented text by recursing over its values. Nulls, strings, primitives,
 * DateTime and decimal each print as one line. Any other sequence prints its items two spaces
 * deeper. Other objects print each non-indexed public property as "Name:", then its value two
 * spaces deeper. For example, Name "A" and Ids {1,2} give "Name:", "  A", "Ids:", "    1", "
 * 2".
 */
using System.Collections;
using System.Reflection;
using System.Text;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>Writes the public properties of what the plug-ins exchange with the connector as text, one a line.</summary>
    public static class OutputText
    {
        public static string Generate<T>(T entity)
        {
            StringBuilder text = new StringBuilder();
            Append(text, entity, string.Empty);
            return text.ToString();
        }

        private static void Append(StringBuilder text, object value, string indent)
        {
            // Strings are enumerable, so they must be caught here or they would print one
            // character per line.
            if (value == null || value is string || value.GetType().IsPrimitive || value is System.DateTime || value is decimal)
            {
                text.Append(indent).Append(value ?? "(null)").Append("\r\n");
                return;
            }
            if (value is IEnumerable)
            {
                foreach (object item in (IEnumerable)value)
                {
                    Append(text, item, indent + "  ");
                }
                return;
            }
            foreach (PropertyInfo property in value.GetType().GetProperties())
            {
                // Indexed properties are skipped because GetValue with no index arguments cannot
                // read them.
                if (property.GetIndexParameters().Length == 0)
                {
                    text.Append(indent).Append(property.Name).Append(":").Append("\r\n");
                    Append(text, property.GetValue(value, null), indent + "  ");
                }
            }
        }
    }
}
