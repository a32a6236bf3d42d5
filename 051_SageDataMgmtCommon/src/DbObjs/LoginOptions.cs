using System;
using System.Collections;
using Sage.DataMgmtCommon.Connection;

namespace Sage.DataMgmtCommon.DbObjs
{
	/// <summary>
	/// Options that are passed to the login window.  After the call, contains the updated information.
	/// </summary>
	public class LoginOptions
	{
		#region Constructors

		public LoginOptions()
		{
			// One bit per enum member, all starting false, which assumes the ConnectionFlag values
			// run from zero without gaps.
			Array flags = Enum.GetValues(typeof(ConnectionFlag));
			m_connectionFlags = new BitArray(flags.Length, false);
		}

		#endregion

		#region Properties

		public ConnectionParams Connection
		{
			get { return m_connectionParams; }
			set { m_connectionParams = value; }
		}

		/// <summary>
		/// The number of attempts that have been made before the LoginWindow appears.
		/// </summary>
		public int LoginAttemptNumber
		{
			get { return this.m_loginAttemptNumber; }
			set { this.m_loginAttemptNumber = value; }
		}

		/// <summary>
		/// Whether the Cancel button on the LoginWindow be enabled.
		/// </summary>
		public bool IsAllowedToCancel
		{
			get { return this.m_isAllowedToCancel; }
			set { this.m_isAllowedToCancel = value; }
		}

		#endregion

		#region Methods

		public void SetAllConnectionModificationFlags(bool areEnabled)
		{
			this.m_connectionFlags.SetAll(areEnabled);
		}

		public void SetConnectionModificationFlag(ConnectionFlag value, bool isEnabled)
		{
            // Casts the enum value to a bit index; a value of Length or more throws
            // ArgumentOutOfRangeException.
            m_connectionFlags.Set((int)value, isEnabled);
		}

		public bool GetConnectionModificationFlag(ConnectionFlag value)
		{
			return m_connectionFlags.Get((int)value);
		}

		/// <summary>
		/// Checks for whether any of the connection modification flags are set to true.
		/// </summary>
		public bool CanModifyAnyConnectionFlags()
		{
			// Checks only the defined enum values, so it returns false when every flag has been
			// cleared.
			foreach (int flag in Enum.GetValues(typeof(ConnectionFlag)))
			{
				if (this.m_connectionFlags.Get(flag))
					return true;
			}

			return false;
		}

		#endregion

		#region Members

		private ConnectionParams m_connectionParams;
		
		private BitArray m_connectionFlags;			// All (from a user interaction standpoint) connection related attributes.
		/// <summary>
		/// Zero until the caller records a previous attempt.
		/// </summary>
		private int m_loginAttemptNumber = 0;
		/// <summary>
		/// Cancel is allowed by default.
		/// </summary>
		private bool m_isAllowedToCancel = true;

		#endregion
	}
}
