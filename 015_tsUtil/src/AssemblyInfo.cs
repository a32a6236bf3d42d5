using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("20.3.0.0")]
