using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>
    /// Builds change-detection hash codes from property values. The results depend on each value's
    /// own GetHashCode, so they are only comparable within one process run.
    /// </summary>
    public static class HashCode
    {
        #region Public Static Methods
        /// <summary>
        /// Generates the hash code from an array of objects
        /// </summary>
        /// <param name="itemArray">Objects to hash</param>
        /// <returns>Hashcode which is long int</returns>
        public static long GenerateHashCode(object[] itemArray)
        {
            // Per-item hashes are summed, so the order of items does not affect the result. For
            // example, [a, b] and [b, a] hash the same.
            long hashCode = 0;

            if (itemArray != null)
            {
                foreach (object item in itemArray)
                {
                    hashCode += GetHashCode(item);
                }
            }

            return hashCode;
        }
        #endregion

        #region Private Static Methods
        /// <summary>
        /// Gets the hash code of an item from the values of its properties
        /// </summary>
        /// <typeparam name="T">Item type</typeparam>
        /// <param name="entity">Item to get hash code for</param>
        /// <returns>The hash code computed for the object</returns>
        private static int GetHashCode<T>(T entity)
        {
            long hc = 0;

            if (entity != null)
            {
                // A string is hashed directly, because reflecting over its properties would only
                // see Length. Numbers, booleans and enum values expose no properties, so they are
                // hashed directly as well.
                if (entity is string || entity.GetType().IsPrimitive || entity is Enum || entity is decimal)
                {
                    hc = entity.GetHashCode();
                }
                else
                {
                    // Only public instance properties are read. An indexed property would make
                    // GetValue with null arguments throw.
                    var properties = entity.GetType().GetProperties();
                    foreach (var property in properties)
                    {
                        var value = property.GetValue(entity, null);

                        if (value != null)
                        {
                            // Collection elements are hashed recursively through their own
                            // properties, and null elements are skipped. Strings inside a
                            // collection still use the string path.
                            if (value is ICollection)
                            {
                                var values = value as ICollection;
                                if (values.Count > 0)
                                {
                                    var count = 0;
                                    foreach (var item in values)
                                    {
                                        count++;
                                        if (item != null)
                                            hc += GetHashCode(item);
                                    }
                                }
                            }
                            else
                            {
                                hc += value.GetHashCode();
                            }
                        }
                    }
                }
            }

            // The remainder keeps the sum inside int range, since its magnitude is below
            // 2147483646. A sum of 2147483650 becomes 4. The value can still be negative.
            return (int)(hc % 2147483646); //Keeps the result within the range of an int
        }
        #endregion
    }
}
