using System;
using System.IO;
using System.Runtime.Remoting.Channels;

using Sage.Diagnostics;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.Messaging.Service
{
  /// <summary>
  /// Implements the implied concrete functionality of LocalMessageBoard.
  /// </summary>
  internal abstract class LocalMessageBoardBase : MarshalByRefObject
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="LocalMessageBoardBase"/> class.
    /// </summary>
    /// <param name="catalogFolder">The catalog folder.</param>
    public LocalMessageBoardBase(string catalogFolder)
    {
      // The folder is only checked on the first access of InternalMessageBoard, so a folder that
      // does not exist yet is not an error here.
      _catalogFolder = catalogFolder;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Obtains a lifetime service object to control the lifetime policy for this instance.
    /// </summary>
    /// <returns>
    /// Returns null, so that this instance is never released by the lifetime service.
    /// </returns>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    /// <summary>
    /// Gets the message board implementation.  It reads the routing configuration information from a catalog file, and if the catalog file
    /// cannot be found, it uses the default message board implementation (which has no routing configuration and only supports the
    /// <see cref="IMessageChannel"/> interface).
    /// </summary>
    /// <returns>
    /// Returns the internal instance of message board that is used to buffer and route messages.
    /// </returns>
    protected IMessageBoard InternalMessageBoard
    {
      get
      {
        // The board is built on first access and then reused. The folder's existence is tested
        // only at that moment, so a folder created later is not picked up.
        if (_messageBoard == null)
        {
          if (Directory.Exists(_catalogFolder))
          {
            // Only files matching "*.dat" in the folder are read as routing catalog files.
            _messageBoard = MessageBoardFactory.CreateMessageBoardFromCatalogFolder(_catalogFolder, @"*.dat", CryptoConstants.Key);
          }
          else
          {
            // A missing folder only produces a warning. The default catalog has no routing
            // configuration and supports only IMessageChannel.
            WarningTrace.WriteLine(this, "Could not find routing catalog '{0}', using default catalog.", _catalogFolder);
            _messageBoard = MessageBoardFactory.CreateMessageBoardFromDefaultCatalogFile();
          }
        }

        return _messageBoard;
      }
    }
    #endregion

    #region Fields

    /// <summary>
    /// Backing field for property <see cref="InternalMessageBoard"/>.  Use the property, not this field, in all your code.
    /// </summary>
    private IMessageBoard _messageBoard;

    /// <summary>
    /// The folder which holds the routing catalog files.
    /// </summary>
    private readonly string _catalogFolder;

    #endregion
  }
}
