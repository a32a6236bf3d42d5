using System;

namespace Sage.ServiceHost
{
  /// <summary>
  ///   The outcome of registering a server-mode host: <see cref="Success"/> when nothing changed, else the changes it
  ///   made (<see cref="HostReinitialized"/> with <see cref="ModeChanged"/> and/or <see cref="ServerNameChanged"/>), or
  ///   the mode conflict that refused it.
  /// </summary>
  [Flags]
  public enum RegistrationResponse
  {
    Success = 0,
    HostReinitialized = 1,
    ModeChanged = 2,
    ServerNameChanged = 4,
    ModeConflictServerOnly = 8,
    ModeConflictWorkstationOnly = 16
  }
}
