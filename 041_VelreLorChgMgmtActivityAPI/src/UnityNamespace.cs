// The code imports the container by its old namespace, Microsoft.Practices.Unity; the Unity package's
// types live in the namespace Unity, which the project file imports for every file.
namespace Microsoft.Practices.Unity
{
}
