namespace Sage.Instrumenting.Resources
{
    /// <summary>
    /// Strongly typed access to the Instrumenting.resx strings.
    /// </summary>
    internal class Instrumenting
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Sage.Instrumenting.Resources.Instrumenting", typeof(Instrumenting).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ShareType_Device
        {
            get { return ResourceManager.GetString("ShareType_Device"); }
        }

        internal static string ShareType_DiskDrive
        {
            get { return ResourceManager.GetString("ShareType_DiskDrive"); }
        }

        internal static string ShareType_IPC
        {
            get { return ResourceManager.GetString("ShareType_IPC"); }
        }

        internal static string ShareType_PrintQueue
        {
            get { return ResourceManager.GetString("ShareType_PrintQueue"); }
        }

        internal static string ShareType_DeviceAdmin
        {
            get { return ResourceManager.GetString("ShareType_DeviceAdmin"); }
        }

        internal static string ShareType_DiskDriveAdmin
        {
            get { return ResourceManager.GetString("ShareType_DiskDriveAdmin"); }
        }

        internal static string ShareType_IPCAdmin
        {
            get { return ResourceManager.GetString("ShareType_IPCAdmin"); }
        }

        internal static string ShareType_PrintQueueAdmin
        {
            get { return ResourceManager.GetString("ShareType_PrintQueueAdmin"); }
        }

        internal static string ShareType_Unknown
        {
            get { return ResourceManager.GetString("ShareType_Unknown"); }
        }
    }
}
