using System;

namespace Sage.ServiceHost
{
  /// <summary>
  ///   The operating mode of a service host or of its plug-ins.  A host runs its workstation-mode plug-ins, and its
  ///   server-mode plug-ins as well when it is the server itself: <see cref="LocalMode"/> is both,
  ///   <see cref="RemoteMode"/> (the server is another machine) is the workstation mode alone.
  /// </summary>
  [Flags]
  public enum OperatingMode
  {
    None = 0,
    Workstation = 1,
    Server = 2,
    RemoteMode = Workstation,
    LocalMode = Workstation | Server
  }
}
