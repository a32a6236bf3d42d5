// Stand-in for the product's Sage.GoldInterop use counter (tsxUseCounter), the client of its licence seat server,
// which is not available here: only the members that the callers use. Like any stand-in for a licence server it
// always refuses: use counting applies to every key, no seat is ever available, and no key or setting changes that.
using System;

namespace Sage.GoldInterop
{
	public class tsxUseCounter : IDisposable
	{
		public enum UseStatusEnum
		{
			tsxUseCountAvailble,
			tsxUseCountNotAvailable
		}

		private readonly string _key;

		/// <summary>Asks the licence server for a seat of the key; the stand-in never gets one.</summary>
		public tsxUseCounter(string key)
		{
			_key = key;
		}

		public UseStatusEnum UseStatus
		{
			get { return UseStatusEnum.tsxUseCountNotAvailable; }
		}

		public int CurrentUses
		{
			get { return 0; }
		}

		public int MaxUses
		{
			get { return 0; }
		}

		public bool IsUseCountApplicable()
		{
			return true;
		}

		public void Dispose()
		{
		}
	}
}
