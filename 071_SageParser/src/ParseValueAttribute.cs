using System;

namespace Sage.Parser
{
	/// <summary>
	/// Marks a property, field or method whose value is filled by a parser.
	/// </summary>
	/// <remarks>
	/// When no name is given, the discovering code sets Name to the member's name.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = false)]
	public class ParseValueAttribute : Attribute
	{
		private string m_name;
		private bool m_isReadOnly;
		private object m_defaultValue;
		private string[] m_dependencies;

		/// <summary>
		/// Constructor; the name is taken from the member.
		/// </summary>
		public ParseValueAttribute()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Name of the parsed value.</param>
		public ParseValueAttribute(string name)
		{
			m_name = name;
		}

		/// <summary>
		/// Name of the parsed value.
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// A read-only value is read but never written back to its source.
		/// </summary>
		public bool IsReadOnly
		{
			get { return m_isReadOnly; }
			set { m_isReadOnly = value; }
		}

		/// <summary>
		/// Value given to the member when the value is absent.
		/// </summary>
		public object DefaultValue
		{
			get { return m_defaultValue; }
			set { m_defaultValue = value; }
		}

		/// <summary>
		/// Names of the values that must be given along with this one.
		/// </summary>
		public string[] Dependencies
		{
			get { return m_dependencies; }
			set { m_dependencies = value; }
		}
	}
}
