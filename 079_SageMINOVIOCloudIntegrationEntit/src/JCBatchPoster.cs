/*
 * Posts one job cost batch through the accounting suite's COM objects. A suite manager supplies an
 * object factory, and the factory creates a data connection on the database named by the
 * connection info. Once that connection is activated, the factory also creates the
 * post-from-desktop object that performs the post. Callers set CurrentJCTFileName and
 * NewJCTFileName, call PostBatch, then read PostSucceeded; the file names reach the post
 * unchanged.
 */
using Sage.Data.ELNETIA;
using System;

namespace Sage.MINOVIO.CloudIntegration.EntityPosting
{
    public class JCBatchPoster
    {
        /// <summary>
        /// Set as the factory's DeveloperID before the factory creates any object.
        /// </summary>
        private const string SOLVINOR_DEV_ID = "807568A0-5E88-4bfe-B856-C0240513767A";
        private const string JCCOM_BUS_LAYER_LIB_KEY = "9DB2865B-B312-447d-BF39-497EB3389EDA";

        private string _currentJCTFileName = string.Empty;
        private string _newJCTFileName = string.Empty;

        /// <summary>
        /// Starts true, so PostSucceeded reads true before any post and after a PostBatch call that
        /// returns early.
        /// </summary>
        private bool _bPostSucceeded = true;

        public JCBatchPoster() { }

        public string CurrentJCTFileName
        {
            get { return _currentJCTFileName; }
            set { _currentJCTFileName = value; }
        }

        public string NewJCTFileName
        {
            get { return _newJCTFileName; }
            set { _newJCTFileName = value; }
        }

        public bool PostSucceeded
        {
            get { return _bPostSucceeded; }
        }

        /// <summary>
        /// Order matters: the developer ID precedes every CreateObjectEx call, the connection is
        /// attached to the suite manager before InitializeSecurity, and activation precedes the
        /// library key and the post.
        /// </summary>
        internal void PostBatch(Data.ELNETIA.AccountingConnectionInfo acctConnInfo, string batchNumber)
        {
            // A null connection info or a null or empty batch number posts nothing and leaves
            // PostSucceeded unchanged.
            if (acctConnInfo == null || string.IsNullOrEmpty(batchNumber))
            {
                return;
            }

            Interop.tsGoldSuiteManager.IGoldSuiteManager suiteManager = new Interop.tsGoldSuiteManager.SuiteManagerClass();
            var factoryManager = (Interop.tsObjectFactory.IObjectFactory)suiteManager.FactoryManager;
            factoryManager.DeveloperID = SOLVINOR_DEV_ID;

            // Create the data connection object
            Guid CLSID_DataConnection = typeof(Interop.tsGoldDataConnection.DataConnectionClass).GUID;
            Guid IID_DataConnection = typeof(Interop.tsDataConnection.IDataConnection).GUID;
            Interop.tsDataConnection.IDataConnection dataConnection = (Interop.tsDataConnection.IDataConnection)factoryManager.CreateObjectEx(CLSID_DataConnection, IID_DataConnection);
            // Any connection info other than an ELNETIAPervasiveConnectionInfo makes this cast
            // throw InvalidCastException.
            dataConnection.Connect(((ELNETIAPervasiveConnectionInfo)acctConnInfo).Database);

            // Setup the suite manager
            suiteManager.DataConnection = dataConnection;
            suiteManager.InitializeSecurity();

            // Activate the connection
            Interop.tsDataConnection.IConnectionActivate activate = (Interop.tsDataConnection.IConnectionActivate)dataConnection;
            activate.Activate();

            // Must set the library key for the stored procs in the DLL to be found
            factoryManager.SetLibraryKey("JCCOMBusinessLayer", JCCOM_BUS_LAYER_LIB_KEY);

            // Create the job cost post-from-desktop object
            Type clsidJCPostFromDesktop = typeof(Interop.JCCOMBusinessLayer.JCPostFromDesktopClass);
            Type iidJCPostFromDesktop = typeof(Interop.JCCOMBusinessLayer.IJCPostFromDesktop);
            Interop.JCCOMBusinessLayer.IJCPostFromDesktop postFromDesktop = (Interop.JCCOMBusinessLayer.IJCPostFromDesktop)factoryManager.CreateObjectEx(clsidJCPostFromDesktop.GUID, iidJCPostFromDesktop.GUID);

            _PostOneBatch(postFromDesktop, batchNumber);

            // Deactivate the connection
            activate.Deactivate();
        }

        private void _PostOneBatch(Interop.JCCOMBusinessLayer.IJCPostFromDesktop postFromDesktop, string batchId)
        {
            // Reset first so the result reflects only this post, then overwritten with the post
            // object's own flag.
            _bPostSucceeded = true;

            string appId = StringResource.SCAApplicationAbbreviation;
            string mapTaskId = batchId;
            System.Int16 clean = 1;

            postFromDesktop.Post(appId, mapTaskId, clean, _currentJCTFileName, _newJCTFileName);
            _bPostSucceeded = postFromDesktop.PostSucceeded;
        }
    }
}
