using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Security.Cryptography;

using System.Windows.Forms;


using Sage.UI.AppShell;

using Sage.Diagnostics;

using Sage.GoldInterop;

using Sage.Messaging;

namespace Sage.ApplicationServices.UI.Desktop
{
	using MessageTarget = System.Collections.DictionaryEntry;	
	
	/// <summary>
	/// This is the accounting use count manager.  
	/// The objective of this class is to allow a task to increment and decrement the global use count.
	/// see also <see cref="AccountingUseCountManagerFactory"/>
	/// </summary>
	[ComVisible(false)]
	class AccountingUseCountManager : IUseCounter 
	{
		/// <summary>
		/// Container for the use tracked in this Application
		/// </summary>
		private static Hashtable			_uses = new Hashtable();	// list of uses for keys managed

		/// <summary>
		/// Application use key of the use counter.  This application uses this key exclusively for counting it's uses.
		/// </summary> 
		private	string						_key = null;				// the key managed by this instance of the counter


		/// <summary>
		/// Kept private so every manager carries a key.
		/// </summary>
		private	AccountingUseCountManager()
		{
		}

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="appAbbrev">Application abbreviation</param>
		public AccountingUseCountManager(string appAbbrev) 
		{			
			// set the key for this manager
			_key = appAbbrev;

			// check for a valid key
			if (IsKeyValid())
			{
				// register for increment / decrement
				lock (_uses) 
				{
					// A second manager for the same key shares the existing entry, so task counts
					// from both combine in one entry.
					if (!_uses.ContainsKey(Key)) 
					{
						_uses.Add(Key, new UseCountEntry(Key));
					}
				}
			}
		}	

		/// <summary>
		/// Indicates if the count is applicable.
		/// This translates to the number of uses is >= 0.
		/// 
		/// Any value less than 0 is equivalent to an unlimited use product.
		/// </summary>
		/// <returns><b>true</b> if the use manager is applicable, otherwise <b>false</b>.</returns>
		public bool IsApplicable()
		{
			// A null key is never applicable, and the factory then hands out a pass-through
			// counter instead.
			bool isApplicable = false;
			if (IsKeyValid())
			{
				// A fresh counter for each query, disposed straight after, so nothing is held
				// between calls.
				tsxUseCounter uc = new tsxUseCounter(Key);

				isApplicable = uc.IsUseCountApplicable();

				uc.Dispose();
				uc = null;
			}
			return isApplicable;
		}

		public int MaxCount
		{
			get 
			{
				// A null key reports zero.
				int maxUses = 0;
				if (IsKeyValid()) 
				{
					lock (_uses) 
					{
						UseCountEntry c = (UseCountEntry)_uses[Key];
						if (c == null) 
						{
							// The constructor adds an entry for every non-null key and nothing
							// here removes one, so a lookup miss is reported as an error.
							Thrower.LogAndThrow(new NullReferenceException("Use Count Entry cannot be found"));
						}
						maxUses = c.MaxCount;
					}
				}
				return maxUses;
			}
		}

		public int CurrentCount 
		{
			get 
			{
				int currCount = 0;
				if (IsKeyValid()) 
				{
					lock (_uses) 
					{
						UseCountEntry c = (UseCountEntry)_uses[Key];
						if (c == null) 
						{
							Thrower.LogAndThrow(new NullReferenceException("Use Count Entry cannot be found"));
						}
						currCount = c.UseCount;
					}
				}

				return currCount;
			}
		}

		public	bool	Increment ()
		{
			// A null key reports success without counting anything.
			bool result = true;
			if (IsKeyValid()) 
			{
				lock (_uses) 
				{
					UseCountEntry c = (UseCountEntry)_uses[Key];
					if (c == null) 
					{
						Thrower.LogAndThrow(new NullReferenceException("Use Count Entry cannot be found"));
					}
					// False when the entry could not obtain a use.
					result = c.Increment();
				}
			}
			return result;
		}
		
		public	void	Decrement ()
		{
			// test if key exists before attempting to decrement use count 
			// the consumer seeking to decrement the use count instantiates a session counter
			// whose constructor then tries to decrement the count.
			// if the key doesn't exist then no count was registered by this app - proceed to 
			// avoid tracing an error.

			if (IsKeyValid()) 
			{
				lock (_uses) 
				{
					UseCountEntry c = (UseCountEntry)_uses[Key];
					if (c == null) 
					{
						Thrower.LogAndThrow(new NullReferenceException("Decrement Operation:  Use Count Entry cannot be found"));
					}
				c.Decrement();
				}
			}
		}

		private bool IsKeyValid() 
		{
			return _key != null;
		}

		/// <summary>
		/// True while at least one task in this app domain holds a counted use for the key.
		/// </summary>
		private bool IsUseInThisAppDomain()
		{
			UseCountEntry whatsUp;

			lock (_uses) 
			{
				whatsUp = (UseCountEntry)_uses[Key];

				if (whatsUp == null) 
				{
					Thrower.LogAndThrow(new NullReferenceException("Use Count Entry cannot be found"));
				}
			}		
			// test if there are multiple tasks
			return whatsUp.TaskCount > 0;
		}

		/// <summary>
		/// Throws for a null key. Public members check IsKeyValid first so they never reach this.
		/// </summary>
		private string Key 
		{
			get 
			{
				if (!IsKeyValid())
				{
					Thrower.LogAndThrow(new InvalidOperationException("Key is invalid."));
				}
				return _key;
			}
		}
	}

	/// <summary>
	/// Pass through counter for applications not currently tracking use / allowing unlimited uses
	/// 
	/// e.g. QuickBooks
	/// </summary>
	[ComVisible(false)]
	class PassThruUseCounter : IUseCounter 
	{
		/// <summary>
		/// Always allows the task to start.
		/// </summary>
		public	bool	Increment () 
		{
			return true;
		}

		public	void	Decrement () 
		{
			//no op
		}

		/// <summary>
		/// Reports not applicable, so callers treat the product as uncounted.
		/// </summary>
		public	bool	IsApplicable ()
		{
			// Essentially this is a key for an app which is either :
			//
			//	1. doesn't need a use count manager
			//		or
			//	2. isn't currently integrated with TS use counting (QBAU or other)

			return false;
		}

		public	int		MaxCount 
		{
			get 
			{
				return 0;
			}
		}

		public	int		CurrentCount 
		{
			get
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// Factory class for Use Count Managers.
	/// </summary>
	public class AccountingUseCountManagerFactory : IUseCounterFactory 
	{
		/// <summary>
		/// Creates an instance of an <see cref="AccountingUseCountManager"/> for the key, or
		/// a <see cref="PassThruUseCounter"/> if access counting isn't applicable.
		/// </summary>
		/// <param name="key">APP_ABBREV use key</param>
		/// <returns>An instance of the IUseCount interface.</returns>
		public	static IUseCounter Create ( object key )
		{
			// Routes through the explicit interface implementation so the static and interface
			// paths behave the same.
			IUseCounterFactory usageManager = new AccountingUseCountManagerFactory();
			return usageManager.Create(key);
		}

		/// <summary>
		/// Creates a <see cref="PassThruUseCounter"/>.
		/// </summary>
		/// <returns>An instance of the IUseCount interfaxe.</returns>
		public static IUseCounter CreatePassThru()
		{
			return new PassThruUseCounter();
		}

		/// <summary>
		/// Determines if the accounting use count manager for the key is applicable.
		/// </summary>
		/// <param name="key">APP_ABBREV use key</param>
		/// <returns>True if the key is applicable, false otherwise.</returns>
		public	static bool IsApplicable ( object key )
		{
			IUseCounterFactory usageManager = new AccountingUseCountManagerFactory();
			return usageManager.IsApplicable(key);
		}

		#region IUseCounterFactory Members

		IUseCounter IUseCounterFactory.Create(object key)
		{
			// The key must be a string or null, otherwise the cast throws. Constructing the
			// manager registers an entry in the shared table even when a pass-through is returned
			// instead.
			IUseCounter uc = new AccountingUseCountManager((string)key);
			if (!uc.IsApplicable()) 
			{
				uc = new PassThruUseCounter();
			}
			return uc;
		}
		bool IUseCounterFactory.IsApplicable(object key)
		{
			// This check also leaves an entry registered for the key.
			return new AccountingUseCountManager((string)key).IsApplicable();
		}
		#endregion
	}
}
