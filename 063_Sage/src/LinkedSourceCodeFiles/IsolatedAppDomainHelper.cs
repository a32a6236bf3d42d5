using System;
using System.Reflection;

namespace Sage.LinkedSourceCodeFiles
{
  /// <summary>
  /// An application domain of its own, beside the current one and with its settings, in which objects
  /// are created and called through remoting; disposing it unloads the domain.
  /// </summary>
  internal sealed class IsolatedAppDomainHelper : IDisposable
  {
    public IsolatedAppDomainHelper(string name)
    {
      _domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
    }

    /// <summary>
    /// Runs <paramref name="method"/> (a static method) with <paramref name="args"/> in a new domain
    /// that is unloaded afterwards; what it throws is thrown here.
    /// </summary>
    public static void InvokeDelegate(Delegate method, object[] args)
    {
      using (IsolatedAppDomainHelper helper = new IsolatedAppDomainHelper(method.Method.Name))
      {
        DelegateInvoker invoker = (DelegateInvoker)helper.CreateInstanceAndUnwrap(typeof(DelegateInvoker));
        invoker.Invoke(method, args);
      }
    }

    /// <summary>
    /// A proxy of a new <paramref name="type"/> created in the domain.
    /// </summary>
    public object CreateInstanceAndUnwrap(Type type)
    {
      return _domain.CreateInstanceAndUnwrap(type.Assembly.FullName, type.FullName);
    }

    /// <summary>
    /// Calls the public method <paramref name="methodName"/> of <paramref name="type"/> on
    /// <paramref name="instance"/>, an object of the domain; what it throws is thrown here.
    /// </summary>
    public object InvokeMethod(object instance, Type type, string methodName, params object[] args)
    {
      try
      {
        return type.GetMethod(methodName).Invoke(instance, args);
      }
      catch (TargetInvocationException exception)
      {
        throw exception.InnerException;
      }
    }

    public void Dispose()
    {
      if (_domain != null)
      {
        AppDomain.Unload(_domain);
        _domain = null;
      }
    }

    internal sealed class DelegateInvoker : MarshalByRefObject
    {
      public void Invoke(Delegate method, object[] args)
      {
        try
        {
          method.DynamicInvoke(args);
        }
        catch (TargetInvocationException exception)
        {
          throw exception.InnerException;
        }
      }
    }

    private AppDomain _domain;
  }
}
