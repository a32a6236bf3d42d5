/*
 * Builds task scheduler XML for triggers and settings, then checks element names, child order and
 * values in the scheduler's namespace. Durations are expected in ISO 8601 form, such as PT5M or
 * P30D. Trigger elements that are optional appear only when set, and a zero trigger time limit is
 * left out, while every settings default is written. The property setters reject values out of
 * range and keep the value they had before.
 */
using System;
using System.Linq;
using System.Xml;
using NUnit.Framework;

namespace ScheduleTasks.Tests
{
	[TestFixture]
	public class TaskXmlTests
	{
		/// <summary>
		/// Namespace passed to every CreateElement call. ChildNames compares local names, so the
		/// prefix used makes no difference.
		/// </summary>
		private const string Ns = "http://schemas.microsoft.com/windows/2004/02/mit/task";

		private static string[] ChildNames(XmlElement element)
		{
			// Returns local names in document order, so the assertions check both that children
			// are present and that they come in the order expected.
			return element.ChildNodes.Cast<XmlNode>().Select(n => n.LocalName).ToArray();
		}

		[Test]
		public void DailyCalendarTrigger_WritesScheduleByDayThenCommonChildren()
		{
			XmlDocument doc = new XmlDocument();
			// With the daily flag on, a day schedule with DaysInterval 1 comes before the children
			// that every trigger has.
			XmlElement trigger = new CalendarTrigger(true, new DateTime(2026, 1, 2, 9, 5, 0)).CreateElement(doc, Ns);

			Assert.AreEqual("CalendarTrigger", trigger.LocalName);
			CollectionAssert.AreEqual(new[] { "ScheduleByDay", "Enabled", "StartBoundary" }, ChildNames(trigger));
			Assert.AreEqual("1", trigger["ScheduleByDay"]["DaysInterval"].InnerText);
			// The start time is written to the second with no time-zone suffix, so 9:05 becomes
			// T09:05:00.
			Assert.AreEqual("2026-01-02T09:05:00", trigger["StartBoundary"].InnerText);
		}

		[Test]
		public void NotDailyCalendarTrigger_HasNoSchedule()
		{
			XmlElement trigger = new CalendarTrigger(false).CreateElement(new XmlDocument(), Ns);

			Assert.IsNull(trigger["ScheduleByDay"]);
		}

		[Test]
		public void TimeTrigger_WritesRandomDelayRepetitionAndPositiveTimeLimit()
		{
			TimeTrigger timeTrigger = new TimeTrigger(TimeSpan.FromMinutes(5), TimeSpan.FromHours(1))
			{
				RandomDelay = TimeSpan.FromMinutes(2),
				EndBoundary = new DateTime(2026, 2, 1),
				ExecutionTimeLimit = TimeSpan.FromHours(2),
			};

			XmlElement trigger = timeTrigger.CreateElement(new XmlDocument(), Ns);

			// RandomDelay comes before the shared children. EndBoundary follows because it was
			// set, then Repetition and the time limit.
			CollectionAssert.AreEqual(new[] { "RandomDelay", "Enabled", "StartBoundary", "EndBoundary", "Repetition", "ExecutionTimeLimit" },
				ChildNames(trigger));
			Assert.AreEqual("PT2M", trigger["RandomDelay"].InnerText);
			CollectionAssert.AreEqual(new[] { "Interval", "Duration", "StopAtDurationEnd" }, ChildNames(trigger["Repetition"]));
			// The 5-minute interval is written as PT5M and the 1-hour duration as PT1H.
			Assert.AreEqual("PT5M", trigger["Repetition"]["Interval"].InnerText);
			Assert.AreEqual("PT1H", trigger["Repetition"]["Duration"].InnerText);
		}

		[Test]
		public void TriggerWithoutInterval_OrWithZeroLimits_LeavesThemOut()
		{
			// With no interval and a zero limit, both Repetition and ExecutionTimeLimit are left
			// out, unlike the 2-hour limit in the test above.
			TimeTrigger timeTrigger = new TimeTrigger { ExecutionTimeLimit = TimeSpan.Zero };

			XmlElement trigger = timeTrigger.CreateElement(new XmlDocument(), Ns);

			CollectionAssert.AreEqual(new[] { "Enabled", "StartBoundary" }, ChildNames(trigger));
		}

		[Test]
		public void RepetitionInterval_OutsideOneMinuteTo31Days_ThrowsAndKeepsTheOldValue()
		{
			TimeTrigger trigger = new TimeTrigger(TimeSpan.FromMinutes(10));

			Assert.Throws<ArgumentOutOfRangeException>(() => trigger.RepetitionInterval = TimeSpan.FromSeconds(30));
			Assert.Throws<ArgumentOutOfRangeException>(() => trigger.RepetitionInterval = TimeSpan.FromDays(32));
			// Both rejected assignments leave the interval at its earlier 10 minutes.
			Assert.AreEqual(TimeSpan.FromMinutes(10), trigger.RepetitionInterval);
		}

		[Test]
		public void Settings_WritesDefaultsInOrder()
		{
			XmlElement settings = new TaskSettings().CreateElement(new XmlDocument(), Ns);

			Assert.AreEqual("Settings", settings.LocalName);
			// Every default is written in this fixed order, including the ones that are off.
			CollectionAssert.AreEqual(new[] { "AllowStartOnDemand", "MultipleInstancesPolicy", "DisallowStartIfOnBatteries",
				"StopIfGoingOnBatteries", "AllowHardTerminate", "StartWhenAvailable", "RunOnlyIfNetworkAvailable", "WakeToRun",
				"Enabled", "Hidden", "ExecutionTimeLimit", "Priority", "RunOnlyIfIdle" }, ChildNames(settings));
			Assert.AreEqual("IgnoreNew", settings["MultipleInstancesPolicy"].InnerText);
			Assert.AreEqual("true", settings["Enabled"].InnerText);
			// Settings still write a zero limit, as PT0S, while a trigger leaves it out.
			Assert.AreEqual("PT0S", settings["ExecutionTimeLimit"].InnerText);
			Assert.AreEqual("7", settings["Priority"].InnerText);
		}

		[Test]
		public void Settings_OptionalElementsAndUnknownPolicy()
		{
			// NetworkProfileName and DeleteExpiredTaskAfter are not among the defaults above and
			// appear only when set. The value 9 is not a member of the enum.
			TaskSettings taskSettings = new TaskSettings
			{
				NetworkProfileName = "Office",
				DeleteExpiredTaskAfter = TimeSpan.FromDays(30),
				MultipleInstancesPolicy = (MultipleInstancesPolicyType)9,
			};

			XmlElement settings = taskSettings.CreateElement(new XmlDocument(), Ns);

			Assert.AreEqual("Office", settings["NetworkProfileName"].InnerText);
			// An expiry of 30 days is written as P30D.
			Assert.AreEqual("P30D", settings["DeleteExpiredTaskAfter"].InnerText);
			// An unknown policy falls back to IgnoreNew instead of failing.
			Assert.AreEqual("IgnoreNew", settings["MultipleInstancesPolicy"].InnerText);
		}

		[Test]
		public void Settings_RejectOutOfRangePriorityAndNegativeExpiry()
		{
			// A priority of 10 is accepted. The later values 11 and -1 throw and leave the
			// priority at 10.
			TaskSettings settings = new TaskSettings { Priority = 10 };

			Assert.Throws<ArgumentOutOfRangeException>(() => settings.Priority = 11);
			Assert.Throws<ArgumentOutOfRangeException>(() => settings.Priority = -1);
			Assert.AreEqual(10, settings.Priority);
			Assert.Throws<ArgumentOutOfRangeException>(() => settings.DeleteExpiredTaskAfter = TimeSpan.FromDays(-1));
			// A zero expiry is allowed; only negative spans are rejected.
			Assert.DoesNotThrow(() => settings.DeleteExpiredTaskAfter = TimeSpan.Zero);
		}
	}
}
