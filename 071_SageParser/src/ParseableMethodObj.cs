using System;
using System.Reflection;

namespace Sage.Parser
{
	/// <summary>
	/// A parseable property, or a method that takes the value (one parameter) or gives it
	/// (no parameters).
	/// </summary>
	public class ParseableMethodObj : ParseableBaseObj
	{
		private MethodInfo m_methodInfo;
		private PropertyInfo m_propertyInfo;

		/// <summary>
		/// Constructor for a method.
		/// </summary>
		public ParseableMethodObj(ParseValueAttribute associatedAttribute, object owner, MethodInfo methodInfo)
			: base(associatedAttribute, owner)
		{
			if (methodInfo == null)
			{
				throw new ArgumentNullException("methodInfo");
			}
			m_methodInfo = methodInfo;
		}

		/// <summary>
		/// Constructor for a property.
		/// </summary>
		public ParseableMethodObj(ParseValueAttribute associatedAttribute, object owner, PropertyInfo propertyInfo)
			: base(associatedAttribute, owner)
		{
			if (propertyInfo == null)
			{
				throw new ArgumentNullException("propertyInfo");
			}
			m_propertyInfo = propertyInfo;
		}

		/// <summary>
		/// Reads the property, or calls the method without arguments; sets the property, or
		/// calls the method with the value.
		/// </summary>
		public override object Value
		{
			get
			{
				if (m_propertyInfo != null)
				{
					return m_propertyInfo.GetValue(Owner, null);
				}
				return m_methodInfo.Invoke(Owner, null);
			}
			set
			{
				if (m_propertyInfo != null)
				{
					m_propertyInfo.SetValue(Owner, value, null);
				}
				else
				{
					m_methodInfo.Invoke(Owner, new object[] { value });
				}
			}
		}

		/// <summary>
		/// The property type, the method's parameter type, or its return type when it has none.
		/// </summary>
		public override Type PropertyType
		{
			get
			{
				if (m_propertyInfo != null)
				{
					return m_propertyInfo.PropertyType;
				}
				ParameterInfo[] parameters = m_methodInfo.GetParameters();
				if (parameters.Length == 1)
				{
					return parameters[0].ParameterType;
				}
				return m_methodInfo.ReturnType;
			}
		}
	}
}
