/*
 * Contract, implemented explicitly by EventLogger, for writing one typed message under a source.
 */
namespace Sage.Diagnostics
{
  public interface IEventLogger
  {
    void WriteMessage(string source, string message, MessageType messageType);
  }
}
