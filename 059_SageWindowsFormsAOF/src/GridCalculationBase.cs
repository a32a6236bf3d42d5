using System;
using System.ComponentModel;

namespace Sage.Windows.Forms.AOF  // ignore_too_many_type_members
{
	using Syncfusion.Windows.Forms.Grid;
	using Syncfusion.Windows.Forms;

	/// <summary>
	/// Provides a base class to show the Calculation.
	/// </summary>
	/// <remarks>
	/// <para> To implement your own formula for summing the column, derive a class from
	/// <see cref="Sage.Windows.Forms.AOF.GridCalculationBase"/> class and
	/// override <see cref="Sage.Windows.Forms.AOF.GridCalculationBase.OnCalculate()"/>.
	/// </para>
	/// </remarks>
	public abstract class GridCalculationBase : ICalculation, IRequireGridDataBoundGrid
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Sage.Windows.Forms.AOF.GridCalculationBase"/> class.
		/// </summary>
		public GridCalculationBase()
		{
		}

		private GridDataBoundGrid _gridReference;

		/// <summary>
		/// Overwritten by the totals agent before every Calculate call, so it follows column moves
		/// rather than the original position.
		/// </summary>
		private int _colIndex;

		#region Column index property

		/// <summary>
		/// Gets or sets the grid column index.
		/// </summary>
		/// <value>The index of the column in the grid.</value>
		public int GridColumnIndex
		{
			get { return _colIndex; }
			set { _colIndex= value; }
		}
		#endregion

		#region ICalculation Members

		/// <summary>
		/// Calculates the totals. Calls OnCalculate method which would be overridden
		/// in the derived class to provide the implementation.
		/// </summary>
		/// <returns>The calculated value.</returns>
		public decimal Calculate()
		{
			// The result is whatever the derived class computes; this class adds no caching, so
			// each call re-reads the grid.
			return OnCalculate();
		}
		#endregion


		// ignore_mdp_obsolete_processor start
		/// <summary>
		/// Gets or sets a reference to the grid to be used within this instance of grid page calculation.
		/// </summary>
		/// <value>The grid.</value>
		/// <remarks>
		/// This member is obsolete.
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("Temporary variable, Do not use")]
		public string Grid
		{
			get { throw new Exception("The method or operation is not implemented."); }
			set { throw new Exception("The method or operation is not implemented."); }
		}
		// ignore_mdp_obsolete_processor end

		#region IRequireGridDataBoundGrid Members

		/// <summary>
		/// Gets or sets a reference to the grid to be used within this instance of grid page calculation.
		/// </summary>
		/// <value>The grid.</value>
		public GridDataBoundGrid GridReference
		{
			get { return _gridReference; }
			set { _gridReference = value; }
		}
		#endregion

		private bool _bGridRefreshEnabled = true;

		/// <summary>
		/// If set to true, grid refresh will be executed after the calulations are completed.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [grid refresh enabled]; otherwise, <c>false</c>.
		/// </value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool GridRefreshEnabled
		{
			get { return _bGridRefreshEnabled; }
			set { _bGridRefreshEnabled = value; }
		}

		/// <summary>
		/// Conditionally refreshes the grid.
		/// </summary>
		protected void RefreshGrid()
		{
			// Setting GridRefreshEnabled to false lets a caller run several calculations and
			// repaint once at the end.
			if (GridRefreshEnabled)
			{
				// GridReference is set by the totals agent before the first calculation; calling
				// this earlier throws because the reference is still null.
				GridReference.Refresh();
			}
		}

		/// <summary>
		/// Called when the cells to be is being calculated.
		/// </summary>
		/// <returns>The calculated result.</returns>
		protected virtual decimal OnCalculate()
		{
			// A derived class that does not override this always yields zero, so a registered
			// column shows 0 rather than staying blank.
			return 0;
		}
	}
}
