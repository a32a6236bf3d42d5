/*
 * Rebuilds a data-bound grid's columns at design time from a table that describes one column per
 * row (ColumnName, BaseColumnName, DataType, optional ListData). It gets the designer host from
 * the grid's site or its parent's, destroys the existing bound columns, and creates one sited
 * column per row. Each column's editor is chosen from list data or its value type. The collection
 * is then assigned back, and a change notification is raised.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.ComponentModel.Design;
using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	public class GridBoundComponentGenerator : IGenerateBoundComponents
	{
		#region IGenerateBoundComponents Members

		public void Generate(DataTable table, BinderEngine engine, BinderBase binderObject)
		{
			// binderObject must be a GridBinder whose GridControl is already a GridDataBoundGrid,
			// or these casts throw.
			GridBinder gridbinder = (GridBinder)binderObject;
			Syncfusion.Windows.Forms.Grid.GridDataBoundGrid grid = (Syncfusion.Windows.Forms.Grid.GridDataBoundGrid)gridbinder.GridControl;

			IDesignerHost host = (IDesignerHost)grid.Site.GetService(typeof(IDesignerHost));
			// When the grid's site yields no host, the parent's site is tried instead; any
			// exception there is swallowed and host stays null.
			if (host == null) //test cicumvents issue with calling from child control of the grid.
			{
				try
				{ host = (IDesignerHost)grid.Parent.Site.GetService(typeof(IDesignerHost)); }
				catch
				{ }
			}


			#region remove existing columns

			// Destroying through the host also removes each column from the design container, not
			// only from the grid.
			foreach (Syncfusion.Windows.Forms.Grid.GridBoundColumn gridBoundColumn in grid.GridBoundColumns)
				{
				host.DestroyComponent(gridBoundColumn);
				}
			grid.GridBoundColumns.Clear();
			Syncfusion.Windows.Forms.Grid.GridBoundColumnsCollection boundColumns = null;
			PropertyDescriptorCollection pds = TypeDescriptor.GetProperties(grid);
			// The collection is read back through its property descriptor; below it is filled only
			// if non-null and then assigned back to the grid.
			boundColumns = (Syncfusion.Windows.Forms.Grid.GridBoundColumnsCollection)pds["GridBoundColumns"].GetValue(grid);

			#endregion //remove existing columns

			#region create bound column

			foreach (DataRow row in table.Rows)
			{
				Syncfusion.Windows.Forms.Grid.GridBoundColumn gridBoundColumn = null;
				// The name joins the cleaned column name and the grid's name, e.g. "OrderId" and
				// "grid1" give "OrderId_GridBoundColumn_for_grid1", so two rows cleaning to the
				// same name would collide in one container.
				gridBoundColumn = (Syncfusion.Windows.Forms.Grid.GridBoundColumn)host.CreateComponent(typeof(Syncfusion.Windows.Forms.Grid.GridBoundColumn) , engine.CleanName((string)row["ColumnName"])+"_GridBoundColumn_for_" + TypeDescriptor.GetComponentName(grid));
				gridBoundColumn.StyleInfo.WrapText = false;
				gridBoundColumn.StyleInfo.AutoSize = true;
				// The header prefers BaseColumnName and falls back to ColumnName when it is
				// DBNull; the mapping always uses ColumnName.
				gridBoundColumn.HeaderText = (row["BaseColumnName"] is DBNull ? (string)row["ColumnName"] : (string)row["BaseColumnName"]);
				gridBoundColumn.MappingName=(string)row["ColumnName"];
				// DataType's text is resolved with Type.GetType, e.g. "System.Int32"; the switch
				// below branches on the resulting FullName.
				gridBoundColumn.StyleInfo.CellValueType = System.Type.GetType(row["DataType"].ToString());
				gridBoundColumn.StyleInfo.StrictValueType = true;

				//if it has list use it.
				if (row.Table.Columns.Contains("ListData") && row["ListData"] is System.Data.DataSet && ((System.Data.DataSet)row["ListData"]).Tables.Count > 0 && ((System.Data.DataSet)row["ListData"]).Tables[0].Rows.Count > 0)
				{
					// A non-empty first table in ListData turns the cell into a drop-down that
					// allows only listed entries.
					gridBoundColumn.StyleInfo.CellType = "ComboBox";
					gridBoundColumn.StyleInfo.DropDownStyle = Syncfusion.Windows.Forms.Grid.GridDropDownStyle.DropDownList;
				}
				else//otherwise provide some default data entry controls
				{
					switch (gridBoundColumn.StyleInfo.CellValueType.FullName)
					{
						case "System.DateTime":
							gridBoundColumn.StyleInfo.CellType = "MonthCalendar";
							break;
						case "System.Boolean":
							gridBoundColumn.StyleInfo.CellType = "CheckBox";
							break;

						case "System.UInt32":
						case "System.UInt64":
						case "System.UInt16":

						case "System.Int32":
						case "System.Int64":
						case "System.Int16":

						case "System.Double":
							// Numeric columns keep their cell type; bounds come from the type's
							// static MaxValue and MinValue fields converted to double, e.g. Int16
							// gives -32768 to 32767.
							System.Type columnType = System.Type.GetType(gridBoundColumn.StyleInfo.CellValueType.FullName);
							gridBoundColumn.StyleInfo.ValidateValue.NumberRequired = true;
							gridBoundColumn.StyleInfo.ValidateValue.Maximum = (double)Convert.ChangeType(columnType.GetField("MaxValue").GetValue(columnType), typeof(double));
							gridBoundColumn.StyleInfo.ValidateValue.Minimum = (double)Convert.ChangeType(columnType.GetField("MinValue").GetValue(columnType), typeof(double));
							break;

						default:
							gridBoundColumn.StyleInfo.CellType = "TextBox";
							break;
					}
				}
				if (boundColumns != null)
				{
					boundColumns.Add(gridBoundColumn);
				}
			}
			grid.GridBoundColumns = boundColumns;
			#endregion

			//kludge
			IComponentChangeService iccService = ((IComponent)binderObject).Site.GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
			// Reporting the grid as changed with no member or values marks the whole grid as
			// modified.
			iccService.OnComponentChanged(grid, null, null, null);




		}// public void Generate


		#endregion
	}
}
