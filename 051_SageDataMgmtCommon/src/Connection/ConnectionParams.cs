using System;
using Sage.Security.Cryptography;

namespace Sage.DataMgmtCommon.Connection 
{
	/// <summary>
	/// This class represents the values for a database connection
	/// </summary>
	public class ConnectionParams
	{
		//member variables
		private string m_machineName;
		private string m_server;
		private int m_port;
		private string m_database;

        /// <summary>
        /// The sensitive string for the login.
        /// </summary>
		private ISensitiveString m_login;

        /// <summary>
        /// The sensitive string for the password.
        /// </summary>
		private ISensitiveString m_password;


        /// <summary>
        /// Creates a new instance of the <see cref="ConnectionParams"/> class.
        /// </summary>
		public ConnectionParams()
		{
			// All fields are null and the port is 0. Login and Password still read as "" for the
			// null fields.
			m_machineName = null;
			m_server = null;
			m_port = 0;
			m_database = null;
			m_login= null;
            m_password = null;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionParams"/> class
        /// based on information from the instance provided (not including the
        /// login and password).
        /// </summary>
        /// <param name="copyConnection">The connection parameters to copy.</param>
        /// <exception cref="System.ArgumentException">copyConnection</exception>
        /// <remarks>The login and password do not share their references.</remarks>
        public ConnectionParams(ConnectionParams copyConnection)
        {
            // A null source throws ArgumentException, not ArgumentNullException, with the
            // parameter name as its message.
            if (copyConnection == null)
            {
                throw new ArgumentException("copyConnection");
            }

            m_machineName = copyConnection.MachineName;
            m_server = copyConnection.Server;
            m_port = copyConnection.Port;
            m_database = copyConnection.Database;

            // the login and password do not share their reference
            m_login = copyConnection.GetLogin();
            // GetLogin and GetPassword return the source's own fields, so both instances hold the
            // same login and password objects. A later SetLogin or SetPassword on either instance
            // replaces only that instance's field.
            m_password = copyConnection.GetPassword();            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionParams"/> class
        /// based on information from the instance and login & password provided.
        /// </summary>
        /// <param name="copyConnection">The instance to use as a base.</param>
        /// <param name="login">The login.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="System.ArgumentException">copyConnection</exception>
        public ConnectionParams(ConnectionParams copyConnection, string login, string password)
        {
            if (copyConnection == null)
            {
                throw new ArgumentException("copyConnection");
            }

            m_machineName = copyConnection.MachineName;
            m_server = copyConnection.Server;
            m_port = copyConnection.Port;
            m_database = copyConnection.Database;

            // copy over the login and password (using new references)
            m_login = SensitiveStringBuilder.Build(login);
            // New sensitive strings are built from the plain values, so no login or password
            // object is shared with copyConnection.
            m_password = SensitiveStringBuilder.Build(password);                        
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ConnectionParams"/> class
        /// with the specified login and password while leaving the rest uninitialized.
        /// </summary>
        /// <param name="login">The sensitive login.</param>
        /// <param name="password">The sensitive password.</param>
        public ConnectionParams(string login, string password)
        {
            // Machine name, server and database stay null and the port stays 0.
            m_login = SensitiveStringBuilder.Build(login);
            m_password = SensitiveStringBuilder.Build(password);
        }


        #region - public properties

        /// <summary>
        /// Gets or sets the name of the machine.
        /// </summary>
        /// <value>The name of the machine.</value>
		public string MachineName
		{
			get
			{
				return m_machineName;
			}
			set
			{
				m_machineName = value;
			}
		}


        /// <summary>
        /// Gets or sets the server instance/address.
        /// </summary>
        /// <value>The server instance/address.</value>
		public string Server
		{
			get
			{
				return m_server;
			}
			set
			{
				m_server = value;
			}
		}


        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port number.</value>
		public int Port
		{
			get
			{
				return m_port;
			}
			set
			{
				m_port = value;
			}
		}


        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
		public string Database
		{
			get
			{
				return m_database;
			}
			set
			{
				m_database = value;
			}
		}


        /// <summary>
        /// Gets or sets the (current) name of the login.
        /// </summary>
        /// <remarks>
        /// This should not be used for password encryption or sent elsewhere.
        /// NOTE: this exists only for serialization needs.
        /// </remarks>
		internal string Login
		{
			get
			{
                // A null login reads as "", so a serialized connection always contains a Login
                // element, empty or not.
                return (m_login != null) ? m_login.GetValue() : "";
			}
			set
			{
                // Each set wraps the value in a new sensitive string. createConnection fills
                // loaded connections through this setter.
                m_login = SensitiveStringBuilder.Build(value);
			}
		}

        /// <summary>
        /// Gets the sensitive string for the login.
        /// </summary>
        /// <returns>The sensitive string to be used for
        /// accessing the login associated with the connection parameters.</returns>
        public ISensitiveString GetLogin()
        {
            // Returns the stored reference itself, which may be null.
            return m_login;
        }

        /// <summary>
        /// Sets the login.
        /// </summary>
        /// <param name="login">The login.</param>
        public void SetLogin(ISensitiveString login)
        {
            // Stored exactly as given. A null login makes Login read as "".
            m_login = login;
        }


        /// <summary>
        /// Gets or sets the (current) password of the login.
        /// </summary>
        /// <remarks>
        /// This should not be used for memory encryption or sent elsewhere.
        /// NOTE: this exists only for serialization needs.
        /// </remarks>
		internal string Password
		{
			get
			{
                return (m_password != null) ? m_password.GetValue() : "";
			}
			set
			{
                m_password = SensitiveStringBuilder.Build(value);
			}
		}

        /// <summary>
        /// Gets the sensitive string for the password.
        /// </summary>
        /// <returns>The sensitive string to be used for
        /// accessing the password associated with the connection parameters.</returns>
        public ISensitiveString GetPassword()
        {
            return m_password;
        }

        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="password">The password.</param>
        public void SetPassword(ISensitiveString password)
        {
            m_password = password;
        }


        /// <summary>
        /// Gets a value indicating whether this instance has a login and password.
        /// Note: This is verified by comparing against Null or String.Empty.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has a login and password; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoginDefined
        {
            get
            {
                // Both values must be non-empty. Example: login "sa" with password "" gives false.
                return !string.IsNullOrEmpty(Login) && !string.IsNullOrEmpty(Password);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a database (vs just an instance/server)..
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has a database; otherwise, <c>false</c>.
        /// </value>
        public bool IsDatabaseConnection
        {
            get
            {
                // A connection loaded from a file without a Database element gets "" here and so
                // counts as server-only.
                return !string.IsNullOrEmpty(Database);
            }
        }

        #endregion /* public properties */


        /// <summary>
        /// Returns Machine Name & Server of this connection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Login and password are never included in this text.
            return string.Format(@"Machine Name='{0}', Server='{1}'", MachineName, Server);
        }
	}
}
