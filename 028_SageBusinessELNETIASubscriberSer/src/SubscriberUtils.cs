/*
 * Creates and deletes subscription records through COM interop objects over one data connection.
 * The constructor connects. The Subscription property then lazily builds a suite manager on that
 * connection and gets the subscription object from its object factory. Subscribe and Unsubscribe
 * first try Load to find an existing entry, then save a new one or delete the one found. Dispose
 * closes the connection afterwards.
 */
using System;

using Sage.AOF;
using Ts = Interop.tsSubscriber;
using TsGold = Interop.tsGoldDataConnection;
using TsCom = Interop.tsComUtils;
using TsGM = Interop.tsGoldSuiteManager;
using TsObjFact = Interop.tsObjectFactory;
using TsData = Interop.tsDataConnection;

namespace Sage.Business.ELNETIA.SubscriberService
{
	internal class SubscriberUtils : IDisposable
	{
        #region Constants

		private const string PublishingApplicationID = "PublishingApplicationID";
        private const string InterfaceID = "InterfaceID";
        private const string ClassID = "ClassID";
        private const string UseWith = "UseWith";
		private const string PublishingApplicationCategory = "PublishingApplicationCategory";
		private const string SubscribingObjectDescription = "SubscribingObjectDescription";
		private const string SubscribingApplicationID = "SubscribingApplicationID";

		#endregion
		
		#region Private fields
		
		/// <summary>
		/// Built on the first read of Subscription and reused for the object's lifetime; it stays
		/// null if no factory is available.
		/// </summary>
		private Ts.ISubscription _subscription = null;
        private readonly string SOLVINOR_DEV_ID = "<developer-id>";
        private TsGold.DataConnection _conn = new TsGold.DataConnectionClass();
		
		#endregion

        public SubscriberUtils(string dataConnection)
		{
			// Connecting here must come first, because the suite manager built later in
			// Subscription is handed this connection.
			this._conn.Connect(dataConnection);
		}
		
		private bool SubscriberEntryExists (WorkingSet workingSet)
		{
			bool subscriberEntryExistsResult = false;
			
			// Any exception from Load counts as no match; a Load that succeeds means the entry
			// exists and leaves the subscription positioned on it.
			try
			{
				Load(workingSet);
				subscriberEntryExistsResult = true;
			}
			catch
			{}
			
			return subscriberEntryExistsResult;
		}
		
		private void Load (WorkingSet workingSet)
		{
			if (this.Subscription != null)
			{
				// Only four values form the lookup, so entries that differ only in UseWith,
				// SubscribingApplicationID or SubscribingObjectDescription are treated as the same
				// entry.
				TsCom.PairCollection pairs = new TsCom.PairCollectionClass();
				
				TsCom.Pair pair = new TsCom.PairClass();
				pair.Name = PublishingApplicationID;
				pair.Value = workingSet.GetValue(PublishingApplicationID);
				pairs.Add(pair);
				
				pair.Name = InterfaceID;
				pair.Value = workingSet.GetValue(InterfaceID);
				pairs.Add(pair);
				
				pair.Name = ClassID;
				pair.Value = workingSet.GetValue(ClassID);
				pairs.Add(pair);

				pair.Name = PublishingApplicationCategory;
				pair.Value = workingSet.GetValue(PublishingApplicationCategory);
				pairs.Add(pair);

				this.Subscription.Load(pairs);
			}
		}
		
		public void Subscribe (WorkingSet workingSet)
		{
			if (this.Subscription != null)
			{
				// An existing match is left untouched and nothing is saved.
				if (!SubscriberEntryExists(workingSet))
				{
					this.Subscription.New();
					this.Subscription.PublishingApplicationID = workingSet.GetValue(PublishingApplicationID).ToString();
					this.Subscription.PublishingApplicationCategory = workingSet.GetValue(PublishingApplicationCategory).ToString();
					this.Subscription.ClassID = workingSet.GetValue(ClassID).ToString();
					this.Subscription.InterfaceID = workingSet.GetValue(InterfaceID).ToString();
					// UseWith arrives as text naming an enum member; Enum.Parse throws
					// ArgumentException if it names none.
					this.Subscription.UseWith = (Ts.UseWith)Enum.Parse(typeof(Ts.UseWith), workingSet.GetValue(UseWith).ToString());
					this.Subscription.SubscribingApplicationID = workingSet.GetValue(SubscribingApplicationID).ToString();
					this.Subscription.SubscribingObjectDescription = workingSet.GetValue(SubscribingObjectDescription).ToString();
					this.Subscription.Save();	
				}
			}
		}
		
		public void Unsubscribe (WorkingSet workingSet)
		{
			// Delete acts on the entry that SubscriberEntryExists just loaded, so the check must
			// run first.
			if (this.Subscription != null && SubscriberEntryExists(workingSet))
				this.Subscription.Delete();
		}
		
		private Ts.ISubscription Subscription
		{
			get
			{
				if (this._subscription == null)
				{
					TsGM.SuiteManager oSM = new TsGM.SuiteManagerClass();
					oSM.DataConnection = (TsData.IDataConnection)this._conn;
					oSM.DeveloperID = SOLVINOR_DEV_ID;
					oSM.InitializeSecurity();
					
					// With no factory the field stays null, creation is retried on the next read,
					// and Subscribe and Unsubscribe do nothing.
					TsObjFact.IObjectFactory oOF = (TsObjFact.IObjectFactory)oSM.FactoryManager;
					if (oOF != null)
						this._subscription = (Ts.ISubscription)oOF.CreateObject("Solvinor.tsSubscriber.Subscription");
				}

				return this._subscription;
			}
		}
		
		public void Dispose ()
		{
			// Only a live connection is disconnected; the subscription object is not released
			// here.
			if (this._conn != null && this._conn.Connected)
				this._conn.Disconnect();
		}
		
	}
}
