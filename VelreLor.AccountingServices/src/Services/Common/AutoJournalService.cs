using System;
using System.IO;
using Unity;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces;

namespace VelreLor.AccountingServices.Services.Common
{
	/// <summary>Journals go to the application's journal folder of the global settings, named after the task and the time.</summary>
	public class AutoJournalService : IAutoJournalService
	{
		private readonly IUnityContainer _container;

		public AutoJournalService(IUnityContainer container)
		{
			_container = container;
		}

		public string GetFilePathName(string application, string task, string extension)
		{
			string folder = _container.Resolve<IGlobalSettingsRepository>().GetJournalFolder(application);
			Directory.CreateDirectory(folder);
			string name = task + " " + DateTime.Now.ToString("yyyyMMdd-HHmmss");
			string path = Path.Combine(folder, name + "." + extension);
			for (int i = 2; File.Exists(path); i++)
			{
				path = Path.Combine(folder, name + " (" + i + ")." + extension);
			}
			return path;
		}
	}
}
