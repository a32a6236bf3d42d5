using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Sage.GlobalSettings;

namespace Sage.Diagnostics
{
  [ExcludeFromCodeCoverage]
  public static class Debugger
  {
    /// <summary>
    /// This should be called off the beginning of a lambda or delegate to break on execution
    /// </summary>
    /// <remarks>
    /// Funny this can't be simplified any. The only way to get the parent caller is within the body of the related method
    /// Migrated to global settings too
    /// </remarks>
    [DebuggerStepThrough]
    [ExcludeFromCodeCoverage]
    [Conditional("DEBUG")]
    // ReSharper disable once UnusedMember.Global
    public static void BreakOnLambda(bool requireDebuggerAttachment = true)
    {
      Break(requireDebuggerAttachment, "BreakOnAction");
    }

    [DebuggerStepThrough]
    [ExcludeFromCodeCoverage]
    [Conditional("DEBUG")]
    public static void Break(bool requireDebuggerAttachment = true, string globalSettingName = null, params string[] excludedCallers)
    {
      if (IsBreakRequired(requireDebuggerAttachment, globalSettingName, excludedCallers))
      {
        if (!System.Diagnostics.Debugger.IsAttached)
        {
          System.Diagnostics.Debugger.Launch();
        }
        else
        {
          System.Diagnostics.Debugger.Break();
        }
      }
    }

    /// <summary>
    /// Gets whether debugging should be enabled
    /// </summary>
    [SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    public static bool IsBreakRequired(bool   requireDebuggerAttachment = true, [CanBeNull] string globalSettingName = null,
                                       params string[] excludedCallers)
    {
      if (requireDebuggerAttachment && !System.Diagnostics.Debugger.IsAttached)
      {
        return false;
      }

      if (!string.IsNullOrEmpty(globalSettingName) && !Shared.IsSet(globalSettingName))
      {
        return false;
      }

      if (excludedCallers != null)
      {
        var callStack = GetCallStack();
        foreach (var caller in callStack)
        {
          if (excludedCallers.Contains(caller))
          {
            return false;
          }
        }
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    [NotNull]
    private static string[] GetCallStack()
    {
      var names = new List<string>();

      var sf = new StackTrace(true); // file Info in Release required very high overhead.
      var frameCount = sf.FrameCount;
      var i = 1;
      while (i < frameCount)
      {
        var frame = sf.GetFrame(i++);
        var mb = frame.GetMethod();
        var name = $"{mb?.DeclaringType?.Namespace}.{mb?.DeclaringType?.Name}.{mb?.Name}";
        names.Add(name);
      }

      return names.ToArray();
    }
  }
}
