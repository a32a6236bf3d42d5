namespace Sage.Collections.Generic
{
    /// <summary>
    /// The suite's list type; the replicator's view creators collect view column lines in it and
    /// join them. It is the framework list under the suite's name.
    /// </summary>
    public class List<T> : System.Collections.Generic.List<T>
    {
    }
}
