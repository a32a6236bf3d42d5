namespace Sage.IO
{
    /// <summary>
    /// A line writer whose output goes where a subclass sends it (a progress window, a trace):
    /// each WriteLine form hands on to the matching DoWriteLine.
    /// </summary>
    public abstract class StandardStringWriter
    {
        public void WriteLine()
        {
            DoWriteLine();
        }

        public void WriteLine(string line)
        {
            DoWriteLine(line);
        }

        public void WriteLine(string format, params object[] arg)
        {
            DoWriteLine(format, arg);
        }

        protected abstract void DoWriteLine();

        protected abstract void DoWriteLine(string line);

        protected abstract void DoWriteLine(string format, params object[] arg);
    }
}
