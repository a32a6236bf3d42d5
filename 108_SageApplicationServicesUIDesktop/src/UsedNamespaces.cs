// The namespaces that using directives of this part name (Sage.Messaging.Shared, Sage.Presentation.TaskProvider,
// Sage.Ts.DataAccess, Sage.Graphics) belong to assemblies that are not in the commit, and no type of theirs is used:
// they are declared here, empty, so that the directives resolve.
namespace Sage.Messaging.Shared { }
namespace Sage.Presentation.TaskProvider { }
namespace Sage.Ts.DataAccess { }
namespace Sage.Graphics { }
