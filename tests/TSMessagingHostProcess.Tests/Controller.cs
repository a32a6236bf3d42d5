using System;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Sage.Configuration;
using Sage.Messaging;

namespace TSMessagingHostProcess.Tests
{
	/// <summary>
	/// Stands in for the host's controller: holds the controller mutex, runs the host's Main, reads
	/// the published host, sends it a message, then releases the mutex; the host ends the process.
	/// </summary>
	public static class Controller
	{
		public static int Main(string[] args)
		{
			string controllerId = args[0];
			Mutex controller = new Mutex(true, MessagingHostProcessController.HOST_PROCESS_MTX);

			Type tray = Type.GetType("Sage.Messaging.MessagingHostProcessTray, TSMessagingHostProcess", true);
			MethodInfo main = tray.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
			Thread host = new Thread(() => main.Invoke(null, new object[] { new[] { controllerId } }));
			host.SetApartmentState(ApartmentState.STA);
			host.Start();

			Mutex ready = null;
			for (int i = 0; i < 200 && !Mutex.TryOpenExisting("_HostStarted:" + controllerId, out ready); i++)
			{
				Thread.Sleep(50);
			}
			Console.WriteLine("ready=" + (ready != null));

			string hostId = new RegistryHelper(RegistryHive.CurrentUser, MessagingHostProcessController.HOST_ID_KEY).GetKeyValue("TSMessagingHostProcess3");
			Console.WriteLine("hostId=" + hostId);

			System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Ipc.IpcClientChannel("controller", new System.Runtime.Remoting.Channels.BinaryClientFormatterSinkProvider()), false);
			IMessageBoard board = (IMessageBoard)Activator.GetObject(typeof(IMessageBoard), "ipc://TSMessagingHostProcess/" + hostId);
			Console.WriteLine("response=" + board.SendMessage(new MessageTypeDescriptor("Ping").Xml, null));

			Thread.Sleep(300);
			Console.WriteLine("running=" + host.IsAlive);
			Console.Out.Flush();

			controller.ReleaseMutex();
			controller.Close();
			host.Join(10000);
			return 3; // the host did not end the process
		}
	}
}
