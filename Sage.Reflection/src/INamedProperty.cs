namespace Sage.Reflection
{
    /// <summary>
    /// An object whose properties can be read and written by name, such as a task whose task
    /// policies ask for "IsModal", or the name/value pairs of a message's extended XML.
    /// </summary>
    public interface INamedProperty
    {
        /// <summary>Whether a property of this name exists.</summary>
        bool HasProperty(string name);

        /// <summary>The value of the named property.</summary>
        object GetPropertyValue(string name);

        /// <summary>Sets the value of the named property.</summary>
        void SetPropertyValue(string name, object value);
    }
}
