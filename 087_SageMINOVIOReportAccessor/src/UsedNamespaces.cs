// The namespace that ReportUtility names in a using directive (Sage.ELNETIA.DataClient.Data) belongs to an assembly
// that is not in the commit, and no type of it is used: it is declared here, empty, so that the directive resolves.
namespace Sage.ELNETIA.DataClient.Data { }
