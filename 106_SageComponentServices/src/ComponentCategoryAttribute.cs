using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Sage.ComponentServices
{
    /// <summary>
    /// Holds complete category information
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    [ComVisible(false)]
    public sealed class ComponentCategoryAttribute : Attribute
    {
        /// <summary>
        /// Names are kept in the order given and duplicates are kept; only Contains reads them.
        /// </summary>
        private readonly StringCollection _catNames = new StringCollection();  // must must must be readonly as this is part of SDK

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="categoryNames"></param>
        public ComponentCategoryAttribute(params string[] categoryNames)
        {
            // Passing no arguments leaves the list empty, so Contains returns false for every
            // name.
            foreach (string cat in categoryNames)
            {
                _catNames.Add(cat);
            }
        }

        /// <summary>
        /// Checks whether this attribute belongs to the value specified
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public bool Contains(string categoryName)
        {
            bool retVal = false;

            foreach (string catName in _catNames)
            {
                // Ordinal and case-sensitive, so "Tools" does not match "tools". A null argument
                // matches only a null entry.
                if (catName == categoryName)
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }
    }
}
