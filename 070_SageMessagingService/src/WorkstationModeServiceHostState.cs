/*
 * Reports whether the server-mode host responds by asking the controller handed over in
 * Initialize; Start and Stop do nothing, and returning null from InitializeLifetimeService gives
 * the remoted object no lease expiry.
 */
using System;

using Sage.ServiceHost;

namespace Sage.Messaging.Service
{
   internal sealed class WorkstationModeServiceHostState : MarshalByRefObject, IServiceHostState, IServicePlugin
   {
      ////
      /// Public interface
      ////
      // common to both plugin and state providers //
      public override object InitializeLifetimeService()
      {
         return null;
      }

      // implementation of IServiceHostState //
      public bool IsServerResponsive
      {
         get
         {
            // Initialize must run before this property is read, because the controller field stays
            // null until then.
            return _serviceHostController.IsServerModeHostResponsive;
         }
      }

      // implementation of IServicePlugin //
      void IServicePlugin.Initialize(IServiceHostController serviceHostController, OperatingMode pluginOperatingMode)
      {
         _serviceHostController = serviceHostController;
      }

      void IServicePlugin.Start()
      {}

      void IServicePlugin.Stop()
      {}

      ////
      /// Private implementation
      ////
      private IServiceHostController _serviceHostController;
   }
}
