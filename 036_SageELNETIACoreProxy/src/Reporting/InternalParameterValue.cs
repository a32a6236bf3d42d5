using System;
using System.Runtime.Serialization;

namespace Sage.ELNETIA.DataContracts.Reporting
{
	/// <summary>
	/// A report parameter value as it travels between the proxy and its clients: the value itself, of one of the
	/// types a report parameter takes (or null).
	/// </summary>
	[DataContract(Namespace = "http://vendor.example/ELNETIA.DataContracts.Reporting")]
	[KnownType(typeof(string))]
	[KnownType(typeof(bool))]
	[KnownType(typeof(int))]
	[KnownType(typeof(double))]
	[KnownType(typeof(decimal))]
	[KnownType(typeof(DateTime))]
	public class InternalParameterValue
	{
		public InternalParameterValue(object value)
		{
			Value = value;
		}

		[DataMember]
		public object Value { get; set; }

		public object GetValue()
		{
			return Value;
		}
	}
}
