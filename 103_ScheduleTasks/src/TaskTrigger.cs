/*
 * Builds trigger XML for a scheduled task in a template-method style: the public CreateElement
 * asks a subclass for its root element through CreateTriggerRootElement and then appends the
 * shared children. These are Enabled, StartBoundary, an optional EndBoundary, an optional
 * Repetition block and an optional ExecutionTimeLimit. The repetition interval is checked on
 * assignment to lie between one minute and 31 days. An interval that was never set stays zero, and
 * in that case no Repetition block is written. CalendarTrigger can add a ScheduleByDay block with
 * a fixed one-day interval, and TimeTrigger adds RandomDelay when it is positive.
 */
using System;
using System.Xml;

namespace ScheduleTasks {
    public abstract class TaskTrigger {
        public static readonly TimeSpan FiveMinutesSpan = new TimeSpan(0, 5, 0);
        public static readonly TimeSpan OneMinuteSpan = new TimeSpan(0, 1, 0);
        /// <summary>
        /// This is the inclusive upper bound for RepetitionInterval, and OneMinuteSpan is the lower
        /// bound.
        /// </summary>
        public static readonly TimeSpan ThirtyOneDaysSpan = new TimeSpan(31, 0, 0, 0);

        /// <summary>
        /// Starts at zero, which is outside the allowed range, so triggers built without an
        /// interval are written without repetition.
        /// </summary>
        private TimeSpan _repetitionInterval;

        public bool Enable { get; set; } = true;
        /// <summary>
        /// Evaluated when each instance is built, so it is five minutes after construction, not
        /// after serialization; constructors that take a startBoundary then overwrite it.
        /// </summary>
        public DateTime StartBoundary { get; set; } = DateTime.Now + FiveMinutesSpan;

        protected TaskTrigger() { }

        /// <summary>
        /// Assignment goes through the validating setter, so for example a 30-second interval makes
        /// the constructor throw.
        /// </summary>
        protected TaskTrigger(TimeSpan repetitionInterval) {
            RepetitionInterval = repetitionInterval;
        }

        protected TaskTrigger(TimeSpan repetitionInterval, TimeSpan repetitionDuration) {
            RepetitionInterval = repetitionInterval;
            // The duration is not validated; a value under one minute is simply left out of the
            // XML later.
            RepetitionDuration = repetitionDuration;
        }

        public DateTime? EndBoundary { get; set; } = null;
        /// <summary>
        /// Written only when it has a value greater than zero; null, zero or a negative value add
        /// no element.
        /// </summary>
        public TimeSpan? ExecutionTimeLimit { get; set; } = null;

        public TimeSpan RepetitionDuration { get; set; }

        public TimeSpan RepetitionInterval {
            get { return _repetitionInterval; }
            set {
                // Example: one minute and exactly 31 days are accepted, while 59 seconds or 31
                // days plus one second throw.
                if (!IsInRepetitionIntervalRange(value)) {
                    throw new ArgumentOutOfRangeException("RepetitionInterval",
                        string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            "Value must be between {0} and {1} days (inclusive).", OneMinuteSpan,
                            ThirtyOneDaysSpan));
                }
                _repetitionInterval = value;
            }
        }

        public bool RepetitionStopAtDurationEnd { get; set; } = false;

        public XmlElement CreateElement(XmlDocument doc, string docNameSpace) {
            if (doc == null) {
                throw new ArgumentNullException("doc");
            }
            // The subclass root is built first, so its own children, such as RandomDelay, come
            // before Enabled in the output.
            XmlElement trigger = CreateTriggerRootElement(doc, docNameSpace);

            XmlElement enabled = doc.CreateElement("Enabled", docNameSpace);
            enabled.InnerText = XmlConvert.ToString(Enable);

            trigger.AppendChild(enabled);

            //StartBoundary is a little more complicated because of the varied
            //ways to serialize DateTime objects in XML
            XmlElement startBoundary = doc.CreateElement("StartBoundary", docNameSpace);
            // The "s" format gives a sortable local date and time with no time zone offset, and
            // the invariant culture keeps the digits and separators fixed.
            startBoundary.InnerText = StartBoundary.ToString("s",
                System.Globalization.CultureInfo.InvariantCulture);
            trigger.AppendChild(startBoundary);

            if (EndBoundary.HasValue) {
                XmlElement endBoundary = doc.CreateElement("EndBoundary", docNameSpace);
                endBoundary.InnerText = EndBoundary.Value.ToString("s",
                    System.Globalization.CultureInfo.InvariantCulture);
                trigger.AppendChild(endBoundary);
            }

            // False when the interval was never set, because zero is below one minute.
            if (IsValidRepetitionInterval()) {
                XmlElement repetition = doc.CreateElement("Repetition", docNameSpace);
                XmlElement interval = doc.CreateElement("Interval", docNameSpace);
                interval.InnerText = XmlConvert.ToString(RepetitionInterval);
                repetition.AppendChild(interval);
                // Example: an interval of 5 minutes and a duration of 1 hour give Interval "PT5M"
                // and Duration "PT1H"; a zero duration leaves Duration out.
                if (IsValidRepetitionDuration()) {
                    XmlElement duration = doc.CreateElement("Duration", docNameSpace);
                    duration.InnerText = XmlConvert.ToString(RepetitionDuration);
                    repetition.AppendChild(duration);
                }
                // StopAtDurationEnd is written whenever a Repetition block is written, even when
                // Duration was left out.
                XmlElement stopAtDurationEnd = doc.CreateElement("StopAtDurationEnd", docNameSpace);
                stopAtDurationEnd.InnerText = XmlConvert.ToString(RepetitionStopAtDurationEnd);
                repetition.AppendChild(stopAtDurationEnd);

                trigger.AppendChild(repetition);
            }
            if (ExecutionTimeLimit.HasValue) {
                if (ExecutionTimeLimit.Value > TimeSpan.Zero) {
                    XmlElement executionTimeLimit = doc.CreateElement("ExecutionTimeLimit", docNameSpace);
                    executionTimeLimit.InnerText = XmlConvert.ToString(ExecutionTimeLimit.Value);
                    trigger.AppendChild(executionTimeLimit);
                }
            }
            return trigger;
        }

        protected abstract XmlElement CreateTriggerRootElement(XmlDocument doc, string docNameSpace);

        /// <summary>
        /// Static because the setter uses it to reject values, and IsValidRepetitionInterval uses
        /// it to decide what to write.
        /// </summary>
        private static bool IsInRepetitionIntervalRange(TimeSpan value) {
            return OneMinuteSpan <= value && value <= ThirtyOneDaysSpan;
        }

        private bool IsValidRepetitionDuration() {
            return RepetitionDuration >= OneMinuteSpan;
        }

        private bool IsValidRepetitionInterval() {
            return IsInRepetitionIntervalRange(RepetitionInterval);
        }
    }

    /// <summary>
    /// Adds a ScheduleByDay child only when IsDaily is true; otherwise the CalendarTrigger element
    /// carries just the shared children.
    /// </summary>
    public class CalendarTrigger : TaskTrigger {
        public CalendarTrigger(bool isDaily) {
            IsDaily = isDaily;
        }

        public CalendarTrigger(bool isDaily, DateTime startBoundary) {
            IsDaily = isDaily;
            StartBoundary = startBoundary;
        }

        /// <summary>
        /// The false initializer runs before the constructor body, so the constructor argument
        /// always wins.
        /// </summary>
        public bool IsDaily { get; set; } = false;

        protected override XmlElement CreateTriggerRootElement(XmlDocument doc, string docNameSpace) {
            if (doc == null) {
                throw new ArgumentNullException("doc");
            }
            XmlElement trigger = doc.CreateElement("CalendarTrigger", docNameSpace);

            if (IsDaily) {
                XmlElement scheduleByDay = doc.CreateElement("ScheduleByDay", docNameSpace);
                XmlElement daysInterval = doc.CreateElement("DaysInterval", docNameSpace);
                // The day interval is fixed at 1 and written as "1", so a daily trigger means
                // every single day.
                daysInterval.InnerText = XmlConvert.ToString(1);
                scheduleByDay.AppendChild(daysInterval);

                trigger.AppendChild(scheduleByDay);
            }

            return trigger;
        }
    }

    public class TimeTrigger : TaskTrigger {
        /// <summary>
        /// Leaves the interval at zero, so the trigger fires once at StartBoundary with no
        /// repetition.
        /// </summary>
        public TimeTrigger() { }

        public TimeTrigger(TimeSpan repetitionInterval) : base(repetitionInterval) { }

        public TimeTrigger(TimeSpan repetitionInterval, DateTime startBoundary) : base(repetitionInterval) {
            StartBoundary = startBoundary;
        }

        public TimeTrigger(TimeSpan repetitionInterval, TimeSpan repetitionDuration) : base(repetitionInterval,
            repetitionDuration) { }

        public TimeSpan RandomDelay { get; set; } = TimeSpan.Zero;

        protected override XmlElement CreateTriggerRootElement(XmlDocument doc, string docNameSpace) {
            if (doc == null) {
                throw new ArgumentNullException("doc");
            }
            XmlElement trigger = doc.CreateElement("TimeTrigger", docNameSpace);
            // Only a positive delay is written; the default of zero, or a negative value, adds no
            // RandomDelay element.
            if (RandomDelay > TimeSpan.Zero) {
                XmlElement randomDelay = doc.CreateElement("RandomDelay", docNameSpace);
                randomDelay.InnerText = XmlConvert.ToString(RandomDelay);
                trigger.AppendChild(randomDelay);
            }
            return trigger;
        }
    }
}
