using System;
using System.Reflection;

namespace Sage.Parser
{
	/// <summary>
	/// A parseable field.
	/// </summary>
	public class ParseableFieldObj : ParseableBaseObj
	{
		private FieldInfo m_fieldInfo;

		/// <summary>
		/// Constructor
		/// </summary>
		public ParseableFieldObj(ParseValueAttribute associatedAttribute, object owner, FieldInfo fieldInfo)
			: base(associatedAttribute, owner)
		{
			if (fieldInfo == null)
			{
				throw new ArgumentNullException("fieldInfo");
			}
			m_fieldInfo = fieldInfo;
		}

		/// <summary>
		/// The field's value on its owner.
		/// </summary>
		public override object Value
		{
			get { return m_fieldInfo.GetValue(Owner); }
			set { m_fieldInfo.SetValue(Owner, value); }
		}

		/// <summary>
		/// The field type.
		/// </summary>
		public override Type PropertyType
		{
			get { return m_fieldInfo.FieldType; }
		}
	}
}
