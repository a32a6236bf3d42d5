// Stand-in for the forms vendor's registration API (a licence service). It always refuses:
// nothing is registered, no reg code is valid, and registering throws.
using System;

namespace Sage.MINOVIO.IxteDex
{
    public class Registration : IDisposable
    {
        public Registration(string bratalinLocation)
        {
        }

        public void Initialize(string bratalinLocation, string vendorCode)
        {
        }

        public bool IsCategoryRegistered(string ein, string vendorCode, CategoryEnum category, string state, int year, int month)
        {
            return false;
        }

        public bool HasValidRegCode(string ein)
        {
            return false;
        }

        public void RegisterUserEx(UserInfo user, UserRegCode regCode)
        {
            throw new InvalidOperationException("Registration refused: the registration service is not available.");
        }

        public void Dispose()
        {
        }
    }
}
