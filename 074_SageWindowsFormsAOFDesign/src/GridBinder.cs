/*
 * Design-time binder component that holds a reference to a grid. It opens the binding dialog with
 * a GridBoundComponentGenerator, which later reads GridControl to build that grid's columns.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

using Sage.Data;


namespace Sage.Windows.Forms.AOF.Design
{
	[Designer(typeof(GridBinderDesigner))]
	[ToolboxItem(true)]
	public class GridBinder : BinderBase
	{
		private IComponent _gridControl;

		public GridBinder(IContainer container)
			: base(container)
		{ }
		public GridBinder(bool displaywarning)
			: base(displaywarning)
		{ }

		public GridBinder()
			: base() { }

		[Browsable(false)]
		public IComponent GridControl
		{
			get { return this._gridControl; }
			set
			{
				_gridControl = value;
			}
		}

		/// <summary>
		/// Shows the dialog modally, passing the grid it should configure.
		/// </summary>
		public void ConfigureGrid(IComponent grid)
		{
			BinderForm b = new BinderForm(this, new GridBoundComponentGenerator(),grid);
			b.ShowDialog();
		}

	}// GridBinder
}
