/*
 * Holds a set of string settings for a data binder, such as server, DBMS, user, password, database
 * location, connection type, table names and column names, each starting empty and hidden from the
 * property grid. BinderEngine.Update receives a BinderBase and passes it on to an
 * IGenerateBoundComponents generator. Every constructor ends by calling InitializeComponent, which
 * creates the components container that Dispose later releases. The constructors differ only in
 * whether they register with a container and whether a warning dialog appears.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Data
{
	public class BinderBase : System.ComponentModel.Component
	{
		#region container stuff
		/// <summary> 
		/// Required designer variable.
		/// </summary>
        System.ComponentModel.Container components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a container that was never created; when disposing is false,
            // only the base class cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
		#endregion

		#region Constructors
		public BinderBase(System.ComponentModel.IContainer container)
		{
			// Registering with the designer container lets that container dispose this component;
			// this constructor shows no warning.
			container.Add(this);	// existing code
			InitializeComponent();
		}

        // do not remove this constructor
        public BinderBase(bool displaywarning)
        {

            // The dialog appears only when true is passed, so designer code can pass false to
            // silence it.
            if (displaywarning)
                MessageBox.Show("STOP!  Don't use this Control or Grid Binder until you go to your references and ensure the COPY LOCAL flag is set to FALSE for ALL of them.\n To turn this message off, either\n1) Remove this control from your project (which you can do when you are done using it).\n2) Pass false to the constructor in the InitializeComponent() code.", "Binder controls must have proper references", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            InitializeComponent();
        }

        // or this one
        public BinderBase()
        {
            // This constructor shows the dialog on every call, with no way to suppress it.
            MessageBox.Show("STOP!  Don't use this Control or Grid Binder until you go to your references and ensure the COPY LOCAL flag is set to FALSE for ALL of them.\n To turn this message off, either\n1) Remove this control from your project (which you can do when you are done using it).\n2) Pass false to the constructor in the InitializeComponent() code.", "Binder controls must have proper references", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            InitializeComponent();
        }
		#endregion

		#region Properties
        /// <summary>
        /// Browsable(false) keeps these properties out of the designer's property grid, so they are
        /// set from code.
        /// </summary>
        [Browsable(false)]
        public string Server
		{
			set { _server = value; }
			get { return _server; }
		}
        [Browsable(false)]
        public string DBMS
		{
			set { _DBMS = value; }
			get { return _DBMS; }
		}
        [Browsable(false)]
        public string UserId
		{
			set { _userId = value; }
			get { return _userId; }
		}
        [Browsable(false)]
        public string DatabaseLocation
		{
			set { _databaseLocation = value; }
			get { return _databaseLocation; }
		}
        [Browsable(false)]
        public string ConnectionType
        {
            set { _connectionType = value; }
            get { return _connectionType; }
        }
        [Browsable(false)]
        public string Password
        {
            set
            {
                _password = value;
            }
            get
            {
                return _password;
            }
        }
        [Browsable(false)]
        public string TableNames
        {
            set
            {
                _tableNames = value;
            }
            get
            {
                return _tableNames;
            }
        }
        [Browsable(false)]
        public string ColumnNames
        {
            set
            {
                _columnNames = value;
            }
            get
            {
                return _columnNames;
            }
        }
		#endregion

		#region members
        /// <summary>
        /// Empty defaults mean a getter returns an empty string rather than null, unless null is
        /// assigned.
        /// </summary>
        private string _DBMS = "";
        private string _databaseLocation = ""; 
        private string _userId = "";
        private string _password = "";
        private string _server = "";
        private string _connectionType = "";
        private string _tableNames = "";
        private string _columnNames = "";
#endregion
	}
}
