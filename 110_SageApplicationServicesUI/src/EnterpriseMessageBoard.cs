/*
 * COM-visible message board that wraps a local board created from the default catalog file and
 * forwards every send, post and property read to it. On construction it builds one dispatcher over
 * that local board and registers the dialog, custom-description, data-folder and security targets
 * on it, so messages with their IDs reach those targets' methods. A failure while registering is
 * logged and rethrown, so construction fails rather than yielding a board with only some handlers.
 */
using System;
using System.Runtime.InteropServices;

using Sage.Diagnostics;
using Sage.Messaging;

namespace Sage.ApplicationServices.UI
{
    /// <summary>
    /// Summary description for EnterpriseMessageBoard.
    /// </summary>
    [Guid("6E378085-08CA-4765-AB3A-6CDE97ED36E2")]
    [ProgId("EVNONOR.AS.EnterpriseMessageBoard")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class EnterpriseMessageBoard : IMessageBoard
    {
        /// <summary>
        /// Set once in the constructor; every member below delegates to it.
        /// </summary>
        private readonly IMessageBoard _localMessageBoard;
		/// <summary>
		/// Name of the descriptor property that DialogsTarget reads as the dialog window title.
		/// </summary>
		public static readonly string DIALOG_TITLE   = "Title";
        private IMessageTargetDispatcher _messageTargetDispatcher;

        public EnterpriseMessageBoard()
        {
            _localMessageBoard = MessageBoardFactory.CreateMessageBoardFromDefaultCatalogFile();

            InitializeMessageHandlers();
        }

        private void InitializeMessageHandlers()
        {
            // The null check keeps a second call from registering the targets again on a new
            // dispatcher.
            if (_messageTargetDispatcher == null)
            {
                try
                {
                    // The dispatcher must exist before the targets' Initialize calls, since each
                    // target registers its methods on it.
                    _messageTargetDispatcher = new MessageTargetDispatcher(this.LocalMessageBoard);

                    DialogsTarget dialogTarget = new DialogsTarget();
                    dialogTarget.Initialize(_messageTargetDispatcher);

                    CustomDescriptionTarget customDescTarget = new CustomDescriptionTarget();
                    customDescTarget.Initialize(_messageTargetDispatcher);

                    DataFolderTarget dfTarget = new DataFolderTarget();
                    dfTarget.Initialize(_messageTargetDispatcher);

                    SecurityTarget sTarget = new SecurityTarget();
                    sTarget.Initialize(_messageTargetDispatcher);
                }
                catch (Exception e)
                {
                    string msg = string.Format("An error occured initializing Enterprise message handlers. Details: {0}", e.Message);
                    EventLogger.WriteMessage("Enterprise Integrator", msg, MessageType.Error);
                    throw e;
				}
            }
        }

        /// <summary>
        /// Removes every registration from the dispatcher, if one was built.
        /// </summary>
        private void UnRegisterMessageHandlers()
        {
            if (_messageTargetDispatcher != null)
            {
                _messageTargetDispatcher.UnRegisterAll();
            }
        }

        #region IMessageBoard Members

        private IMessageBoard LocalMessageBoard
        {
            get { return _localMessageBoard; }
        }

        public string SendMessage(IMessageTypeDescriptor typeDescriptor, Object argument)
        {
            // Of the four send and post members, only this one checks for a null descriptor before
            // reading its Xml.
            ArgumentValidator.ValidateNonNullReference(typeDescriptor, "MessageTypeDescriptor", "EnterpriseMessageBoard");

            return LocalMessageBoard.SendMessage(typeDescriptor.Xml, argument);
        }

        public string SendMessage(string xmlTypeDescriptor, Object argument)
        {
            return LocalMessageBoard.SendMessage(xmlTypeDescriptor, argument);
        }

        public void PostMessage(string xmlTypeDescriptor, Object argument, IPostMessageReturn retObj)
        {
            LocalMessageBoard.PostMessage(xmlTypeDescriptor, argument, retObj);
        }

        public void PostMessage(IMessageTypeDescriptor typeDescriptor, Object argument, IPostMessageReturn retObj)
        {
            // Sends the descriptor's XML form, just as the string overload does.
            LocalMessageBoard.PostMessage(typeDescriptor.Xml, argument, retObj);
        }

        public string Id
        {
            get { return LocalMessageBoard.Id; }
        }

        public IRemoteServerInfo RemoteServerInfo
        {
            get { return LocalMessageBoard.RemoteServerInfo; }
        }

        public IRoutingCatalog RoutingCatalog
        {
            get { return LocalMessageBoard.RoutingCatalog; }
            set { }
        }

        public IRoutingCatalogPersist RoutingCatalogPersist
        {
            get { return LocalMessageBoard.RoutingCatalogPersist; }
        }

        public ITargetCache TargetCache
        {
            get
            {
                return LocalMessageBoard.TargetCache;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Disposes the local board only when it implements IDisposable; the dispatcher is left
            // as it is.
            if (LocalMessageBoard is IDisposable)
            {
                ((IDisposable)LocalMessageBoard).Dispose();
            }
        }

        #endregion
    }
}
