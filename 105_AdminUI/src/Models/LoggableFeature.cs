/*
 * Describes the features whose logging level can be set: each instance pairs an event source name
 * with a level, a display label looked up from that name, and a sink that defaults to DefaultSink.
 * The static properties return one shared instance per feature, and DefaultLoggableFeatures wraps
 * those instances in a new collection. Because every instance property has a public setter,
 * changing a level on one of them changes it for every caller holding that instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AdminUI.Models
{
	public class LoggableFeature
	{
		private const string LogDisplayNameMobileProjects = "Mobile Projects";
		private const string LogDisplayNameMobileDashboard = "Mobile Dashboard";
		private const string LogDisplayNameReporting = "Reporting";
		private const string LogDisplayNameReplicator = "Replicator";
		private const string LogDisplayNameSystemAdministrator = "System Administrator";
		private const string LogDisplayNameDppApi = "Third Party APIs";
		private const string LogDisplayNameQXMCreateAndPopulate = "Debug - QXM Create And Populate";
		private const string LogDisplayNameAccountingServices = "Accounting Services";

		private const string MobileProjectsEventSource = "MobileProjectsEventSource";
		private const string DppApiEventSource = "DppApiEventSource";
		private const string MobileDashboardEventSource = "MobileDashboardEventSource";
		private const string SystemAdministratorEventSource = "SystemAdministratorEventSource";
		private const string ReplicatorEventSource = "ReplicatorEventSource";
		private const string ReportingEventSource = "ReportingEventSource";
		private const string QXMCreateAndPopulateEventSource = "QXMCreateAndPopulateEventSource";
		private const string AccountingServicesEventSource = "AccountingServiceEventSource";

		public const string DefaultSink = "ELNETIA300Infrastructure";

		/// <summary>
		/// Every predefined feature starts at Error.
		/// </summary>
		public static LoggableFeature MobileProjects { get; } = new LoggableFeature(MobileProjectsEventSource, LoggingLevels.Error);
		public static LoggableFeature DppApi { get; } = new LoggableFeature(DppApiEventSource, LoggingLevels.Error);
		public static LoggableFeature MobileDashboard { get; } = new LoggableFeature(MobileDashboardEventSource, LoggingLevels.Error);
		/// <summary>
		/// Replicator is the only predefined feature with its own sink; all others keep
		/// DefaultSink.
		/// </summary>
		public static LoggableFeature Replicator { get; } = new LoggableFeature(ReplicatorEventSource, LoggingLevels.Error, "SQLReplicator");
		public static LoggableFeature Reporting { get; } = new LoggableFeature(ReportingEventSource, LoggingLevels.Error);
		public static LoggableFeature QXMCreateAndPopulate { get; } = new LoggableFeature(QXMCreateAndPopulateEventSource, LoggingLevels.Error);
		public static LoggableFeature SystemAdministrator { get; } = new LoggableFeature(SystemAdministratorEventSource, LoggingLevels.Error);
		/// <summary>
		/// Passes the literal string that the matching case in FeatureDisplayNames expects, which
		/// gives the label Accounting Services.
		/// </summary>
		public static LoggableFeature AccountingServices { get; } = new LoggableFeature("AccountingServicesEventSource", LoggingLevels.Error);
		/// <summary>
		/// The initializer runs before either constructor body, so the three-argument constructor
		/// overwrites it after the two-argument one has run.
		/// </summary>
		public string SinkName { get; set; } = DefaultSink;

		public string Feature { get; set; }
		public LoggingLevels LoggingLevel { get; set; }
		public string DisplayName { get; set; }

		public LoggableFeature(string feature, LoggingLevels level)
		{
			Feature = feature;
			LoggingLevel = level;
			// Unknown feature names get an empty label rather than an exception.
			DisplayName = FeatureDisplayNames(feature);
		}

		public LoggableFeature(string feature, LoggingLevels level, string sinkName)
			: this(feature, level)
		{
			SinkName = sinkName;
		}

		private static string FeatureDisplayNames(string feature)
		{
			// Matching is exact and case-sensitive; for example ReplicatorEventSource gives
			// Replicator, while replicatoreventsource falls to the default.
			switch (feature)
			{
				case MobileProjectsEventSource:
					return LogDisplayNameMobileProjects;
				case DppApiEventSource:
					return LogDisplayNameDppApi;
				case MobileDashboardEventSource:
					return LogDisplayNameMobileDashboard;
				case ReplicatorEventSource:
					return LogDisplayNameReplicator;
				case SystemAdministratorEventSource:
					return LogDisplayNameSystemAdministrator;
				case ReportingEventSource:
					return LogDisplayNameReporting;
				case QXMCreateAndPopulateEventSource:
					return LogDisplayNameQXMCreateAndPopulate;
				case "AccountingServicesEventSource":
					return LogDisplayNameAccountingServices;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// QXMCreateAndPopulate is left out, so lists built from this property do not include it;
		/// the order here is the order callers receive.
		/// </summary>
		public static IEnumerable<LoggableFeature> DefaultLoggableFeatures =>
					new Collection<LoggableFeature> { MobileProjects, MobileDashboard, Reporting, Replicator, SystemAdministrator, DppApi, AccountingServices };
	}
}
