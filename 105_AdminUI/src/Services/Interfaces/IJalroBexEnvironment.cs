/*
 * Requirement checks held as ServiceContainer.ReplicatorEnvironment; MainViewModel offers
 * replication settings only when Verify does not throw InvalidOperationException.
 */
using System.Collections.ObjectModel;

namespace AdminUI.Services.Interfaces
{
    public interface IJalroBexEnvironment
    {
        void Verify();

        Collection<string> VerifyPerformance();
    }
}
