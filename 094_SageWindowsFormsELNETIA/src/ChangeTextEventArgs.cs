using System;

namespace Sage.Windows.Forms.ELNETIA
{
  #region ChangeTextEventArgs Class
  /// <summary>
  /// Provides text data for an event.
  /// </summary>
  public sealed class ChangeTextEventArgs : EventArgs
  {
    #region Private Variables
    /// <summary>
    /// The constructor replaces this default, so a null argument leaves Text null.
    /// </summary>
    private String _text = String.Empty;
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor storing the text to be used.
    /// </summary>
    /// <param name="text"></param>
    public ChangeTextEventArgs(String text)
    {
      this._text = text;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Property used to get or set the text to be used.
    /// </summary>
    public String Text
    {
      get{ return (_text); }
      set { _text = value;}
    }
    
    #endregion

  }
  #endregion

}
