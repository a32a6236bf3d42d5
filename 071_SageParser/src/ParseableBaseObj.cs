using System;

namespace Sage.Parser
{
	/// <summary>
	/// A discovered parseable member of an owning object, with its attribute.
	/// </summary>
	public abstract class ParseableBaseObj
	{
		private ParseValueAttribute m_associatedAttribute;
		private object m_owner;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="associatedAttribute">The attribute that marks the member.</param>
		/// <param name="owner">The object that holds the member.</param>
		protected ParseableBaseObj(ParseValueAttribute associatedAttribute, object owner)
		{
			if (associatedAttribute == null)
			{
				throw new ArgumentNullException("associatedAttribute");
			}
			m_associatedAttribute = associatedAttribute;
			m_owner = owner;
		}

		/// <summary>
		/// The attribute that marks the member.
		/// </summary>
		public ParseValueAttribute AssociatedAttribute
		{
			get { return m_associatedAttribute; }
		}

		/// <summary>
		/// The object that holds the member.
		/// </summary>
		protected object Owner
		{
			get { return m_owner; }
		}

		/// <summary>
		/// The member's value on its owner.
		/// </summary>
		public abstract object Value
		{
			get;
			set;
		}

		/// <summary>
		/// The type of the member's value.
		/// </summary>
		public abstract Type PropertyType
		{
			get;
		}
	}
}
