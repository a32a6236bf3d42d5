/*
 * Moves values between WMI management objects and the members of a BaseWmiObject subclass that
 * carry a ParseValueAttribute. FindWmiParseableDefs uses reflection to wrap each tagged member in
 * a parseable object keyed by the attribute's name, and the other methods work through those
 * wrappers. RefreshProperties copies WMI values into the members, UpdateWmiClass copies them back
 * onto the management object, and BuildPropertyNameValueList turns them into name/value text.
 * GetWmiProperties supplies the property names a WMI class defines, which RefreshProperties uses
 * as a filter. A failure on one member is swallowed, so the remaining members are still processed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Management;
using System.Reflection;
using Sage.Parser;

namespace Sage.Instrumenting
{
    internal class PropertyFuncts
    {
        #region Private/Protected Members.

        private const string m_writeableQualifierName = "write";
        private const string m_readableQualifierName = "read";
        private const string m_keyQualifierName = "key";

        #endregion

        #region Internal Methods/Functions

        /// <summary>
        /// Returns one entry per property in the class definition, in the order WMI lists them. A
        /// null class gives an empty collection rather than an error.
        /// </summary>
        internal static StringCollection GetWmiProperties(ManagementClass mgmtClass)
        {
            StringCollection collection = new StringCollection();
            if (mgmtClass != null)
            {
                foreach (PropertyData pd in mgmtClass.Properties)
                {
                    collection.Add(pd.Name);
                }
            }
            return collection;
        }

        /// <summary>
        /// Only tagged members whose name appears in supportedPropNames are read, so wrapper
        /// members with no matching WMI property are skipped. A null mo or wmiObject throws before
        /// any member is touched.
        /// </summary>
        internal static void RefreshProperties(ManagementObject mo, BaseWmiObject wmiObject, StringCollection supportedPropNames)
        {
            if (mo == null)
            {
                throw new ArgumentNullException("mo");
            }
            if (wmiObject == null)
            {
                throw new ArgumentNullException("wmiObject");
            }   
            
            // The wrappers are rebuilt by reflection on every call, so each refresh reads the
            // members as they currently stand.
            ParseableCollection pc = FindWmiParseableDefs(wmiObject);
            foreach (ParseableBaseObj obj in pc)
            {
                string attName = obj.AssociatedAttribute.Name;
                // StringCollection.Contains is case-sensitive, so the attribute name must match
                // the WMI property name exactly.
                if (supportedPropNames.Contains(attName))
                {
                    try
                    {
                        PropertyData pd = mo.Properties[attName];
                        if (pd != null)
                        {
                            // WMI returns date-time properties as DMTF strings, which are parsed
                            // into DateTime here. A null date leaves the member's previous value
                            // in place.
                            if (pd.Type == CimType.DateTime)
                            {
                                if (pd.Value != null)
                                {
                                    obj.Value = ManagementDateTimeConverter.ToDateTime(pd.Value.ToString());
                                }
                            }
                            else
                            {
                                obj.Value = pd.Value;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Works in the opposite direction to RefreshProperties. It writes each tagged member that
        /// is not marked read-only back into mo, but only when WMI flags that property as writable.
        /// Nothing here calls Put, so the changes stay on the in-memory object until a caller
        /// commits them.
        /// </summary>
        internal static void UpdateWmiClass(ManagementObject mo, BaseWmiObject wmiObject)
        {
            ParseableCollection pc = FindWmiParseableDefs(wmiObject);           
            foreach (ParseableBaseObj obj in pc)
            {
                if (!obj.AssociatedAttribute.IsReadOnly)
                {
                    try
                    {
                        PropertyData pd = mo.Properties[obj.AssociatedAttribute.Name];
                        if (pd != null && !IsReadOnlyProperty(pd))
                        {
                            // DateTime values are turned back into DMTF strings, matching the
                            // conversion done in RefreshProperties.
                            if (pd.Type == CimType.DateTime && obj.Value is DateTime)
                            {
                                pd.Value = ManagementDateTimeConverter.ToDmtfDateTime((DateTime)obj.Value);
                            }
                            else
                            {
                                pd.Value = obj.Value;
                            }
                        }
                        mo.SetPropertyValue(pd.Name, pd.Value);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Writeable properties aren't supported.
        /// </summary>
        /// <param name="data">The property data.</param>
        /// <returns>true if the property is read-only, false otherwise.</returns>
        internal static bool IsReadOnlyProperty(PropertyData data)
        {
            // A property is writable only with a "write" qualifier and no "key"
            // qualifier.
            bool isWriteable = false;
            bool isReadOnly = false;
            string qType = "";
            foreach (QualifierData qd in data.Qualifiers)
            {
                // Qualifier names are lower-cased before comparison, so "Write" and "write" both
                // count.
                qType = qd.Name.ToLower();
                if (qType == m_writeableQualifierName)
                {
                    isWriteable = true;
                }
                else if (qType == m_keyQualifierName)
                {
                    isReadOnly = true;
                }
            }

            // For example, qualifiers {read, write} give false, {write} gives false, and none gives
            // true.
            if (isReadOnly || !isWriteable)
            {
                return true;
            }

            return false;
        }

        internal static StringCollection BuildPropertyNameValuePairs(ManagementObject mo, BaseWmiObject wmiObject)
        {
            StringCollection strings = new StringCollection();
            List<WmiPropertyNameValuePair> pairs = new List<WmiPropertyNameValuePair>();

            foreach (WmiPropertyNameValuePair pair in pairs)
            {
                strings.Add(pair.ToString());
            }
            return strings;
        }

        /// <summary>
        /// Produces one pair per tagged member, in the order FindWmiParseableDefs returns them. A
        /// member whose value cannot be formatted is left out of the list rather than stopping the
        /// whole list.
        /// </summary>
        internal static List<WmiPropertyNameValuePair> BuildPropertyNameValueList(BaseWmiObject wmiObject)
        {
            List<WmiPropertyNameValuePair> properties = new List<WmiPropertyNameValuePair>();
           
            ParseableCollection pc = FindWmiParseableDefs(wmiObject);
            string value = "";

            foreach (ParseableBaseObj parseableRuntel in pc)
            {
                value = "";
                try
                {
                    // A null value formats as "", which WmiPropertyNameValuePair.ToString later
                    // shows as "Name = null".
                    value = GetPropertyValueString(parseableRuntel, parseableRuntel.Value);
                    properties.Add(new WmiPropertyNameValuePair(parseableRuntel.AssociatedAttribute.Name, value));

                }
                catch (Exception)
                {
                }
            }
            return properties;
        }

        /// <summary>
        /// Whether the value is treated as an array depends on the member's declared type, not on
        /// the runtime value. For example, an array holding 1, 2 and 3 becomes "{ 1,2,3 }", an
        /// empty array becomes "{}", and a null value becomes "".
        /// </summary>
        internal static string GetPropertyValueString(ParseableBaseObj parseableBaseObj, object propertyValue)
        {
            if ((parseableBaseObj == null) || (propertyValue == null))
            {
                return "";
            }

            string value = "";
            if (parseableBaseObj.PropertyType.IsArray)
            {
                Array array = (propertyValue as System.Array);
                if (array.Length > 0)
                {
                    value = "{ ";
                    for (int i = 0; i < array.Length; i++)
                    {
                        value += array.GetValue(i).ToString();
                        if ((i + 1) < array.Length)
                        {
                            value += ",";
                        }
                    }
                    value += " }";
                }
                else
                {
                    value = "{}";
                }
            }
            else
            {
                value = propertyValue.ToString();
            }

            return value;
        }

        /// <summary>
        /// Collects tagged members in a fixed order: public properties first, then non-public
        /// instance fields, then public methods. A null object gives an empty collection.
        /// </summary>
        internal static ParseableCollection FindWmiParseableDefs(object wmiObject)
        {
            ParseableCollection parseableWmiObjects = new ParseableCollection();

            if (wmiObject == null)
            {
                return parseableWmiObjects;
            }

            Type wmiType = wmiObject.GetType();
            PropertyInfo[] propertyInfos = wmiType.GetProperties();
            FieldInfo[] fieldInfos = wmiType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo[] methodInfos = wmiType.GetMethods();

            List<MemberInfo> memberInfos = new List<MemberInfo>();
            if (propertyInfos != null && propertyInfos.Length > 0)
            {
                memberInfos.AddRange(propertyInfos);
            }
            if (fieldInfos != null && fieldInfos.Length > 0)
            {
                memberInfos.AddRange(fieldInfos);
            }
            if (methodInfos != null && methodInfos.Length > 0)
            {
                memberInfos.AddRange(methodInfos);
            }

            foreach (MemberInfo memberInfo in memberInfos)
            {
                // Passing false reads only attributes declared directly on the member, not ones
                // inherited from overridden members.
                object[] customAttributes = memberInfo.GetCustomAttributes(false);
                if (customAttributes != null)
                {
                    ParseValueAttribute parseValueAttribute = FindParseableAttribute(customAttributes);
                    if (parseValueAttribute != null)
                    {
                        ParseableBaseObj parseableObj = CreateParseableObj(wmiObject, parseValueAttribute, memberInfo);
                        if (parseableObj != null)
                        {
                            parseableWmiObjects.Add(parseableObj);
                        }
                    }
                }
            }
            return parseableWmiObjects;
        }

        /// <summary>
        /// Returns the first attribute that is a ParseValueAttribute, derived attribute types
        /// included. Any further ones on the same member are ignored.
        /// </summary>
        internal static ParseValueAttribute FindParseableAttribute(object[] customAttributes)
        {
            foreach (Attribute attr in customAttributes)
            {
                if (attr is ParseValueAttribute)
                {
                    return attr as ParseValueAttribute;
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the wrapper from the member's kind. Fields get a ParseableFieldObj, while
        /// properties and methods both get a ParseableMethodObj. Any other member kind gives null,
        /// and the caller skips it.
        /// </summary>
        internal static ParseableBaseObj CreateParseableObj(object wmiObject, ParseValueAttribute parseableAttribute, MemberInfo memberInfo)
        {
            // Update the name if a name was not defined.
            if (string.IsNullOrEmpty(parseableAttribute.Name))
            {
                // This sets the name on the attribute instance passed in. For example, a bare
                // [ParseValue] on Domain is keyed as "Domain", which lets RefreshProperties match
                // it to the WMI property of that name.
                parseableAttribute.Name = memberInfo.Name;
            }

            ParseableBaseObj parseableObj = null;

            if (memberInfo is MethodInfo)
            {
                parseableObj = new ParseableMethodObj(parseableAttribute,
                    wmiObject, memberInfo as MethodInfo);
            }
            else if (memberInfo is PropertyInfo)
            {
                parseableObj = new ParseableMethodObj(parseableAttribute,
                    wmiObject, memberInfo as PropertyInfo);
            }
            else if (memberInfo is FieldInfo)
            {
                parseableObj = new ParseableFieldObj(parseableAttribute,
                    wmiObject, memberInfo as FieldInfo);
            }

            return parseableObj;

        }
        #endregion

        /// <summary>
        /// Holds a read-only name and value, both already formatted as text by
        /// BuildPropertyNameValueList.
        /// </summary>
        internal class WmiPropertyNameValuePair
        {
            private string m_name = "";
            private string m_value = "";

            public WmiPropertyNameValuePair(string name, string value)
            {
                m_name = name;
                m_value = value;
            }

            public string Name
            {
                get { return m_name; }
            }

            public string Value
            {
                get { return m_value; }
            }

            /// <summary>
            /// Gives "Name = Value" when both are set, "Name = null" when the value is empty, and
            /// "Undefined" when there is no name.
            /// </summary>
            public override string ToString()
            {
                if (!string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Value))
                {
                    return string.Format("{0} = {1}", Name, Value);
                }
                else if (!string.IsNullOrEmpty(Name))
                {
                    return string.Format("{0} = null", Name);
                }
                return "Undefined";
            }

        }
       
    }
}
