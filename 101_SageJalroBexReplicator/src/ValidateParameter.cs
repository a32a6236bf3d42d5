/*
 * Argument guard: throws ArgumentNullException carrying the given parameter name when a value is
 * null.
 */
using System;

namespace Sage.JalroBex.Replicator
{
	public static class ValidateParameter
	{
		#region Methods

		public static void IsNotNull(Object parameter, String parameterName)
		{ 
			if (parameter == null)
				throw new ArgumentNullException(parameterName); 
		}

        #endregion Methods
    }
}
