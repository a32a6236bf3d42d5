/*
 * Generic named queue contract: count, enqueue, blocking or timed receive, purge, delete.
 */
using System;

namespace Sage.JalroBex.Replicator
{
	public interface IQueue<T> : IDisposable
	{
		string Name { get; }
		Int32 Count();
		void Delete();
		bool Enqueue(T entry);
		void Purge();
		T Receive();
		T Receive(TimeSpan timeout);
	}
}
