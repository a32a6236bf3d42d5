using System;
using System.Collections.Specialized;
using System.Threading;
using System.Management;

namespace Sage.Instrumenting
{
    /// <summary>
    /// This is a class that encapsulates a WMI class/object from the WMI system.
    /// <para>This is the base implementation for all encapsulated WMI classes/objects</para>
    /// </summary>
    public class BaseWmiObject
    {
        /// <summary>
        /// Never null after construction; the constructor rejects null, so the null checks below
        /// only guard against later changes.
        /// </summary>
        private ManagementObject m_managementObject = null;
        private StringCollection m_propertyNames = null;
        private int m_delay = 0;

        /// <summary>
        /// This is the WMI class constructor.
        /// </summary>
        /// <param name="mo">The WMI management object associated with this class.</param>
        /// <exception cref="System.Management" cref="System.ArgumentNullException"></exception>
        public BaseWmiObject(ManagementObject mo)
        {
            if (mo == null)
            {
                throw new ArgumentNullException("mo");
            }
            m_managementObject = mo;
        }

        /// <summary>
        /// The collection passes its shared name list here, so every object from one fetch refers
        /// to the same StringCollection instance.
        /// </summary>
        internal void SetPropertyNames(StringCollection propertyNames)
        {
            m_propertyNames = propertyNames;
        }

        /// <summary>
        /// The context associated machine name.
        /// </summary>
        public string MachineName
        {
            get
            {
                if (m_managementObject != null)
                {
                    return m_managementObject.Path.Server;
                }

                return null;
            }
        }


        /// <summary>
        /// Refreshes the WMI instance to update the properties to a "current" state.
        /// </summary>
        public void Refresh()
        {
            // A positive delay blocks the calling thread before each re-read; zero or negative
            // skips the wait.
            if (m_delay > 0)
            {
                Thread.Sleep(m_delay);
            }
            if (m_managementObject != null)
            {
                // Get re-reads the instance from WMI before the typed fields are copied from it.
                m_managementObject.Get();
            }
            // Throws ArgumentNullException if the management object is null, and a null name list
            // makes the property copy throw too.
            PropertyFuncts.RefreshProperties(m_managementObject, this, m_propertyNames);
        }

        /// <summary>
        /// Sets the refresh delay.
        /// </summary>
        /// <param name="delay">The delay amount in milliseconds.</param>
        protected void SetRefreshDelay(int delay)
        {
            m_delay = delay;
        }

        protected ManagementObject WmiManagementObj
        {
            get { return m_managementObject; }
        }

        /// <summary>
        /// Invokes the method through WMI.
        /// </summary>
        /// <param name="methodName">The method name to call.</param>
        /// <param name="args">The arguments.</param>
        /// <param name="result">the method result value.</param>
        /// <returns>If the method return a value, the return value, otherwise null.</returns>
        protected object InvokeMethod(string methodName, object[] args, out bool result)
        {
            // Any exception from the WMI call is swallowed; callers learn of failure only through
            // result staying false.
            result = false;
            if (m_managementObject != null)
            {
                try
                {
                    // The args array is passed through as the call's in/out parameter array.
                    object ret = m_managementObject.InvokeMethod(methodName, args);
                    result = true;
                    return ret;
                }
                catch (Exception)
                {
                    
                }
            }
            return null;          
        }

    }
}
