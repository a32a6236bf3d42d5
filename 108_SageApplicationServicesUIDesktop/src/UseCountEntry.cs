using System.Threading;

using Sage.GoldInterop;

namespace Sage.ApplicationServices.UI.Desktop
{
	/// <summary>
	/// Container class for a use entry in the dictionary.
	/// </summary>
	internal class UseCountEntry
	{
		private string				    _key			= null;
		private tsxUseCounter			_useCounter		= null;
		private int						_taskCount		= 0;
		private static readonly string	MTX_STR			= "_TS_USE_COUNT_MTX_";
		/// <summary>
		/// A named mutex, so use-counter access is serialized across processes as well as threads.
		/// </summary>
		private static Mutex			_useMtx			= new Mutex(false, MTX_STR);

		private	UseCountEntry()
		{
		}

		public	UseCountEntry(string key)
		{
			_key = key;
		}

		/// <summary>
		/// Increments the use counter.  
		/// The use counter is only incremented if it's the first task for a given key.
		/// This guarantees :
		/// 1. single user apps with multiple tasks are counted as 1
		/// 2. when all the tasks for an single user applications have closed or expired the session isn't terminated.
		/// </summary>
		/// <returns>true if the count is successfully incremented, false otherwise</returns>
		public bool Increment()
		{
			bool result = true;

			// only count usage if this is the first task for the entry
			if (_taskCount == 0)
			{
				// Only the first task for a key takes a use. Later tasks just raise the task
				// count.
				Lock();

				// This counter is kept until the last task decrements, so the use stays held while
				// any task is open.
				_useCounter = new tsxUseCounter(_key);
				if (_useCounter.UseStatus != tsxUseCounter.UseStatusEnum.tsxUseCountAvailble)
				{
					result = false;
				}

				Unlock();
			}

			if (result == true)
			{
				// On failure the task count is left unchanged, so the next attempt tries to obtain
				// a use again.
				_taskCount++;
			}

			return result;
		}
		public void Decrement()
		{
			_taskCount--;

			// Only the last task releases the use, by disposing the held counter.
			if (_taskCount == 0)
			{
				Lock();

				_useCounter.Dispose();
				_useCounter = null;

				Unlock();
			}
		}

		public int TaskCount
		{
			get {
				return _taskCount;
			}
		}

		public	int		UseCount
		{
			get 
			{
				int count = 0;

				Lock();
				if (_useCounter == null)
				{
					// will attempt to increment the use count
					// but we are going to take the result to be a false indication 
					// of use count availability and just take the current count
					tsxUseCounter useCounter = new tsxUseCounter(_key);
					count = useCounter.CurrentUses;
					if (useCounter.UseStatus == tsxUseCounter.UseStatusEnum.tsxUseCountAvailble)
					{
						count--;
					}
					useCounter.Dispose();
					useCounter = null;
				}
				else
				{
					count = _useCounter.CurrentUses;
				}
				Unlock();

				return count;
			}
		}
		public	int		MaxCount {
			get {
				int count = 0;

				Lock();
				if (_useCounter == null)
				{
					// There is no held counter, so a temporary one is read and disposed at once.
					tsxUseCounter useCounter = new tsxUseCounter(_key);
					count = useCounter.MaxUses;
					useCounter.Dispose();
					useCounter = null;
				}
				else 
				{
					count = _useCounter.MaxUses;
				}
				Unlock();

				return count;
			}
		}

		private static void Lock()
		{
			_useMtx.WaitOne();
		}

		private static void Unlock()
		{
			_useMtx.ReleaseMutex();
		}
	}
}
