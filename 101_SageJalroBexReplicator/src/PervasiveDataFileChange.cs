/*
 * Records one change to a Pervasive data file: the file name, whether it was created, modified or
 * deleted, and the UTC time the object was built.
 */
using System;

namespace Sage.JalroBex.Replicator
{
    public class PervasiveDataFileChange
    {
        public DateTime When { get; protected set; }
        public string Filename { get; protected set; }
        public ChangeType Type { get; protected set; }

        public enum ChangeType { Created, Modified, Deleted }

        public PervasiveDataFileChange(string filename, ChangeType type)
        {
            // The timestamp is taken when this object is constructed, which may be later than the
            // change on disk.
            When     = DateTime.UtcNow;
            Filename = filename;
            Type     = type;
        }
    }
}
