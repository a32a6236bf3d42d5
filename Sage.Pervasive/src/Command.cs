using System;
using System.Data.Odbc;
using Microsoft.Win32;

namespace Sage.Pervasive
{
    /// <summary>
    /// A statement on a Pervasive connection. ODBC parameters are positional ("?"), so they are
    /// bound in the order they are first set; setting a name again changes its value.
    /// </summary>
    public class Command : IDisposable
    {
        private const string EngineSettings = @"SOFTWARE\Pervasive Software\MicroKernel Server Engine\Version 12\Settings";
        private readonly OdbcCommand _command;

        public Command(OdbcCommand command)
        {
            _command = command;
        }

        public void SetParameter(string name, object value)
        {
            if (_command.Parameters.Contains(name))
                _command.Parameters[name].Value = value ?? DBNull.Value;
            else
                _command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        }

        public Reader ExecuteQuery(string sql)
        {
            _command.CommandText = sql;
            return new Reader(_command.ExecuteReader());
        }

        public int ExecuteNonQuery(string sql)
        {
            _command.CommandText = sql;
            return _command.ExecuteNonQuery();
        }

        /// <summary>
        /// Switches on the engine's operation trace, which logs each data file operation to its
        /// "Trace File"; the engine reads the setting when it starts.
        /// </summary>
        public static void EnableTraceLog()
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey settings = key.CreateSubKey(EngineSettings))
            {
                settings.SetValue("Trace Operation", "yes");
            }
        }

        public void Dispose()
        {
            _command.Dispose();
        }
    }
}
