/*
 * An immutable name, value and type of one return parameter, created by SuccessResponse when it
 * reads a ReturnParam element.
 */
using System;

namespace Sage.Messaging
{
	/// <summary>
	/// A named value of a success response.
	/// </summary>
	[Serializable]
	public class ReturnParam : IReturnParam
	{
		internal const string Element = "ReturnParam";
		internal const string NameAttribute = "Name";
		internal const string TypeAttribute = "Type";

		private readonly string _name;
		private readonly string _value;
		private readonly string _type;

		public ReturnParam(string name, string value, string type)
		{
			_name = name;
			_value = value;
			_type = type;
		}

		public string Name
		{
			get { return _name; }
		}

		public string Value
		{
			get { return _value; }
		}

		public string Text
		{
			// Returns the same string as Value.
			get { return _value; }
		}

		public string Type
		{
			// May be null when constructed directly; SuccessResponse writes a null type as an
			// empty attribute.
			get { return _type; }
		}
	}
}
