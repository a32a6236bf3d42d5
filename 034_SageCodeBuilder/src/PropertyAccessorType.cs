namespace Sage.CodeBuilder
{
    /// <summary>
    /// Enumerates the different types of property accessors
    /// </summary>
    public enum PropertyAccessorType
    {
        /// <summary>
        /// Values 1 and 2 are distinct bits, so Get | Set means both accessors.
        /// </summary>
        Get = 1,
        Set,
        Get_Set = Get | Set
    }

}
