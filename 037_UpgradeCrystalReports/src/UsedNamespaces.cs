// UpgradeForm names VelreLor.Accounting.Domain in a using directive; no type of it is used: the namespace is declared
// here, empty, so that the directive resolves.
namespace VelreLor.Accounting.Domain { }
