/*
 * Loads an assembly from the folder of a given type's assembly, then creates objects by
 * assembly-qualified type name.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Sage.Business.Transportation
{
	internal static class TransportationUtilities
	{

        public static object GetInstance(string typeName, Type baseType)
        {
            LoadAssembly(typeName, baseType);

            // The assembly is loaded first so that Type.GetType can resolve the name.
            return Activator.CreateInstance(Type.GetType(typeName, false));
        }

        public static void LoadAssembly(string typeName, Type baseType)
        {
            string assemblypath = baseType.Assembly.CodeBase;

            assemblypath = assemblypath.Remove(assemblypath.Length - ((baseType.Assembly.ManifestModule.Name.Length + 1)));

            assemblypath = assemblypath.Remove(0, "file:///".Length);

            assemblypath = assemblypath.Replace("/", "\\").Trim();


            // The file name is the text after the first comma in typeName, so the name must be
            // assembly-qualified.
            Assembly.LoadFile(string.Format(CultureInfo.CurrentCulture,
                              @"{1}\{0}.dll", typeName.Split(',')[1].Trim(), assemblypath));
        }
	}
}
