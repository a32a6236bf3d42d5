/*
 * Converts LoggingLevels to and from their display strings and lists the levels offered for
 * selection; the two conversions are exact inverses over the five named levels.
 */
using System;
using System.Collections.Generic;

namespace AdminUI.Models
{
	public static class LoggingLevelExtensions
	{
		public static IEnumerable<LoggingLevels> Levels
		{
			get
			{
				return new[] { LoggingLevels.None, LoggingLevels.Warning, LoggingLevels.Error, LoggingLevels.Informational, LoggingLevels.Verbose };
			}
		}

		/// <summary>
		/// Same as Levels minus None, for settings that must name an actual level.
		/// </summary>
		public static IEnumerable<LoggingLevels> ValidConfigurationLevels
		{
			get
			{
				return new[] { LoggingLevels.Warning, LoggingLevels.Error, LoggingLevels.Informational, LoggingLevels.Verbose };
			}
		}

		public static string Description(this LoggingLevels value)
		{
			switch (value)
			{
				case LoggingLevels.None:
					return "None";
				case LoggingLevels.Warning:
					return "Warning";
				case LoggingLevels.Error:
					return "Error";
				case LoggingLevels.Informational:
					return "Informational";
				case LoggingLevels.Verbose:
					return "Verbose";
				default:
					break;
			}

			// Reached for any value outside the five named members, such as an integer cast to
			// LoggingLevels.
			throw new ArgumentOutOfRangeException("value", value, null);
		}

		public static LoggingLevels ToLoggingLevel(string description)
		{
			// Case-sensitive exact match: "error" or a null string falls to the default and
			// throws.
			switch (description)
			{
				case "None":
					return LoggingLevels.None;
				case "Warning":
					return LoggingLevels.Warning;
				case "Error":
					return LoggingLevels.Error;
				case "Informational":
					return LoggingLevels.Informational;
				case "Verbose":
					return LoggingLevels.Verbose;
				default:
					break;
			}

			throw new ArgumentOutOfRangeException("description", description, null);
		}
	}
}
