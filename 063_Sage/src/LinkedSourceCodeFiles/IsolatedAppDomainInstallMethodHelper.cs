using System;
using System.Collections;
using System.Configuration.Install;

namespace Sage.LinkedSourceCodeFiles
{
  /// <summary>
  /// Runs an installer step with the installer's own work in an isolated application domain around it.
  /// </summary>
  internal static class IsolatedAppDomainInstallMethodHelper
  {
    /// <summary>
    /// Creates <paramref name="implementationType"/> (a MarshalByRefObject) in a domain of its own and
    /// calls its <paramref name="beforeMethodName"/>, then <paramref name="baseMethod"/>, then its
    /// <paramref name="afterMethodName"/>; a null name is skipped. The methods take the installer
    /// parameters (a Hashtable of the context's parameters) and the saved state.
    /// </summary>
    public static void ExecuteInstallerMethod(InstallContext context, IDictionary state, Type implementationType,
      string beforeMethodName, string afterMethodName, Action<IDictionary> baseMethod)
    {
      Hashtable parameters = new Hashtable();
      foreach (DictionaryEntry entry in context.Parameters)
      {
        parameters[entry.Key] = entry.Value;
      }

      using (IsolatedAppDomainHelper helper = new IsolatedAppDomainHelper(implementationType.Name))
      {
        object implementation = helper.CreateInstanceAndUnwrap(implementationType);
        if (beforeMethodName != null)
        {
          helper.InvokeMethod(implementation, implementationType, beforeMethodName, parameters, state);
        }

        baseMethod(state);

        if (afterMethodName != null)
        {
          helper.InvokeMethod(implementation, implementationType, afterMethodName, parameters, state);
        }
      }
    }
  }
}
