namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// Whether a parameter takes single values, ranges or both.
	/// </summary>
	public enum ParameterDiscreteOrRangeKind
	{
		DiscreteValue,
		RangeValue,
		DiscreteAndRangeValue
	}
}
