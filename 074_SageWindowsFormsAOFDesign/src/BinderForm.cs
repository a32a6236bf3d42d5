/*
 * Lets a user edit a binder's connection settings and query, then rebuilds the bound columns from
 * that query. The constructor fills each field from the binder and lays the rows out top to
 * bottom. OK connects a fresh BinderEngine, runs Update with the query, the generator and the
 * binder, and always disconnects afterwards. Only when both calls succeed are the edited settings
 * written back to the binder and the dialog closed with OK. On failure the error is shown, the
 * binder keeps its old settings and the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Data;

namespace Sage.Windows.Forms.AOF.Design
{
	/// <summary>
	/// The "Configure Grid..." dialog: the connection and the query whose columns become the
	/// grid's bound columns. OK connects a BinderEngine, keeps the settings on the binder and has
	/// the generator build the columns from the query's schema.
	/// </summary>
	public class BinderForm : Form
	{
		private readonly BinderBase _binder;
		private readonly IGenerateBoundComponents _generator;
		private readonly ComboBox _type = new ComboBox();
		private readonly TextBox _provider = new TextBox();
		private readonly TextBox _server = new TextBox();
		private readonly TextBox _database = new TextBox();
		private readonly TextBox _user = new TextBox();
		private readonly TextBox _password = new TextBox();
		private readonly TextBox _query = new TextBox();

		/// <summary>For a grid binder: the grid it configures becomes its GridControl.</summary>
		public BinderForm(BinderBase binder, IGenerateBoundComponents generator, IComponent grid)
			: this((IComponent)binder, generator)
		{
			// The chained constructor has already run, so _binder is set. The grid is attached
			// only when the binder is a GridBinder and a grid was passed.
			GridBinder gridBinder = binder as GridBinder;
			if (gridBinder != null && grid != null)
				gridBinder.GridControl = grid;
		}

		/// <summary>For the designer verb: component is the binder being designed.</summary>
		public BinderForm(IComponent component, IGenerateBoundComponents generator)
		{
			// A component that is not a BinderBase makes this cast throw.
			_binder = (BinderBase)component;
			_generator = generator;
			Text = "Configure Grid";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(420, 330);

			_type.DropDownStyle = ComboBoxStyle.DropDownList;
			_type.Items.AddRange(Enum.GetNames(typeof(BinderEngine.ConnectionType)));
			// Items holds the enum names, so a stored DBMS that names a ConnectionType selects
			// itself. Any other stored value falls back to SQLServer.
			_type.SelectedItem = Enum.IsDefined(typeof(BinderEngine.ConnectionType), _binder.DBMS) ? _binder.DBMS : BinderEngine.ConnectionType.SQLServer.ToString();
			_provider.Text = _binder.ConnectionType;
			_server.Text = _binder.Server;
			_database.Text = _binder.DatabaseLocation;
			_user.Text = _binder.UserId;
			_password.Text = _binder.Password;
			_password.UseSystemPasswordChar = true;
			_query.Multiline = true;
			_query.ScrollBars = ScrollBars.Vertical;
			// Rebuilds a query from the stored parts. For example, TableNames "Orders" with empty
			// ColumnNames gives "SELECT * FROM Orders". With no tables the query box starts empty.
			_query.Text = _binder.TableNames.Length > 0 ? string.Format("SELECT {0} FROM {1}", _binder.ColumnNames.Length > 0 ? _binder.ColumnNames : "*", _binder.TableNames) : "";

			// Running top edge that each AddRow moves down by 28. Six rows starting at 10 put the
			// query at 178, so its 90-pixel box ends at 268, above the buttons at 295.
			int y = 10;
			AddRow("Connection", _type, ref y);
			AddRow("Provider", _provider, ref y);
			AddRow("Server", _server, ref y);
			AddRow("Database", _database, ref y);
			AddRow("User", _user, ref y);
			AddRow("Password", _password, ref y);
			Controls.Add(new Label { Text = "Query", Location = new Point(10, y + 3), AutoSize = true });
			_query.SetBounds(100, y, 310, 90);
			Controls.Add(_query);

			Button ok = new Button { Text = "OK", Location = new Point(250, 295) };
			// Cancel closes through its DialogResult. OK has none, so the form closes only when
			// OnOk sets one.
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(335, 295) };
			ok.Click += OnOk;
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// Puts the caption at x 10, lowered 3 pixels to line up with the control's text, and the
		/// control at x 100 and 310 wide. It then advances y for the next row.
		/// </summary>
		private void AddRow(string caption, Control control, ref int y)
		{
			Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), AutoSize = true });
			control.SetBounds(100, y, 310, 20);
			Controls.Add(control);
			y += 28;
		}

		private void OnOk(object sender, EventArgs e)
		{
			// The list is DropDownList and filled with enum names, so the selection always parses
			// back.
			BinderEngine.ConnectionType type = (BinderEngine.ConnectionType)Enum.Parse(typeof(BinderEngine.ConnectionType), (string)_type.SelectedItem);
			BinderEngine engine = new BinderEngine();
			try
			{
				engine.Connect(type, _user.Text, _password.Text, _provider.Text, _server.Text, _database.Text);
				engine.Update(type, _query.Text, _generator, _binder);
			}
			catch (Exception ex)
			{
				// Returning here leaves the binder's settings unchanged and the dialog open; the
				// finally block still disconnects.
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				// Runs on success and on failure alike, so the engine never stays connected.
				engine.Disconnect(type);
			}
			// Reached only after Connect and Update both succeed.
			_binder.DBMS = type.ToString();
			_binder.ConnectionType = _provider.Text;
			_binder.Server = _server.Text;
			_binder.DatabaseLocation = _database.Text;
			_binder.UserId = _user.Text;
			_binder.Password = _password.Text;
			DialogResult = DialogResult.OK;
		}
	}
}
