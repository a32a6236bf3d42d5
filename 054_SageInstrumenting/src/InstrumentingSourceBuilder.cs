using System;
using System.Collections.Generic;
using System.Reflection;
using System.Management;
using Sage.Parser;
using Sage.CodeBuilder;

namespace Sage.Instrumenting
{
    /// <summary>
    /// Creates source code for wrapping instrumenting objects.
    /// </summary>
    public class InstrumentingSourceBuilder
    {
        /// <summary>
        /// Build the instrumenting wrapper class for a WMI class, and add it to the namespace unit.
        /// </summary>
        /// <param name="classNamespace">The c# class namespace.</param>
        /// <param name="wmiNamespace">The WMI namespace, ex: "Root\\Cimv2"</param>
        /// <param name="csClassName">The C# class name.</param>
        /// <returns>The source code the represents the instrumenting object wrapper.</returns>
        public static NamespaceUnit BuildWmiClassSourceCode(string classNamespace, string wmiNamespace, string csClassName)
        {
            NamespaceUnit nsunit = new NamespaceUnit(classNamespace);
            // Generated source relies on these usings, such as ManagementObject and the
            // Sage.Parser attributes.
            nsunit.AddUsingStatement("using System;");
            nsunit.AddUsingStatement("using System.Collections.Generic;");
            nsunit.AddUsingStatement("using System.Text;");
            nsunit.AddUsingStatement("using System.Management;");
            nsunit.AddUsingStatement("using Sage.Parser;");
            nsunit.AddUsingStatement("using Sage.Instrumenting;");

            ClassElement wmiClass = nsunit.CreateClass(AccessModifier.Public, csClassName);
            wmiClass.Comment.AddSummaryLine(string.Format("An object that encapsulates the WMI {0} class.", csClassName));

            // Add inheritance:
            wmiClass.AddInheritanceType(typeof(BaseWmiObject));
            // The generated constructor takes a ManagementObject and passes it to the base, which
            // is the signature the collection's Activator call needs.
            wmiClass.DefaultConstructor.Parameters.Add(new DataType(typeof(ManagementObject)), "mo");
            wmiClass.DefaultConstructor.AddDerivedBaseParameter("mo");

            // Add wmi properties.
            ManagementClass mgmtClass = WmiClassBuilder.BuildManagementClass(wmiNamespace, csClassName);
            AddWmiProperties(mgmtClass, wmiClass);

            // Build collection class.
            string wmiCollectionClassName = csClassName + "Collection";
            ClassElement wmiCollectionClass = nsunit.CreateClass(AccessModifier.Public, wmiCollectionClassName);
            // The inheritance is written as a source string because the generic type argument only
            // exists in the code being generated.
            wmiCollectionClass.AddInheritanceType("Sage.Instrumenting.BaseWmiObjectCollection<" + csClassName + ">");

            wmiCollectionClass.DefaultConstructor.Comment.AddSummaryLine("Constructor");

            wmiCollectionClass.DefaultConstructor.Comment.AddExceptionLine("System.Management.ManagementException", "Throws an exception when the WMI command//query is invalid.");
            wmiCollectionClass.DefaultConstructor.Comment.AddExceptionLine("System.Runtime.InteropServices.COMException", "Throws an exception when WMI cannot find the specified machine name, or due to security issues.");

            // Add m_wmiClassName
            FieldElement wmiClassNameField = new FieldElement("m_wmiClassName", AccessModifier.Private, DataType.StringDataType);
            // The C# class name is also used as the WMI class name, so the two must be the same.
            wmiClassNameField.SetAssignmentExpression("\"" + csClassName + "\"");
            wmiCollectionClass.Fields.Add(wmiClassNameField);

            PropertyElement propWmiClass = new PropertyElement("ClassName", AccessModifier.Protected, DataType.StringDataType);
            propWmiClass.SetIsOverriding();
            propWmiClass.GetterBlock.AddSourceExpressionLine("get { return m_wmiClassName; }");
            wmiCollectionClass.Properties.Add(propWmiClass);

            return nsunit;
        }

        /// <summary>
        /// Creates a WMI wrapper for a WMI class in a specified namespace, at runtime, and populates a list of each WMI object with properties.
        /// </summary>
        /// <param name="wmiNamespace">The Wmi namespace that the wmiClassName belongs to, ex: "Root//Cimv2".</param>
        /// <param name="wmiClassName">The WMI class name to create a wrapper for, ex: "Win32_Service".</param>
        /// <param name="classNamespace">The namespace that the constructed wrappers will belong to, ex: "Sage.Wmi".</param>
        /// <returns>A DataSet, WmiDataSet, where each prorow contains the wmi object information..</returns>
        public static WmiDataSet BuildWmiRuntimeCollection(string wmiNamespace, string wmiClassName, string classNamespace)
        {
            WmiDataSet ds = new WmiDataSet();

            NamespaceUnit ns = BuildWmiClassSourceCode(classNamespace, wmiNamespace, wmiClassName);
            CSharpClassBuilder builder = new CSharpClassBuilder(ns);
            // These are bare file names, so the assemblies must be found from where the compile
            // runs.
            builder.AddAssemblyReference("Sage.Parser.dll");
            builder.AddAssemblyReference("Sage.Instrumenting.dll");
            builder.AddAssemblyReference("System.Management.dll");

            // Build the collection class, will also build the nested component class. 
            string collectionClassName = string.Format("{0}.{1}Collection", classNamespace, wmiClassName);
            // The compiled wrapper is created by its full name, for example
            // "Sage.Wmi.Win32_ServiceCollection".
            object wmiObject = builder.BuildToObject("Sage.Temp", collectionClassName);

            // The collection row is added before fetching, so the data set holds it even when the
            // build or fetch fails.
            WmiDataSet.WmiCollectionRow wmiCollectionRow = ds.WmiCollection.AddWmiCollectionRow(wmiNamespace, wmiClassName);

            try
            {
                // Call SafeFetch on the WMI collection wrapper class, this will fill
                // the collection with WMI objects based on the inputs above.
                if (wmiObject != null)
                {
                    // SafeFetch is called through reflection because the type is only known at
                    // runtime; its errors are swallowed.
                    wmiObject.GetType().InvokeMember("SafeFetch", System.Reflection.BindingFlags.InvokeMethod, null, wmiObject, null);

                    int objCounter = 0;
                    // Object rows are numbered from 0 in order of enumeration.
                    foreach (object item in (System.Collections.ICollection)wmiObject)
                    {
                        WmiDataSet.WmiObjectRow objectRow = ds.WmiObject.AddWmiObjectRow(objCounter++, wmiCollectionRow);
                        List<PropertyFuncts.WmiPropertyNameValuePair> props = PropertyFuncts.BuildPropertyNameValueList(item as BaseWmiObject);
                        foreach (PropertyFuncts.WmiPropertyNameValuePair pair in props)
                        {
                            ds.WmiProperty.AddWmiPropertyRow(pair.Name, pair.Value, objectRow);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return ds;
        }

        internal static string CreateFieldName(PropertyData pd)
        {
            // For example, a property "ProcessId" gives the field "m_processid".
            return string.Format("m_{0}", pd.Name.ToLower());
        }

        internal static void AddWmiProperties(ManagementClass mgmtClass, ClassElement wmiClass)
        {
            if (mgmtClass == null || wmiClass == null)
            {
                return;
            }

            foreach (PropertyData pd in mgmtClass.Properties)
            {
                string strType = DataTypeConversionFuncts.ConvertToString(pd);
                FieldElement field = new FieldElement(CreateFieldName(pd), AccessModifier.Private, new DataType(strType));
                wmiClass.Fields.Add(field);
                PropertyElement property = new PropertyElement(pd.Name, AccessModifier.Public, field, PropertyAccessorType.Get_Set);
                // ParseableContentAttribute is a ParseValueAttribute, so FindWmiParseableDefs
                // finds the generated properties under their own names.
                property.Attributes.Add("ParseableContentAttribute");
                wmiClass.Properties.Add(property);
            }
        }
    }
}
