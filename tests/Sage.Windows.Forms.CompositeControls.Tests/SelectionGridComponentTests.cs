/*
 * Binds a two-row table to a grid on a shown form, then activates a selection-grid component on a
 * task session and checks what it set up. The component's RequestedInformationForAgents handler
 * supplies the row selection mode, the columns to hide and an export agent, so it must be attached
 * before Activate runs. Afterwards the export agent points at the grid, and the session holds a
 * facilities agent under the grid's configuration key. The "Code" column is hidden, and selecting
 * all rows yields both rows.
 */
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Windows.Forms.AOF;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.CompositeControls.Tests
{
	/// <summary>A selection grid activated on a task session as 056 and 094 do (runs under Xvfb).</summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class SelectionGridComponentTests
	{
		[Test]
		public void ActivateHandsTheGridToTheHostsAgentsAndTheDefaultFacilities()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Item", typeof(string));
			table.Columns.Add("Code", typeof(string));
			table.Rows.Add("x", "1");
			table.Rows.Add("y", "2");
			using (Form form = new Form())
			{
				GridDataBoundGrid grid = new GridDataBoundGrid { Name = "grid", Dock = DockStyle.Fill };
				form.Controls.Add(grid);
				grid.DataSource = table;
				form.Show();
				// Processes the messages queued by Show before the component is attached to the
				// grid.
				Application.DoEvents();

				TaskSession session = new TaskSession();
				GridExportToExcelAgentSyncfusion export = new GridExportToExcelAgentSyncfusion();
				using (SelectionGridComponent component = new SelectionGridComponent())
				{
					component.GridControl = grid;
					component.RequestedInformationForAgents += (s, e) =>
					{
						e.RowSelectionMode = RowSelectionModes.MultiExtended;
						// The hidden-column list is stored in the session under the key name the
						// event supplies, not on the event args; the later Hidden check on "Code"
						// depends on it.
						session.SetValue(e.ControlColumnsName, new StringCollection { "Code" });
						e.GridAgentCollection.Add(export);
					};
					component.Activate(session);

					Assert.AreSame(grid, export.GridReference);
					// The key is the configuration format filled with the grid's Name, so it only
					// matches because the grid was named "grid" above.
					GridFacilitiesAgent facilities = session.GetValue(string.Format(Sage.Windows.Forms.AOF.Constants.GridConfiguration, "grid")) as GridFacilitiesAgent;
					Assert.IsNotNull(facilities);
					Assert.IsTrue(grid.Cols.Hidden[GridUtility.GetColumnIndex(grid, "Code")]);

					GridUtility.SelectAllRows(grid);
					Assert.AreEqual(2, GridUtility.GetSelectedRows(grid).Count);
				}
			}
		}
	}
}
