/*
 * Builds a small class model in memory and checks both outputs of CSharpClassBuilder: C# source
 * written to a file, and a compiled assembly from which an instance is created by its full type
 * name. BuildUnit makes a new model on each call, so neither test sees changes made by the other.
 */
using System.IO;
using NUnit.Framework;
using Sage.CodeBuilder;

namespace Sage.CodeBuilder.Tests
{
    [TestFixture]
    public class CSharpClassBuilderTests
    {
        private static NamespaceUnit BuildUnit()
        {
            NamespaceUnit unit = new NamespaceUnit("Generated");
            unit.AddUsingStatement("using System;");
            ClassElement person = unit.CreateClass(AccessModifier.Public, "Person");
            FieldElement name = new FieldElement("m_name", AccessModifier.Private, DataType.StringDataType);
            person.Fields.Add(name);
            // Name has a getter and a setter but Age has only a getter, and the source test
            // depends on that difference: a setter line must appear for m_name and none for m_age.
            person.Properties.Add(new PropertyElement("Name", AccessModifier.Public, name, PropertyAccessorType.Get_Set));
            FieldElement age = new FieldElement("m_age", AccessModifier.Private, new DataType(typeof(int)));
            person.Fields.Add(age);
            person.Properties.Add(new PropertyElement("Age", AccessModifier.Public, age, PropertyAccessorType.Get));
            return unit;
        }

        [Test]
        public void ClassWithPropertiesIsWrittenAsSource()
        {
            // The output goes to the shared temp folder under a fixed name, so each run writes
            // over the file from the run before.
            string path = Path.Combine(Path.GetTempPath(), "CodeBuilderTest_Person.cs");
            Assert.IsTrue(new CSharpClassBuilder(BuildUnit()).BuildToSourceCode(path));
            string source = File.ReadAllText(path);
            StringAssert.Contains("namespace Generated", source);
            StringAssert.Contains("public partial class Person", source);
            // DataType.StringDataType is written out as the full name System.String, not as the C#
            // keyword.
            StringAssert.Contains("public System.String Name", source);
            StringAssert.Contains("set { this.m_name = value; }", source);
            StringAssert.Contains("/// Default Getter", source);
            StringAssert.DoesNotContain("set { this.m_age", source);
        }

        [Test]
        public void ModelCompilesToAnObjectOfItsType()
        {
            CSharpClassBuilder builder = new CSharpClassBuilder(BuildUnit());
            bool ok;
            // The test checks both the returned value and the ok flag, because success is reported
            // in both places.
            Assert.IsNotNull(builder.BuildToAssembly(Path.Combine(Path.GetTempPath(), "CodeBuilderTest.dll"), out ok));
            Assert.IsTrue(ok);

            // BuildToObject compiles to its own file and then creates an instance from the
            // namespace-qualified class name.
            object person = builder.BuildToObject(Path.Combine(Path.GetTempPath(), "CodeBuilderTest2.dll"), "Generated.Person");
            Assert.AreEqual("Generated.Person", person.GetType().FullName);
            // Setting Name and then reading it back through reflection shows that the generated
            // setter writes the field the getter reads.
            person.GetType().GetProperty("Name").SetValue(person, "Ann", null);
            Assert.AreEqual("Ann", person.GetType().GetProperty("Name").GetValue(person, null));
        }
    }
}
