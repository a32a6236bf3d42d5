// InfoAssistantTaskProvider names Sage.Security.Interfaces in a using directive; that assembly is not in the commit
// and no type of it is used: the namespace is declared here, empty, so that the directive resolves.
namespace Sage.Security.Interfaces { }
