/*
 * Holds one report parameter value, either a single discrete value or a start and end range; the
 * constructor used fixes IsRange, and Description and both GetAs methods branch on it.
 */
namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A value of a Crystal report parameter: a discrete value, or a range from StartValue to EndValue.
	/// </summary>
	internal class CrystalParameterValue : IParameterValue, IParameterDiscreteValue, IParameterRangeValue
	{
		public CrystalParameterValue(object discreteValue)
		{
			DiscreteValue = discreteValue;
		}

		public CrystalParameterValue(object startValue, object endValue)
		{
			IsRange = true;
			StartValue = startValue;
			EndValue = endValue;
		}

		public string Description
		{
			// A range joins its ends with " - ", so 1 and 10 read "1 - 10"; a null discrete value
			// reads as an empty string.
			get { return IsRange ? StartValue + " - " + EndValue : DiscreteValue == null ? "" : DiscreteValue.ToString(); }
		}

		public bool IsRange { get; private set; }

		public object DiscreteValue { get; private set; }

		public object StartValue { get; private set; }

		public object EndValue { get; private set; }

		public IParameterDiscreteValue GetAsParameterDiscreteValue()
		{
			return IsRange ? null : this;
		}

		public IParameterRangeValue GetAsParameterRangeValue()
		{
			return IsRange ? this : null;
		}
	}
}
