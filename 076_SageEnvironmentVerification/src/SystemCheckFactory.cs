/*
 * Each call builds a new read-only list holding a single, newly created WintertreeCheck, which is
 * the only check this factory supplies.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sage.Environment.Verification.Internal;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.Environment.Verification {
	public sealed class SystemCheckFactory: ISystemCheckFactory {
		public ReadOnlyCollection<ISystemCheck> CreateSystemChecks() {
			var result = new List<ISystemCheck>();
			result.Add( new WintertreeCheck() );
			return result.AsReadOnly();
		}
	}
}
