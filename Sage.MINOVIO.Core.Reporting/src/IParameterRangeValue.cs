namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A range value of a report parameter.
	/// </summary>
	public interface IParameterRangeValue
	{
		object StartValue { get; }

		object EndValue { get; }
	}
}
