namespace Sage.Windows.Forms.AOF
{
    /// <summary>
    /// Provides an interface for calculating a value for a grid.
    /// </summary>
    public interface ICalculation
    {
        /// <summary>
        /// Calculates the value for the egrid.
        /// </summary>
        /// <returns>The value calculated.</returns>
        decimal Calculate();
    }
}
