/*
 * Two parameterless operations, Synch and Import, that return no result.
 */
namespace AdminUI.Services
{
    public interface IDashboardManager
    {
        void Synch();

        void Import();
    }
}
