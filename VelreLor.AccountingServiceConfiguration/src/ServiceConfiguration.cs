using Mobile.RolesProviderService;
using Unity;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingCore.Interfaces.ServiceInterfaces;
using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.AccountingServices.Services.Common;
using VelreLor.AccountingServices.Services.JC;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.DatabaseConnection.Pervasive;

namespace VelreLor.AccountingServiceConfiguration
{
	/// <summary>
	/// Registers a service with the repositories it needs, on the data folder (IVirtualDataFolder) and the
	/// connection (IPervasiveConnect) that the container already holds.
	/// </summary>
	public static class ServiceConfiguration
	{
		/// <summary>IJCCostCodeService, with the Job Cost master file's repositories.</summary>
		public static void JCCostCodeService(IUnityContainer container)
		{
			string folder = container.Resolve<IVirtualDataFolder>().Path;
			short jcm = container.Resolve<IPervasiveConnect>().GetFileNum("MASTER.JCM");
			container.RegisterInstance<IJCMasterRepository>(Open(new JCMasterRepository(), folder, jcm));
			container.RegisterInstance<IJobAllFieldsRepository>(Open(new JobAllFieldsRepository(), folder, jcm));
			container.RegisterInstance<IJCJobExtraRepository>(Open(new JCJobExtraRepository(), folder, jcm));
			container.RegisterInstance<IJCJobCostCodeRepository>(Open(new JCJobCostCodeRepository(), folder, jcm));
			container.RegisterInstance<IJCJobCategoryRepository>(Open(new JCJobCategoryRepository(), folder, jcm));
			container.RegisterType<IJCCostCodeService, JCCostCodeService>();
		}

		/// <summary>The company's custom descriptions (ICustomDescriptionsRepository) and ICustomDescriptionService on them.</summary>
		public static void CustomDescriptionService(IUnityContainer container)
		{
			container.RegisterInstance<ICustomDescriptionsRepository>(new CustomDescriptionsRepository());
			container.RegisterType<ICustomDescriptionService, CustomDescriptionService>();
		}

		/// <summary>IChgMgmtService; its batch and transaction services and the transaction file's repositories are the caller's to register.</summary>
		public static void ChgMgmtService(IUnityContainer container)
		{
			container.RegisterType<IChgMgmtService, ChgMgmtService>();
		}

		/// <summary>What the Job Cost transaction service checks activity with: the cost code service and the Job Cost master file's repositories.</summary>
		public static void JCTransactionService(IUnityContainer container)
		{
			JCCostCodeService(container);
			container.RegisterType<IJCTransactionService, JCTransactionService>();
		}

		/// <summary>IRolesProviderService, for the container's ICurrentUserProvider.</summary>
		public static void RolesProviderService(IUnityContainer container)
		{
			container.RegisterType<IRolesProviderService, RolesProviderService>();
		}

		private static T Open<T>(T repository, string folder, short fileNumber) where T : DataFileRepository
		{
			repository.OpenSession(folder, fileNumber);
			return repository;
		}
	}
}
