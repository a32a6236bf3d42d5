using Microsoft.Practices.Unity;
using System;

namespace VelreLor.CashManagement_API.Tools
{
    /// <summary>
    /// Resolves an interface, falling back to a concrete implementation when the interface is not
    /// registered.
    /// </summary>
    class UnityHelper
    {
        /// <summary>
        /// Overload to where one class is type TInterface and TImplementation
        /// </summary>
        /// <typeparam name="TInterface">The interface type to register with an implementation</typeparam>
        /// <typeparam name="TImplementation">The implementation resolved when the interface is not registered</typeparam>
        /// <param name="container"></param>
        public static TInterface TryResolve<TInterface, TImplementation>(UnityContainer container) where TImplementation : TInterface
        {
            //Check for correct class 
            if (!typeof(TInterface).IsInterface)
                throw new Exception("type T must be an interface");

            TInterface returnValue;
            // On the first fallback the resolved object is registered as an instance, so later
            // calls return that same object.
            if (!container.IsRegistered<TInterface>())
            {
                //Not registered then we will first resolve the implementation 
                returnValue = (TInterface)(container.Resolve<TImplementation>());
                container.RegisterInstance<TInterface>(returnValue);
            }
            else
            {
                returnValue = container.Resolve<TInterface>();
            }

            return returnValue;
        }
    }
}
