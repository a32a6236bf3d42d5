/*
 * Settable progress state: a maximum, a current position and a status text.
 */
using System;

namespace Sage.Business.Transportation
{
	public interface IProgress
	{
		int Max { get; set; }
		int Current { get; set; }
		string Status { get; set; }
	}
}
