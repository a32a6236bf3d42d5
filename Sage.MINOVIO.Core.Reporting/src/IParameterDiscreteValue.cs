namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A discrete value of a report parameter.
	/// </summary>
	public interface IParameterDiscreteValue
	{
		object DiscreteValue { get; }
	}
}
