/*
 * Routes messages that reach the workstation's local message board, choosing a path by message id.
 * Terminal Services session messages go to a per-session board. Network broadcasts go to every
 * session board except the originator's, then back through this board with the extended XML.
 * Target-cache messages add or remove remote targets in the routing catalog under a writer lock,
 * and all other messages go to the inner board under a reader lock. The per-session boards live in
 * a Hashtable keyed by user name and session id and guarded by its SyncRoot; on app-server
 * installs, a one-minute timer and a chain of thread-pool logon/logoff waits purge stale keys and
 * add boards for new sessions. StopMonitoring disposes the timer and flushes the pending wait.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

using Sage.Diagnostics;
using Sage.PInvoke;

namespace Sage.Messaging.Service
{
   /// <summary>
   /// Starts and stops the background work that keeps the per-session board table in step with the
   /// server's sessions.
   /// </summary>
   internal interface IMonitorTerminalServices
   {
      void StartMonitoring();
      void StopMonitoring();
   }

   /// <summary>
   /// Sends or posts one message to every per-session board except the one matching the given user
   /// name and session id.
   /// </summary>
   internal interface IBrodcastToLocalTerminalServicesMessageBoards
   {
      string SendLocalBroadcastMessage(string userName, string sessionId, string messageTypeDescriptorAsXml, object argument);
      void PostLocalBroadcastMessage(string userName, string sessionId, string messageTypeDescriptorAsXml, object argument, IPostMessageReturn messageResponseSink);
   }

   /// <summary>
   /// The IMessageChannel members are implemented explicitly and forward to the protected virtual
   /// SendMessage and PostMessage, so interface callers and derived overrides share one routing
   /// path.
   /// </summary>
   internal class WorkstationModeLocalMessageBoard : LocalMessageBoardBase, IMessageChannel, IMonitorTerminalServices, IBrodcastToLocalTerminalServicesMessageBoards
   {
      //
      // Public interface
      //
      public WorkstationModeLocalMessageBoard()
         : base(Config.WorkstationModeRoutingCatalogFolder)
      {
      }

      // explicit IMessageBoard interface implementation
      string IMessageChannel.SendMessage(string messageTypeDescriptorAsXml, object argument)
      {
         // Interface calls land in the virtual method, so a derived override also sees messages
         // sent through IMessageChannel, including the re-entrant broadcast call below.
         return this.SendMessage(messageTypeDescriptorAsXml, argument);
      }

      // explicit IMessageBoard interface implementation
      void IMessageChannel.PostMessage(string messageTypeDescriptorAsXml, object argument, IPostMessageReturn messageResponseSink)
      {
         // Same forwarding as SendMessage, for the fire-and-forget path with a response sink.
         this.PostMessage(messageTypeDescriptorAsXml, argument, messageResponseSink);
      }


      // explicit IMonitorTerminalServices interface implementation
      void IMonitorTerminalServices.StartMonitoring()
      {
         // Without app-server mode no timer or event wait is started; session boards can still be
         // created on demand by incoming session messages.
         if (TerminalServices.IsInstalledInAppServerMode)
         {
            // Holding the table lock across the first sync, timer creation and queuing means a
            // timer tick or event wait that fires early blocks on the same lock until this initial
            // sync is done.
            lock (_messageBoardsByTerminalServicesSessionKey.SyncRoot)
            {
               // Because IMonitorTerminalServices.StartMonitoring() could have been invoked after the
               // MyApp interface is up ... sync any existing (MyApp) Terminal Services sessions.
               // If we didn't do a sync here, then we wouldn't get our MyApp message boards
               // created until the 1st network broadcast message is received ... which would result
               // in other clients (e.g. Financials) having an outdated set of target routes.
               this.SyncTerminalServicesSessionMessageBoards(null);

               // The null check keeps repeated StartMonitoring calls on one timer, while the event
               // wait below is queued again on every call.
               if (_terminalServicesSessionSyncTimer == null)
               {
                  VerboseTrace.WriteLine(this, "Starting Terminal Services session sync timer");
                  // First tick and period are both _timerIntervalAsMilliseconds, 60,000 ms; the
                  // null state is passed to the unused dummy parameter.
                  _terminalServicesSessionSyncTimer = new Timer(new TimerCallback(this.SyncTerminalServicesSessionMessageBoards), null, _timerIntervalAsMilliseconds, _timerIntervalAsMilliseconds);
               }

               // Starts the chain of logon/logoff waits on a thread-pool thread; each handled
               // event queues the next wait.
               this.QueueUpWaitForTerminalServicesSystemEvent();
            }
         }
         else
         {
            VerboseTrace.WriteLine(this, "Bypassing Terminal Services monitoring ... Terminal Services not installed");
         }
      }

      void IMonitorTerminalServices.StopMonitoring()
      {
         // Mirrors StartMonitoring, so nothing is torn down on systems where monitoring was never
         // started.
         if (TerminalServices.IsInstalledInAppServerMode)
         {
            if (_terminalServicesSessionSyncTimer != null)
            {
               VerboseTrace.WriteLine(this, "Stopping Terminal Services session sync timer");
               // Dispose stops future ticks but does not wait for a callback that is already
               // running; that callback still finishes its sync under the table lock.
               _terminalServicesSessionSyncTimer.Dispose();
               _terminalServicesSessionSyncTimer = null;
            }

            /// Because the WaitForLogonEvent thread could be blocked at WTSWaitSystemEvent, we need to
            /// unblock just in case it's blocked.
            VerboseTrace.WriteLine(this, "About to unblock any outstanding WTSWaitSystemEvent calls");
            uint eventFlags = 0;
            // Flushing wakes a wait blocked in WaitForTerminalServicesSystemEvent; that method
            // queues a new wait only when the returned flags include LOGON or LOGOFF. The
            // eventFlags output of this flush call is not used.
            Wtsapi32.WTSWaitSystemEvent(Wtsapi32.WTS_SESSION_HANDLE_SERVER, (uint)Wtsapi32.WTSEventFlags.WTS_EVENT_FLUSH, out eventFlags);
         }
         else
         {
            VerboseTrace.WriteLine(this, "Bypassing Terminal Services monitoring ... Terminal Services not installed");
         }
      }

      /// <summary>
      /// Builds one response collection from all other session boards. A reply that is itself a
      /// response collection is merged; any other reply is wrapped under the key text, e.g.
      /// "UserName=user1, SessionId=3". Without app-server mode the XML of an empty collection is
      /// returned. SendMessage calls this while holding the table lock, which keeps the sync code
      /// from changing the table during the loop.
      /// </summary>
      string IBrodcastToLocalTerminalServicesMessageBoards.SendLocalBroadcastMessage(string userName, string sessionId, string messageTypeDescriptorAsXml, object argument)
      {
         MessageResponseCollection mrc = new MessageResponseCollection();

         if (TerminalServices.IsInstalledInAppServerMode)
         {
            TerminalServicesSessionKey originatorKey = new TerminalServicesSessionKey(userName, sessionId);
            VerboseTrace.WriteLine(this, "Begin Terminal Services session message board broadcasting message from:  {0}", originatorKey.ToString());

            foreach (DictionaryEntry entry in _messageBoardsByTerminalServicesSessionKey)
            {
               VerboseTrace.WriteLine(this, "Broadcast candidate:  {0}", entry.Key.ToString());
               // Keys compare by their formatted text, so the originator is skipped only when both
               // user name and session id match.
               if (entry.Key.Equals(originatorKey))
               {
                  VerboseTrace.WriteLine(this, "Skipping broadcast originator:  {0}", entry.Key.ToString());
               }
               else
               {
                  VerboseTrace.WriteLine(this, "Sending broadcast message to message board:  {0}", entry.Key.ToString());

                  // Each session board is sent the same descriptor and argument; the reply is
                  // checked below to decide whether it merges or is wrapped.
                  string mrcXmlFromThisLocalTerminalServicesSessionMessageBoard = (entry.Value as IMessageChannel).SendMessage(messageTypeDescriptorAsXml, argument);

                  // as stipulated by our implementation of IMessageChannel
                  if (MessageResponse.IsMessageResponseCollection(mrcXmlFromThisLocalTerminalServicesSessionMessageBoard))
                  {
                     ((IMessageResponses2)mrc).Merge(new MessageResponseCollection(mrcXmlFromThisLocalTerminalServicesSessionMessageBoard));
                  }
                  else
                  {
                     // The key's ToString text becomes the responder name, so each plain reply can
                     // be traced back to its session.
                     mrc.Add(MessageResponse.Create((entry.Key as TerminalServicesSessionKey).ToString(), mrcXmlFromThisLocalTerminalServicesSessionMessageBoard));
                  }
               }
            }

            VerboseTrace.WriteLine(this, "End Terminal Services session message board broadcasting message from:  {0}", originatorKey.ToString());
         }

         // Only the merged or wrapped replies from the non-originator boards are included; the
         // caller adds this board's own reply.
         return mrc.Xml;
      }

      /// <summary>
      /// Same fan-out as SendLocalBroadcastMessage, but nothing is collected here: the one
      /// messageResponseSink is handed to every non-originator board. PostMessage calls this under
      /// the table lock.
      /// </summary>
      void IBrodcastToLocalTerminalServicesMessageBoards.PostLocalBroadcastMessage(string userName, string sessionId, string messageTypeDescriptorAsXml, object argument, IPostMessageReturn messageResponseSink)
      {
         if (TerminalServices.IsInstalledInAppServerMode)
         {
            TerminalServicesSessionKey originatorKey = new TerminalServicesSessionKey(userName, sessionId);
            VerboseTrace.WriteLine(this, "Begin Terminal Services session message board broadcasting message from:  {0}", originatorKey.ToString());

            // Enumerating the Hashtable relies on the caller's lock so the sync code cannot add or
            // remove keys during the loop.
            foreach (DictionaryEntry entry in _messageBoardsByTerminalServicesSessionKey)
            {
               VerboseTrace.WriteLine(this, "Broadcast candidate:  {0}", entry.Key.ToString());
               if (entry.Key.Equals(originatorKey))
               {
                  VerboseTrace.WriteLine(this, "Skipping broadcast originator:  {0}", entry.Key.ToString());
               }
               else
               {
                  VerboseTrace.WriteLine(this, "Posting broadcast message to message board:  {0}", entry.Key.ToString());

                  // as stipulated by our implementation of IMessageChannel
                  (entry.Value as IMessageChannel).PostMessage(messageTypeDescriptorAsXml, argument, messageResponseSink);
               }
            }

            VerboseTrace.WriteLine(this, "End Terminal Services session message board broadcasting message from:  {0}", originatorKey.ToString());
         }
      }

      //
      // Protected interface
      //
      protected virtual string SendMessage(string messageTypeDescriptorAsXml, object argument)
      {
         //
         // Analyze the message MessageTypeDescriptor '__ServiceHost.ParamName.MessageTypeAsXml'
         //
         string response = string.Empty;
         // MessageId selects one of four branches. The session and broadcast branches forward
         // reader.ExtendedXml, while the target-cache branch reads its parameters from the reader
         // and the default branch forwards the original descriptor.
         MessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(messageTypeDescriptorAsXml);

         //
         // Trace
         //
         InfoTrace.WriteLine(
            this,
            "Received '{0}' for message board '{1}'",
            reader.MessageId,
            (InternalMessageBoard as IMessageBoardIdentifier).Id);

         // The board is looked up or created for the originating user and session; only the lookup
         // is locked, so the send itself runs outside the table lock.
         if (IsTerminalServicesSessionMessage(reader))
         {
            IMessageChannel ts_sessionMessageBoard = this.MessageChannelForTerminalServicesSessionMessage(reader);
            response = ts_sessionMessageBoard.SendMessage(reader.ExtendedXml, argument);
         }
         else if (IsNetworkBroadcastMessage(reader))
         {
            // Collects replies from the session boards and from this board into one collection
            // returned as XML.
            MessageResponseCollection mrcAgg = new MessageResponseCollection();

            //
            // First, process the message at all Terminal Services sessions message boards, except one from the Terminal Services session message board from which this request originated.
            //
            lock (_messageBoardsByTerminalServicesSessionKey.SyncRoot)
            {
               // With no session boards the fan-out is skipped and only this board's reply ends up
               // in the collection.
               if (_messageBoardsByTerminalServicesSessionKey.Count > 0)
               {
                  // The originator's user name and session id come from the descriptor, so the
                  // session that started the broadcast does not receive it back.
                  string originatorTerminalServicesSessionUserName = reader[Const.ParamName.OriginatorTerminalServicesSessionUserName];
                  string originatorTerminalServicesSessionId = reader[Const.ParamName.OriginatorTerminalServicesSessionId];
                  // Runs under the table lock taken above; the nested lock taken by session
                  // lookups is re-entrant, so it does not block this thread.
                  string mrcXmlFromLocalTerminalServicesSessionMessageBoards = (this as IBrodcastToLocalTerminalServicesMessageBoards).SendLocalBroadcastMessage(originatorTerminalServicesSessionUserName, originatorTerminalServicesSessionId, reader.ExtendedXml, argument);

                  // as stipulated by our implementation of IMessageChannel
                  if (MessageResponse.IsMessageResponseCollection(mrcXmlFromLocalTerminalServicesSessionMessageBoards))
                  {
                     ((IMessageResponses2)mrcAgg).Merge(new MessageResponseCollection(mrcXmlFromLocalTerminalServicesSessionMessageBoards));
                  }
                  else
                  {
                     // A non-collection reply from the fan-out is wrapped under the fixed name
                     // "LocalTerminalServicesSessions".
                     mrcAgg.Add(MessageResponse.Create("LocalTerminalServicesSessions", mrcXmlFromLocalTerminalServicesSessionMessageBoards));
                  }
               }
            }

            //
            // Next, process the message at the local network message board (after we've released the Terminal Services session message boards ... so as to avoid a potential deadlock.
            //
            string mrcXmlFromLocalNetworkMessageBoard = (this as IMessageChannel).SendMessage(reader.ExtendedXml, argument);

            // as stipulated by our implementation of IMessageChannel
            if (MessageResponse.IsMessageResponseCollection(mrcXmlFromLocalNetworkMessageBoard))
            {
               ((IMessageResponses2)mrcAgg).Merge(new MessageResponseCollection(mrcXmlFromLocalNetworkMessageBoard));
            }
            else
            {
               // The call just above re-enters this SendMessage with reader.ExtendedXml, so that
               // inner descriptor is routed again by its own message id. A reply that is not a
               // collection is keyed by the machine's host name.
               mrcAgg.Add(MessageResponse.Create(Dns.GetHostName(), mrcXmlFromLocalNetworkMessageBoard));
            }

            // The collection's XML is the whole broadcast reply: session replies first, then this
            // board's reply.
            response = mrcAgg.Xml;
         }
         else if (IsTargetCacheMessage(reader))
         {
            VerboseTrace.WriteLine(this, "Locking InternalMessageBoard.RoutingCatalog");
            // Target-cache changes rewrite the routing catalog, so they take the writer lock,
            // which waits for all reader-locked sends to finish and blocks new ones; -1 waits with
            // no timeout.
            _routingCatalogLock.AcquireWriterLock(-1);
            try
            {
               VerboseTrace.WriteLine(this, "Locked InternalMessageBoard.RoutingCatalog");

               // The catalog change and its success or error XML both happen inside the writer
               // lock.
               response = this.HandleTargetCacheMessage(reader);
            }
            finally
            {
               // The finally releases the writer lock even if the catalog update throws, so later
               // reader-locked sends are not blocked.
               _routingCatalogLock.ReleaseWriterLock();
               VerboseTrace.WriteLine(this, "Unlocked InternalMessageBoard.RoutingCatalog");
            }
         }
         else
         {
            VerboseTrace.WriteLine(this, "Locking InternalMessageBoard.RoutingCatalog");
            // Reader locks let ordinary messages go through the inner board concurrently while
            // keeping target-cache writes out until they finish.
            _routingCatalogLock.AcquireReaderLock(-1);
            try
            {
               VerboseTrace.WriteLine(this, "Locked InternalMessageBoard.RoutingCatalog");

               // The original descriptor, not ExtendedXml, is handed to the inner board, which
               // routes it through its routing catalog.
               response = InternalMessageBoard.SendMessage(messageTypeDescriptorAsXml, argument);
            }
            finally
            {
               _routingCatalogLock.ReleaseReaderLock();
               VerboseTrace.WriteLine(this, "Unlocked InternalMessageBoard.RoutingCatalog");
            }
         }

         return response;
      }

      /// <summary>
      /// Uses the same four-way routing as SendMessage, but replies flow to messageResponseSink
      /// instead of being returned. The session branch creates the board on first use, and the
      /// broadcast branch fans out under the table lock before re-entering this board.
      /// </summary>
      protected virtual void PostMessage(string messageTypeDescriptorAsXml, object argument, IPostMessageReturn messageResponseSink)
      {
         //
         // Analyze the message MessageTypeDescriptor '__ServiceHost.ParamName.MessageTypeAsXml'
         //
         MessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(messageTypeDescriptorAsXml);

         //
         // Trace
         //
         InfoTrace.WriteLine(
            this,
            "Received '{0}' for message board '{1}'",
            reader.MessageId,
            (InternalMessageBoard as IMessageBoardIdentifier).Id);

         // Session messages are posted to the originating session's board, which is created if it
         // does not exist yet.
         if (IsTerminalServicesSessionMessage(reader))
         {
            IMessageChannel ts_sessionMessageBoard = this.MessageChannelForTerminalServicesSessionMessage(reader);
            ts_sessionMessageBoard.PostMessage(reader.ExtendedXml, argument, messageResponseSink);
         }
         else if (IsNetworkBroadcastMessage(reader))
         {
            //
            // First, process the message at all Terminal Services sessions message boards, except one from the Terminal Services session message board from which this request originated.
            //
            lock (_messageBoardsByTerminalServicesSessionKey.SyncRoot)
            {
               // An empty table skips the fan-out, and only this board's own post below runs.
               if (_messageBoardsByTerminalServicesSessionKey.Count > 0)
               {
                  string originatorTerminalServicesSessionUserName = reader[Const.ParamName.OriginatorTerminalServicesSessionUserName];
                  string originatorTerminalServicesSessionId = reader[Const.ParamName.OriginatorTerminalServicesSessionId];
                  (this as IBrodcastToLocalTerminalServicesMessageBoards).PostLocalBroadcastMessage(originatorTerminalServicesSessionUserName, originatorTerminalServicesSessionId, reader.ExtendedXml, argument, messageResponseSink);
               }
            }

            //
            // Next, process the message at the local network message board (after we've released the Terminal Services session message boards ... so as to avoid a potential deadlock.
            //
            (this as IMessageChannel).PostMessage(reader.ExtendedXml, argument, messageResponseSink);
         }
         else if (IsTargetCacheMessage(reader))
         {
            VerboseTrace.WriteLine(this, "Locking InternalMessageBoard.RoutingCatalog");
            _routingCatalogLock.AcquireWriterLock(-1);
            try
            {
               VerboseTrace.WriteLine(this, "Locked InternalMessageBoard.RoutingCatalog");

               // The success or error XML from the catalog update is discarded; nothing is sent to
               // messageResponseSink from this branch.
               this.HandleTargetCacheMessage(reader);
            }
            finally
            {
               _routingCatalogLock.ReleaseWriterLock();
               VerboseTrace.WriteLine(this, "Unlocked InternalMessageBoard.RoutingCatalog");
            }
         }
         else
         {
            VerboseTrace.WriteLine(this, "Locking InternalMessageBoard.RoutingCatalog");
            _routingCatalogLock.AcquireReaderLock(-1);
            try
            {
               VerboseTrace.WriteLine(this, "Locked InternalMessageBoard.RoutingCatalog");

               // The inner board receives the original descriptor under a reader lock, as in the
               // send path.
               InternalMessageBoard.PostMessage(messageTypeDescriptorAsXml, argument, messageResponseSink);
            }
            finally
            {
               _routingCatalogLock.ReleaseReaderLock();
               VerboseTrace.WriteLine(this, "Unlocked InternalMessageBoard.RoutingCatalog");
            }
         }
      }

      //
      // Private implementation
      //
      private static bool IsTargetCacheMessage(MessageTypeDescriptorReader reader)
      {
         // Each message id matches at most one of these three tests, and ids matching none fall
         // through to the inner board.
         return (reader.MessageId == Const.MessageId.TARGET_CACHE);
      }

      protected static bool IsTerminalServicesSessionMessage(MessageTypeDescriptorReader reader)
      {
         return (reader.MessageId == Const.MessageId.TERMINAL_SERVICES_SESSION);
      }

      protected static bool IsNetworkBroadcastMessage(MessageTypeDescriptorReader reader)
      {
         return (reader.MessageId == Const.MessageId.NETWORK_BROADCAST);
      }

      /// <summary>
      /// The caller must hold the writer lock. AddRunningTarget creates the catalog message entry
      /// if it is missing and adds a remote, managed, non-cached target only when the id is new, so
      /// re-adding still reports success. RemoveRunningTarget removes the target, drops an emptied
      /// message entry, and also reports success for unknown ids. Any other operation yields an
      /// ErrorResponse that names the operation and the message id.
      /// </summary>
      private string HandleTargetCacheMessage(MessageTypeDescriptorReader reader)
      {
         string response = string.Empty;
         IMessageResponse mr;

         // All four parameters are read for every operation; the URL is used only when a target is
         // added.
         string operationType = reader[Const.ParamName.OperationType];
         string targetMsgId = reader[Const.ParamName.TargetMsgId];
         string targetId = reader[Const.ParamName.TargetId];
         string url = reader[Const.ParamName.Url];

         IRoutingCatalog rc = InternalMessageBoard.RoutingCatalog;

         if (operationType == Const.ParamValue.OperationType.AddRunningTarget)
         {
            string qualifiedTypeName = reader[Const.ParamName.QualifiedTypeName];

            // Targets are grouped under their message id; the message entry is created on first
            // use so the target list below always exists.
            IRoutingCatalogMessage rcMsg = rc.RoutingCatalogMessages.Find(targetMsgId);
            if (rcMsg == null)
            {
               rcMsg = new RoutingCatalogMessage();
               rcMsg.MessageId = targetMsgId;
               rc.RoutingCatalogMessages.Add(rcMsg);
            }

            // An existing target id is left unchanged, even if the URL or type name in this
            // request differs.
            IRoutingCatalogTarget rcTarget = rcMsg.RoutingCatalogTargets.Find(targetId);
            if (rcTarget == null)
            {
               rcTarget = new RoutingCatalogTarget();

               rcTarget.Assembly = "JallaNor.Messaging.Interfaces,Culture=neutral,PublicKeyToken=3e78b2cabf12f868,Version=" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
               rcTarget.CacheTarget = "false";
               rcTarget.ExecutionEnvironment = "managed";
               // HasReturnParams is "true" only when the type name exactly equals the full name of
               // IMessageTargetWithReturn; any other name gives "false".
               rcTarget.HasReturnParams = qualifiedTypeName == typeof(IMessageTargetWithReturn).ToString() ? "true" : "false";
               rcTarget.Location = "remote";
               rcTarget.QualifiedTypeName = qualifiedTypeName;
               rcTarget.TargetId = targetId;
               rcTarget.URI = url;

               rcMsg.RoutingCatalogTargets.Add(rcTarget);

               InfoTrace.WriteLine(this, "Target added:  {0}", targetId);
            }

            // The reply names the target id, whether the target was added now or was already
            // present.
            mr = new SuccessResponse(targetId);
         }
         else if (operationType == Const.ParamValue.OperationType.RemoveRunningTarget)
         {
            IRoutingCatalogMessage rcMsg = rc.RoutingCatalogMessages.Find(targetMsgId);
            if (rcMsg != null)
            {
               // The target is removed by id without a prior Find, so an id that was never listed
               // leads to no change before the count check.
               rcMsg.RoutingCatalogTargets.Remove(targetId);

               // Removing an emptied message entry means a later add for this message id starts
               // from a fresh entry.
               if (rcMsg.RoutingCatalogTargets.Count == 0)
               {
                  rc.RoutingCatalogMessages.Remove(targetMsgId);
               }

               InfoTrace.WriteLine(this, "Target removed:  {0}", targetId);
            }

            // Success is reported even when the message id was unknown and nothing was removed.
            mr = new SuccessResponse(targetId);
         }
         else
         {
            // Invariant culture keeps the error text the same on every system locale.
            string errorMessage = string.Format(CultureInfo.InvariantCulture, "Unhandled operationType='{0}' for MessageId='{1}'", operationType, reader.MessageId);
            mr = new ErrorResponse { TargetId = targetId };
            (mr as ErrorResponse).Message = errorMessage;
         }

         // Every branch sets mr, so the response is always success or error XML and never the
         // initial empty string.
         response = mr.Xml;

         return response;
      }

      /// <summary>
      /// Returns the board for the session named in the descriptor, creating and storing it on
      /// first use.
      /// </summary>
      private IMessageChannel MessageChannelForTerminalServicesSessionMessage(MessageTypeDescriptorReader reader)
      {
         string userName = reader[Const.ParamName.OriginatorTerminalServicesSessionUserName];
         string sessionId = reader[Const.ParamName.OriginatorTerminalServicesSessionId];
         IMessageChannel ts_sessionMessageBoard = null;

         lock (_messageBoardsByTerminalServicesSessionKey.SyncRoot)
         {
            TerminalServicesSessionKey key = new TerminalServicesSessionKey(userName, sessionId);
            // The nested method takes the same lock again, which a re-entrant monitor allows on
            // this thread.
            ts_sessionMessageBoard = this.MessageChannelForTerminalServicesSessionKey(key);
         }

         return ts_sessionMessageBoard;
      }


      /// <summary>
      /// Look-up-or-create under the table lock. The sync code also calls this to pre-create boards
      /// for sessions that have sent no messages; for a key that already exists the call changes
      /// nothing.
      /// </summary>
      private IMessageChannel MessageChannelForTerminalServicesSessionKey(TerminalServicesSessionKey key)
      {
         IMessageChannel ts_sessionMessageBoard = null;

         lock (_messageBoardsByTerminalServicesSessionKey.SyncRoot)
         {
            // Contains uses the key's Equals and GetHashCode, so a fresh key with the same user
            // name and session id text finds the stored board.
            if (_messageBoardsByTerminalServicesSessionKey.Contains(key))
            {
               VerboseTrace.WriteLine(this, "Found existing message board for valid Terminal Services session '{0}'", key.ToString());
               ts_sessionMessageBoard = (IMessageChannel)_messageBoardsByTerminalServicesSessionKey[key];
            }
            else
            {
               VerboseTrace.WriteLine(this, "No existing message board for valid Terminal Services session '{0}';  creating", key.ToString());
               // A new board is stored before it is returned, so later messages from this session
               // reuse it.
               ts_sessionMessageBoard = new TerminalServicesSessionLocalMessageBoard();
               _messageBoardsByTerminalServicesSessionKey[key] = ts_sessionMessageBoard;
            }
         }

         return ts_sessionMessageBoard;
      }


      /// <summary>
      /// This method gets invoked periodically by the timer and when there is a Terminal Services logon/logoff event.
      /// We referenced documentation from Citrix (http://support.citrix.com/proddocs/topic/ica-soap/soap-3.5/wtsdk_cpconfigurationprotocolreference.html) to help us out.
      /// </summary>
      /// <param name="dummy"></param>
      private void SyncTerminalServicesSessionMessageBoards(object dummy)
      {
         // Called from StartMonitoring, timer ticks and logon/logoff waits; the table lock
         // serializes these with message routing and with each other.
         lock (_messageBoardsByTerminalServicesSessionKey.SyncRoot)
         {
            /// The algorithm is this:
            ///   Iterate thru known Terminal Services sessions and get rid of stale ones
            ///   Iterate thru Terminal Services sessions, from which we may have not received any messages (and therefore, haven't populated our collection), and create message boards for them

            /// Get rid of the stale ones ...
            VerboseTrace.WriteLine(this, "Searching for Terminal Services sessions which are no longer valid");
            // Kept null until a stale key is found, so a sync with no stale keys allocates
            // nothing.
            ArrayList terminalServicesSessionKeysToPurge = null; // create it on demand
            // Keys are collected first and removed after the loop, because removing from a
            // Hashtable while enumerating it invalidates the enumerator.
            foreach (DictionaryEntry entry in _messageBoardsByTerminalServicesSessionKey)
            {
               // IsSessionValid asks the OS about each stored key, so every sync makes one query
               // per known session.
               if (!(entry.Key as TerminalServicesSessionKey).IsSessionValid)
               {
                  VerboseTrace.WriteLine(this, "Found Terminal Services session which is no longer valid '{0}'", (entry.Key as TerminalServicesSessionKey).ToString());

                  if (terminalServicesSessionKeysToPurge == null)
                  {
                     terminalServicesSessionKeysToPurge = new ArrayList();
                  }

                  terminalServicesSessionKeysToPurge.Add(entry.Key);
               }
            }

            if (terminalServicesSessionKeysToPurge != null)
            {
               foreach (TerminalServicesSessionKey terminalServicesSessionKeyToPurge in terminalServicesSessionKeysToPurge)
               {
                  _messageBoardsByTerminalServicesSessionKey.Remove(terminalServicesSessionKeyToPurge);
                  VerboseTrace.WriteLine(this, "Removed message board for Terminal Services session which is no longer valid '{0}'", terminalServicesSessionKeyToPurge.ToString());
               }
            }

            //
            // Now that we've taken care of the stale ones, let's take care of the ones that we haven't seen.
            //
            VerboseTrace.WriteLine(this, "Searching for new Terminal Services sessions");
            IntPtr serverHandle = IntPtr.Zero;
            uint numSessions = 0;
            try
            {
               // Reserved 0 and version 1; on success serverHandle points at an array of
               // numSessions session-info structs that must be freed with WTSFreeMemory.
               if (Wtsapi32.WTSEnumerateSessions(Wtsapi32.WTS_SESSION_HANDLE_SERVER, 0, 1, ref serverHandle, ref numSessions))
               {
                  // The array is walked by hand: entry i starts at base + i * dataSize. Holding
                  // the address in a long keeps 64-bit pointers intact.
                  int dataSize = Marshal.SizeOf(typeof(WtsSessionInfo));
                  long current = (long)serverHandle;

                  for (int sessionIndex = 0; sessionIndex < numSessions; sessionIndex++)
                  {
                     WtsSessionInfo sessionInfo = (WtsSessionInfo)Marshal.PtrToStructure((IntPtr)current, typeof(WtsSessionInfo));
                     current += dataSize;

                     // The console session and listener entries are skipped, so only other
                     // connected or disconnected sessions get boards; if the console id cannot be
                     // read, the comparison is against 0.
                     if ((sessionInfo.SessionID != SafeWTSGetActiveConsoleSessionId()) &&
                         (sessionInfo.State != WtsConnectStateClass.WTSListen))
                     {
                        IntPtr buffer = IntPtr.Zero;
                        int numBytesReturned = 0;
                        string userName = null;

                        try
                        {
                           // A failed query for one session is traced and skipped, and the
                           // remaining sessions are still processed.
                           if (Wtsapi32.WTSQuerySessionInformation(Wtsapi32.WTS_SESSION_HANDLE_SERVER, sessionInfo.SessionID, WtsInfoClass.WTSUserName, ref buffer, ref numBytesReturned))
                           {
                              /// PtrToStringAuto() lives here, andidentifying correct Unicode/ANSI version is performed by attributes within managed PInvoke calling unmanaged WTSQuerySessionInformation
                              userName = Marshal.PtrToStringAuto(buffer);
                              // Sessions with no logged-on user report a null or empty name and
                              // get no board.
                              if ((userName != null) && (userName.Length > 0))
                              {
                                 // The session id is written as decimal text, e.g. session 5
                                 // becomes "5", which IsSessionValid parses back with base 10.
                                 TerminalServicesSessionKey key = new TerminalServicesSessionKey(userName, Convert.ToString((long)sessionInfo.SessionID, 10));
                                 this.MessageChannelForTerminalServicesSessionKey(key); /// This will be a no-op if a message board already exists for the specified Terminal Services session
                              }
                           }
                           else
                           {
                              int win32Error = Marshal.GetLastWin32Error();

                              InfoTrace.WriteLine(this, "WTSQuerySessionInformation returned error={0}", win32Error);
                              // continue still runs the finally block below, so a buffer returned
                              // by a failed query is freed.
                              continue;
                           }

                        }
                        finally
                        {
                           // Each per-session buffer is freed within its loop pass, so buffers do
                           // not pile up across sessions.
                           if (buffer != IntPtr.Zero)
                           {
                              Wtsapi32.WTSFreeMemory(buffer);
                              buffer = IntPtr.Zero;
                           }
                        }
                     }
                  }
               }
               else
               {
                  ErrorTrace.WriteLine(this, "WTSEnumerateSessions returned error={0}", Marshal.GetLastWin32Error());
               }
            }
            finally
            {
               // The enumeration array is freed even if reading a struct or creating a board
               // throws.
               if (serverHandle != IntPtr.Zero)
               {
                  Wtsapi32.WTSFreeMemory(serverHandle);
                  serverHandle = IntPtr.Zero;
               }
            }
         }
      }

      /// <summary>
      /// This method gets invoked by QueueUpWaitForTerminalServicesSystemEvent().
      /// We referenced documentation from Citrix (http://support.citrix.com/proddocs/topic/ica-soap/soap-3.5/wtsdk_cpconfigurationprotocolreference.html) to help us out.
      /// </summary>
      /// <param name="dummy"></param>
      private void WaitForTerminalServicesSystemEvent(object dummy)
      {
         // Runs on a thread-pool thread and blocks inside WTSWaitSystemEvent until the server
         // reports a logon or logoff, or the wait is flushed.
         uint eventFlags = 0;

         VerboseTrace.WriteLine(this, "Begin WTSWaitSystemEvent(WTS_EVENT_LOGON | WTS_EVENT_LOGOFF)");
         bool waitResult = Wtsapi32.WTSWaitSystemEvent(Wtsapi32.WTS_SESSION_HANDLE_SERVER, (uint)(Wtsapi32.WTSEventFlags.WTS_EVENT_LOGON | Wtsapi32.WTSEventFlags.WTS_EVENT_LOGOFF), out eventFlags);
         // The error code is read straight after the wait, before the trace call below can run
         // other code on this thread.
         int win32Error = Marshal.GetLastWin32Error();
         VerboseTrace.WriteLine(this, "End WTSWaitSystemEvent(WTS_EVENT_LOGON | WTS_EVENT_LOGOFF);  waitResult={0}, eventFlags={1}", waitResult, eventFlags);

         if (waitResult)
         {
            // Either flag is enough; both may arrive together in one result.
            if (((eventFlags & (uint)Wtsapi32.WTSEventFlags.WTS_EVENT_LOGON) == (uint)Wtsapi32.WTSEventFlags.WTS_EVENT_LOGON) ||
                ((eventFlags & (uint)Wtsapi32.WTSEventFlags.WTS_EVENT_LOGOFF) == (uint)Wtsapi32.WTSEventFlags.WTS_EVENT_LOGOFF))
            {
               VerboseTrace.WriteLine(this, "WTS_EVENT_LOGON | WTS_EVENT_LOGOFF detected;  manually invoking SyncTerminalServicesSessionMessageBoards");

               // The sync finishes before the next wait is queued, and both happen under the table
               // lock.
               lock (_messageBoardsByTerminalServicesSessionKey.SyncRoot)
               {
                  this.SyncTerminalServicesSessionMessageBoards(null);
                  // Each handled event queues exactly one new wait. A failed wait, or one whose
                  // flags lack LOGON and LOGOFF, ends the chain until StartMonitoring queues
                  // another.
                  this.QueueUpWaitForTerminalServicesSystemEvent();
               }
            }
         }
         else
         {
            ErrorTrace.WriteLine(this, "WTSWaitSystemEvent(WTS_EVENT_LOGON | WTS_EVENT_LOGOFF) returned error={0}", win32Error);
         }
      }

      /// <summary>
      /// We referenced documentation from Citrix (http://support.citrix.com/proddocs/topic/ica-soap/soap-3.5/wtsdk_cpconfigurationprotocolreference.html) to help us out.
      /// </summary>
      private void QueueUpWaitForTerminalServicesSystemEvent()
      {
         VerboseTrace.WriteLine(this, "queueing up WaitForLogonEvent");
         // The queued work item keeps a thread-pool thread blocked for as long as the wait lasts.
         ThreadPool.QueueUserWorkItem(new WaitCallback(this.WaitForTerminalServicesSystemEvent));
      }

      /// <summary>
      /// Returns 0 when the kernel export is missing; only EntryPointNotFoundException is caught,
      /// so any other exception from the call propagates.
      /// </summary>
      private static uint SafeWTSGetActiveConsoleSessionId()
      {
         uint sessionId = 0;

         try
         {
            sessionId = Kernel32.WTSGetActiveConsoleSessionId();
         }
         catch (EntryPointNotFoundException)
         {
            /// Ignore these ... it's just an indication that we're running on NT, 2000, or XP.
            /// In NT, 2000, and XP, WTSGetActiveConsoleSessionId is undefined
         }

         return sessionId;
      }

      /// <summary>
      /// Identity is the formatted "UserName=..., SessionId=..." text, so Equals and GetHashCode
      /// agree and two keys with the same user name and session id are interchangeable in the
      /// Hashtable.
      /// </summary>
      private class TerminalServicesSessionKey
      {
         public TerminalServicesSessionKey(string userName, string sessionId)
         {
            _userName = userName;
            _sessionId = sessionId;
         }

         public override string ToString()
         {
            string toStringForKey = string.Format(CultureInfo.InvariantCulture,
               "UserName={0}, SessionId={1}",
               _userName, _sessionId);

            return toStringForKey;
         }

         public override int GetHashCode()
         {
            return (this.ToString()).GetHashCode();
         }

         public override bool Equals(object obj)
         {
            if (obj == null)
            {
               return false;
            }

            // The == operator on strings compares ordinally and is case-sensitive, so "User1" and
            // "user1" form different keys.
            return (this.ToString() == ((TerminalServicesSessionKey)obj).ToString());
         }

         /// <summary>
         /// True only when the OS still reports this session id with exactly the stored user name.
         /// A failed query, or an id now held by another user, counts as stale and leads the sync
         /// to purge the key.
         /// </summary>
         public bool IsSessionValid
         {
            get
            {
               bool isValid = false;
               IntPtr userNamePtr = IntPtr.Zero;
               int bufferSize = 0;
               string userName = string.Empty;

               // _sessionId must be decimal text that fits a uint; any other text makes
               // Convert.ToUInt32 throw.
               if (Wtsapi32.WTSQuerySessionInformation(Wtsapi32.WTS_SESSION_HANDLE_SERVER, Convert.ToUInt32(_sessionId, 10), WtsInfoClass.WTSUserName, ref userNamePtr, ref bufferSize))
               {
                  userName = Marshal.PtrToStringAuto(userNamePtr); /// PtrToStringAuto() lives here, and identifying correct Unicode/ANSI
                                                                   /// version is performed by attributes within managed PInvoke calling WTSQuerySessionInformation
                  Wtsapi32.WTSFreeMemory(userNamePtr);
                  // The buffer is freed before the comparison, since the managed copy of the name
                  // is all that is needed.
                  userNamePtr = IntPtr.Zero;

                  if (userName == _userName)
                  {
                     isValid = true;
                  }
               }

               return isValid;
            }
         }

         //
         //
         private string _userName;
         private string _sessionId;
      }

      //
      // Instance variables
      //
      private System.Threading.ReaderWriterLock _routingCatalogLock = new System.Threading.ReaderWriterLock();
      /// <summary>
      /// Maps TerminalServicesSessionKey to that session's IMessageChannel board; every read and
      /// write of this table is meant to happen under its SyncRoot.
      /// </summary>
      private Hashtable _messageBoardsByTerminalServicesSessionKey = new Hashtable();

      /// <summary>
      /// Stays null until monitoring starts on an app-server install, and is set back to null by
      /// StopMonitoring.
      /// </summary>
      private Timer _terminalServicesSessionSyncTimer = null;
      /// <summary>
      /// 60 * 1000 = 60,000 ms, so the session sync runs once a minute.
      /// </summary>
      private const long _timerIntervalAsMilliseconds = 60 * 1000;
   }
}
