/*
 * Creates COM objects by ProgID through one shared object factory, which is made on first use and
 * given the developer ID before any object is created.
 */
using Sage.Activation;
using Interop.tsObjectFactory;

namespace Sage.ApplicationServices.UI
{
	internal class EnterpriseObjectFactory
	{
		public static readonly string SOLVINOR_DEV_ID = "<developer-id>";
		private static IObjectFactory _objectFactory = null;
		private static readonly string OBJECT_FACTORY_PROGID  = ("tsObjectFactory.Factory");

		private static IObjectFactory Factory
		{
			get
			{
				if (_objectFactory == null)
				{
                    _objectFactory = (IObjectFactory)TypeFactory.CreateCOMComponent(OBJECT_FACTORY_PROGID);
					_objectFactory.DeveloperID = SOLVINOR_DEV_ID;
				}
				
				return _objectFactory;
			}
		}

		/// <summary>
		/// Every call after the first reuses the same factory instance.
		/// </summary>
		public static object CreateObject(string progid)
		{
			return Factory.CreateObject(progid);
		}

		public EnterpriseObjectFactory()
		{
		}

	}
}
