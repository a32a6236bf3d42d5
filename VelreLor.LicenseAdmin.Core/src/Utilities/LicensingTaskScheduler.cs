using System;
using System.IO;
using ScheduleTasks;

namespace VelreLor.LicenseAdmin.Core.Utilities
{
    /// <summary>
    /// Keeps the licence server's entitlements fresh: a daily scheduled task starts the licence administration
    /// program with /silent, which phones home when licences exist.
    /// </summary>
    public static class LicensingTaskScheduler
    {
        public const string SilentPhoneHomeTaskName = "License Administration Phone Home";
        private const string ProgramFileName = "VelreLor.LicenseAdmin.Windows.exe";

        public static void ScheduleSilentPhoneHomeTask()
        {
            var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ProgramFileName);
            new ScheduleTask(SilentPhoneHomeTaskName, program, "/silent", true, DateTime.Today.AddDays(1).AddHours(2)).Create();
        }
    }
}
