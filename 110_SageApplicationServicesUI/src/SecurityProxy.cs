/*
 * Static front for one shared security manager created on first use through
 * EnterpriseObjectFactory. Each query goes through Manager, which creates the object if needed and
 * sets its client ID before returning it.
 */
using System;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// Summary description for SecurityProxy.
	/// </summary>
	internal class SecurityProxy
	{
		private static Interop.tsAuthInterfaces.ISecurity m_SecurityObj;

		public static Interop.tsAuthInterfaces.ISecurity Manager
		{
			get 
			{
				CreateSecurityObjectIfNeeded();
				return ( m_SecurityObj );
			}
		}

		private static bool CreateSecurityObjectIfNeeded()
		{
			// Returns whether this call created the manager; the ClientID is set only on that
			// first creation.
			bool bNeededCreation = ( null == m_SecurityObj );

			if ( true == bNeededCreation )
			{
				Object obj = EnterpriseObjectFactory.CreateObject( "tsGoldSecurityManager.SecurityManager" );
				m_SecurityObj = (Interop.tsAuthInterfaces.ISecurity) obj;

				Interop.tsAuthInterfaces.IClientID cid = (Interop.tsAuthInterfaces.IClientID) m_SecurityObj;
				cid.ClientID = Sage.Security.StringEncoder.EncodeKey( EnterpriseObjectFactory.SOLVINOR_DEV_ID );
			}

			return ( bNeededCreation );
		}

		public static bool IsSecurityEnabled()
		{
			return ( Manager.IsSecurityEnabled() );
		}

		public static bool IsAuthenticated()
		{
			// Reports false whenever security is disabled, whatever the manager itself would
			// answer.
			return ( ( IsSecurityEnabled() ) && ( Manager.IsAuthenticated() == true ) );
		}

		public static bool IsAccessAllowed ( string solution, ushort featureID )
		{
			return ( IsAccessAllowed( solution, featureID.ToString() ) );
		}

		/// <summary>
		/// Access is allowed when security is disabled and denied when security is enabled but
		/// nobody is logged in. Otherwise it is checked as a task with the key solution:feature;
		/// for example, solution GL and feature 12 give GL:12.
		/// </summary>
		public static bool IsAccessAllowed ( string solution, string namedFeatureID )
		{
			bool bAccessAllowed = true;

			if ( IsSecurityEnabled() == true )
			{
				if ( Manager.IsAuthenticated() == true )
				{
					String sKey = String.Format( "{0}:{1}", solution, namedFeatureID );
					bAccessAllowed = ( Manager.IsAccessAllowed( sKey, "XS_TASK" ) );
				}
				else
				{
					bAccessAllowed = false;
				}
			}

			return ( bAccessAllowed );
		}

		public static bool Login ( String uid, String password )
		{
			return ( Manager.Login( uid, password ) == Interop.tsAuthInterfaces.eLResult.LSEC_SUCCESS );
		}

		public static bool UserPrefersDisabled()
		{
			String optValue = Sage.GoldInterop.tsxCore.GetPreference( Sage.GoldInterop.tsxCore.PrefLocation.Machine,
																	  GoldInterop.XPref.XPREF_TSPREF, 
																	  GoldInterop.XPref.XPREF_SECURED_MENU_DISPLAY );
			bool isDisabled = false;

			// A missing or empty preference means not disabled. Otherwise the result is disabled
			// unless the trimmed value equals XPREF_SEC_NO_DISPLAY.
			if ( ( optValue != null ) && ( optValue != String.Empty ) )
			{
				optValue = optValue.Trim();
				isDisabled = ( optValue != GoldInterop.XPref.XPREF_SEC_NO_DISPLAY );
			}

			return ( isDisabled );
		}
	}
}
