using Sage.Data.ELNETIA;
using Sage.Data.MetaData;

namespace Sage.Windows.Forms.AOF.MINOVIO
{
	/// <summary>
	/// The control initialization agent of the product's screens: it reads the metadata of the
	/// controls' source tables itself, from the database that MetaDataConnectionType names, when
	/// the host puts no metadata loader into the working set.
	/// </summary>
	public class ControlInitializationAgent : BaseControlInitializationAgent
	{
		/// <summary>Where the metadata of the controls' tables comes from.</summary>
		public enum MetaDataSource
		{
			/// <summary>The product's own store, which has no metadata reader here: only captions are set.</summary>
			Silverlight,
			/// <summary>The company (client) database of the accounting connection.</summary>
			ClientData
		}

		public MetaDataSource MetaDataConnectionType { get; set; }

		protected override IMetaDataLoader MetaDataLoader()
		{
			IMetaDataLoader loader = base.MetaDataLoader();
			if (loader == null && MetaDataConnectionType == MetaDataSource.ClientData)
				loader = new Sage.Data.ELNETIA.MetaDataLoader();
			return loader;
		}
	}
}
