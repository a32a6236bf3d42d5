namespace VelreLor.ReportConsole
{
    using System.Collections.Generic;

    /// <summary>
    /// One PDF to export: its path and the report parameter values to set first.
    /// </summary>
    class File
    {
        public string Filename { get; set; }
        public List<Parameter> Parameters { get; set; }
    }
}
