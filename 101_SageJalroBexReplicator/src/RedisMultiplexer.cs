/*
 * Holds one shared StackExchange.Redis ConnectionMultiplexer whose endpoint comes from the
 * redisHost and redisPort app settings, connecting on first use and reconnecting when Server
 * changes.
 */
using Sage.Diagnostics;
using Sage.Environment;
using StackExchange.Redis;
using System.Configuration;

namespace Sage.JalroBex.Replicator
{
    internal class RedisMultiplexer
    {
        private static ConnectionMultiplexer _client;
        public static ConnectionMultiplexer Client
        {
            get
            {
                // Connects on the first read; later reads return the same multiplexer until the
                // Server setter replaces it.
                if (_client == null)
                {
                    using (new ScopeLogger("Trace"))
                    {
                        _client = ConnectionMultiplexer.Connect(GetConnectionConfig());
                    }
                }
                return _client;
            }
        }

        private static string _server;
        public static string Server
        {
            get
            {
                if (_server == null)
                {
                    _server = ConfigurationManager.AppSettings["redisHost"];
                }
                return _server;
            }
            set
            {
                // A changed value disposes the old client and reconnects at once; assigning null
                // makes the getter reload redisHost, so it reconnects to the configured host.
                if (value != _server)
                {
                    _server = value;
                    using (new ScopeLogger("Trace"))
                    {
                        _client?.Dispose();
                        _client = ConnectionMultiplexer.Connect(GetConnectionConfig());
                    }
                }
                _server = value;
            }
        }

        public static string Port => ConfigurationManager.AppSettings["redisPort"];

        private static string GetConnectionConfig()
        {
            var options = new string[] { $"allowAdmin=true" };
            // Example: host cache01 and port 6379 give cache01:6379,allowAdmin=true.
            return $"{Server}:{Port},{string.Join(",", options)}";
        }

        public static string GetEndpointString()
        {
            return $"{Server}:{Port}";
        }
    }
}
