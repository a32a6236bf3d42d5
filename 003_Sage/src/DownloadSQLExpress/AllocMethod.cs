namespace DownloadSQLExpress
{
    /// <summary>
    /// How the memory of an UnmanagedPointer was allocated, so it is freed the same way.
    /// </summary>
    internal enum AllocMethod
    {
        HGlobal
    }
}
