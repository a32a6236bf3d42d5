namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    /// Exit code of "BratalinForms.exe /update check" (ProgramLauncher casts the code directly).
    /// </summary>
    public enum eUpdateCheckResult
    {
        Failure = -1,
        NoUpdate = 0,
        OptionalUpdate = 1,
        MandatoryUpdate = 2
    }
}
