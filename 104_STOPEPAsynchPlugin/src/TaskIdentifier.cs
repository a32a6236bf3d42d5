/*
 * Identifies a task by an application name and a task name, writing both under fixed keys when
 * serialized and comparing both for equality and hashing, so instances can key hash-based
 * collections.
 */
using System;
using System.Runtime.Serialization;

namespace STOPEPAsynchPlugin
{
    [Serializable]
    class TaskIdentifier : ISerializable, IEquatable<TaskIdentifier>
    {
        string _application;
        string _task;

        [NonSerialized]
        static readonly string applicationID = "Application";
        [NonSerialized]
        static readonly string taskID = "Task";

        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }

        public string Task
        {
            get { return _task; }
            set { _task = value; }
        }

        /// <summary>
        /// Used by deserialization to read back the two values GetObjectData writes under the same
        /// keys.
        /// </summary>
        public TaskIdentifier(SerializationInfo info, StreamingContext ctxt)
        {
            this.Application = (string)info.GetValue(applicationID, typeof(string));
            this.Task = (string)info.GetValue(taskID, typeof(string));
        }

        public TaskIdentifier(string application, string task)
        {
            this.Application = application;
            this.Task = task;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(applicationID, this.Application);
            info.AddValue(taskID, this.Task);
        }

        public override int GetHashCode()
        {
            // XOR means swapped names collide, so ("a","b") and ("b","a") hash alike, and
            // identical names give 0; both names must be non-null.
            return this.Application.GetHashCode() ^ this.Task.GetHashCode();
        }

        public bool Equals(TaskIdentifier other)
        {
            // Case-sensitive ordinal comparison of both names; other and its names must be
            // non-null.
            bool appEq = other.Application.Equals(this.Application);
            return appEq && other.Task.Equals(this.Task);
        }

    }
}
