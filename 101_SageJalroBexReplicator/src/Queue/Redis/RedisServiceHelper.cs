/*
 * Makes sure a Redis server runs as a Windows service before it is used. On Windows it asks the
 * service manager for the service. When the service is absent, it installs it by running sc.exe
 * against redis-server.exe, found under a shared directory read from the registry. It then starts
 * the service if it is not already running. Each step that cannot finish throws an Exception with
 * a descriptive message, so callers learn of failure only by exception. On other platforms it
 * returns at once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Sage.JalroBex.Replicator.Queue.Redis
{
	public class RedisServiceHelper
	{
		public static void EnsureRedisServiceIsInstalledAndRunning()
		{
			// Only Windows has a service manager to register redis-server with; elsewhere the
			// redis-server at redisHost:redisPort is started by the system (see README).
			if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
				return;

			// Install before building the controller, since a ServiceController for an
			// unregistered name cannot report a status.
			if (!ServiceController.GetServices().Any(s => s.ServiceName == RedisServiceName))
				InstallRedisService();

			var controller = new ServiceController(RedisServiceName);
			if (controller.Status != ServiceControllerStatus.Running)
				StartRedisService(controller);
		}


		private static void StartRedisService(ServiceController service)
		{
			service.Start();
			// Waits at most five seconds for the Running state.
			service.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 5));

			if (service.Status != ServiceControllerStatus.Running)
				throw new Exception($"Unable to start {RedisServiceDisplayName}.");
		}

		private static void InstallRedisService()
		{
			var redisDir = GetTsSharedDirectory();

			if (String.IsNullOrEmpty(redisDir))
				throw new Exception($"Unable to create {RedisServiceDisplayName}. Shared Directory cannot be found.");

			var fileName = Path.Combine(redisDir, "redis", "redis-server.exe");
			// The port comes from the redisPort app setting and is fixed into the service command
			// line at install, so a later change to the setting needs the service reinstalled.
			var args = "--service-run --port " + RedisPort;
			InstallService(fileName, args, RedisServiceName, RedisServiceDisplayName, RedisServiceDescription);

			var serviceExists = ServiceController.GetServices().Any(s => s.ServiceName == RedisServiceName);

			if (!serviceExists)
				throw new Exception($"Unable to create {RedisServiceDisplayName}.");
		}

		private static void InstallService(string fileName, string args, string serviceName, string displayName, string description)
		{
			if (!File.Exists(fileName))
				throw new ArgumentException($"Unable to create {displayName}. File does not exist: " + fileName, nameof(fileName));

			// sc.exe wants a space after each "name=", and the escaped inner quotes keep a path
			// with spaces as one token inside binPath; start= auto makes the service start with
			// Windows.
			var createServiceInfo =
				new ProcessStartInfo("sc.exe")
				{
					Arguments = $"create \"{serviceName}\" binPath= \"\\\"{fileName}\\\" {args}\" DisplayName= \"{displayName}\" start= auto",
					CreateNoWindow = true,
					WindowStyle = ProcessWindowStyle.Hidden,
					RedirectStandardError = true,
					RedirectStandardOutput = true,
					UseShellExecute = false,
				};

			using (var process = Process.Start(createServiceInfo))
			{
				process.WaitForExit();

				var exitCode = process.ExitCode;
				if (exitCode != 0)
				{
					throw new Exception($"Unable to create {displayName}. Returned error code {exitCode} using the following command: sc {createServiceInfo.Arguments}");
				}
			}

			// Reuses the same start info with new arguments to set the description; only the
			// create step's exit code decides success.
			createServiceInfo.Arguments = $"description \"{serviceName}\" \"{description}\"";
			using (var process = Process.Start(createServiceInfo))
			{
				process.WaitForExit();
			}
		}

		private static string GetTsSharedDirectory()
		{
			return GetRegistryValue<string>(_tsSharedDirectoryHardcodedSubKey, _tsSharedDirectoryHardcodedKeyName);
		}

		private static T GetRegistryValue<T>(string subKey, string keyName)
		{
			// Returns default, null for string, when the subkey is missing; InstallRedisService
			// turns that into an exception.
			using (RegistryKey registryValue = Registry.LocalMachine.OpenSubKey(subKey, true))
			{
				if (registryValue == null)
					return default(T);

				return (T)registryValue.GetValue(keyName);
			}
		}

		/// <summary>
		/// The service name is derived from the display name by dropping spaces, so both stay in
		/// step when the constant changes.
		/// </summary>
		private static string RedisServiceName { get { return RedisServiceDisplayName.Replace(" ", ""); } }
		private static string RedisServiceDescription { get { return $"Manages the change queues for the {RedisServiceDisplayName}"; } }
		private static string RedisPort => System.Configuration.ConfigurationManager.AppSettings["redisPort"];
		private const string RedisServiceDisplayName = "Sage SQL Replicator Redis Service";
		private const string _tsSharedDirectoryHardcodedSubKey = @"SOFTWARE\Wow6432Node\Solvinor\General";
		private const string _tsSharedDirectoryHardcodedKeyName = "Shared Directory";
	}
}
