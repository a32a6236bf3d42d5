/*
 * Turns a NamespaceUnit into C# source, then either writes it to a file or compiles it in memory
 * with the CodeDOM C# provider. Both paths first call createSourceCode, which clears the shared
 * TextDocumentBuilder and refills it from the unit's lines, so each build reflects the unit's
 * current state. BuildToObject chains compilation, a check that the requested type is exported,
 * and reflection-based construction. It returns null on any failure instead of throwing.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using Microsoft.CSharp;
using Sage.StringUtility;

namespace Sage.CodeBuilder
{
    public class CSharpClassBuilder
    {
        NamespaceUnit m_namespaceUnit;
        TextDocumentBuilder m_textDocBuilder = new TextDocumentBuilder();
        /// <summary>
        /// Extra assembly names that are appended to the three default references at compile time.
        /// </summary>
        StringCollection m_customAssemblyReferences = new StringCollection();
	
        public CSharpClassBuilder(NamespaceUnit unit)
        {
            m_namespaceUnit = unit;
        }

        public void AddAssemblyReference(string assemblyName)
        {
            m_customAssemblyReferences.Add(assemblyName);
        }

        private void createSourceCode()
        {
            m_textDocBuilder.Clear();
            string[] unitText = m_namespaceUnit.BuildUnit();
            if (unitText != null)
            {
                foreach (string unitLine in unitText)
                {
                    m_textDocBuilder.Write(unitLine);
                }
            }
        }

        public bool BuildToSourceCode(string fullPathToClassFile)
        {
            createSourceCode();
            return m_textDocBuilder.SaveDocument(fullPathToClassFile);
        }

        #region Code Builder Users

        /// <summary>
        /// Compares full type names against exported types only, so a generated class that is not
        /// public is reported as not defined.
        /// </summary>
        bool isTypeDefined(string fullTypeToTest, Assembly assembly)
        {
            if (assembly == null) return false;

            Type[] types = assembly.GetExportedTypes();
            foreach (Type t in types)
                if (t.FullName == fullTypeToTest)
                    return true;

            return false;
        }

        /// <summary>
        /// Returns null when compilation fails, when the type is not exported, or when construction
        /// throws. The args must match one of the type's constructors.
        /// </summary>
        public object BuildToObject(string assemblyName, string objectFullType, params object[] args)
        {
            bool compileStatus;

            Assembly assembly = this.BuildToAssembly(assemblyName, out compileStatus);
            if (compileStatus && isTypeDefined(objectFullType, assembly))
            {
                try
                {
                    // this assembly will own the object created in its current form.
                    return assembly.CreateInstance(objectFullType, false, BindingFlags.CreateInstance, null, args, null, null);
                }
                catch (Exception)
                {
                }
            }

            return null;
        }

        /// <summary>
        /// compileStatus is true only when the compiler's native return value is zero. Null is
        /// returned when compiling or reading the compiled assembly throws.
        /// </summary>
        public Assembly BuildToAssembly(string assemblyName, out bool compileStatus)
        {
            compileStatus = false;
            createSourceCode();


            CSharpCodeProvider cs = new CSharpCodeProvider();
            ArrayList referencedAssemblies = new ArrayList(new string[] {"System.dll",
                                                                        "System.Data.dll", 
                                                                        "System.Xml.dll"});
            if (m_customAssemblyReferences.Count > 0)
                referencedAssemblies.AddRange(m_customAssemblyReferences);

            // The references are System, System.Data and System.Xml plus any names added; the
            // output is an in-memory class library that includes debug information.
            CompilerParameters cp = new CompilerParameters((string[])referencedAssemblies.ToArray(typeof(string)));
            cp.GenerateExecutable = false;
            cp.GenerateInMemory = true;
            cp.IncludeDebugInformation = true;
            cp.OutputAssembly = assemblyName;


            try
            {
                CompilerResults cr = cs.CompileAssemblyFromSource(cp, new string[] { m_textDocBuilder.GetDocumentText() });
                compileStatus = cr.NativeCompilerReturnValue == 0;
                return cr.CompiledAssembly;
            }
            catch (Exception)
            {
            }

            return null;
        }
        #endregion
    }
}
