/*
 * Contract for a ping carrying the sender's machine name and returning a string.
 */
namespace Sage.ServiceHost
{
    public interface IPingService
    {
        string Ping(string senderMachineName);
    }
}
