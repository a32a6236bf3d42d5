using System.Collections.Generic;

namespace Sage.CodeBuilder
{
    /// <summary>
    /// Provides a type-safe collection of classes deriving from <see cref="BaseSourceCodeElement" />.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SourceCodeElementCollection<T> : List<T> 
        where T : BaseSourceCodeElement
    {
        internal delegate void SourceCodeElementAddedHandler( object sender, ElementAddedEventArgs<T> e );

        internal event SourceCodeElementAddedHandler SourceCodeElementAdded;

        /// <summary>
        /// Provides a type-safe collection of classes deriving from <see cref="BaseSourceCodeElement" />.
        /// </summary>
        public SourceCodeElementCollection()
            : base()
        {

        }

        /// <summary>
        /// Add an element to the collection
        /// </summary>
        /// <param name="item"></param>
        public new void Add( T item )
        {
            //Don't add duplicates
            if( Contains( item ) == true ) return;

            // Contains uses List equality, which is reference equality unless T overrides Equals.
            // Two elements with the same name can therefore both be added.
            base.Add( item );

            // The event is raised only for items that were actually added, never for skipped
            // duplicates.
            if( SourceCodeElementAdded != null )
            {
                SourceCodeElementAdded( this, new ElementAddedEventArgs<T>( item ) );
            }
        }

        /// <summary>
        /// Retrieve the element given the element name.
        /// </summary>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public T this[string elementName]
        {
            // This is a linear search that returns the first element whose Name matches.
            get
            {
                foreach( T t in this )
                {
                    if( t.Name == elementName )
                    {
                        return t;
                    }
                }

                // Returns null when no element has the given name.
                return default( T );
            }
        }
    }

    internal class ElementAddedEventArgs<T> :System.EventArgs
    {
        private T m_addedItem;

        internal ElementAddedEventArgs( T addedItem )
        {
            m_addedItem = addedItem;
        }

        internal T AddedItem
        {
            get { return m_addedItem; }
        }
    }
}
