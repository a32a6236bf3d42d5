namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A value of a report parameter: a discrete value or a range.
	/// </summary>
	public interface IParameterValue
	{
		string Description { get; }

		bool IsRange { get; }

		/// <summary>The value of a discrete value; null for a range.</summary>
		object DiscreteValue { get; }

		IParameterDiscreteValue GetAsParameterDiscreteValue();

		IParameterRangeValue GetAsParameterRangeValue();
	}
}
