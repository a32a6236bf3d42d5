namespace Sage.Security.Cryptography
{
    /// <summary>
    /// A secret (a login, a password, a connection string) kept out of plain memory until it is
    /// read.
    /// </summary>
    public interface ISensitiveString
    {
        /// <summary>The secret as plain text.</summary>
        string GetValue();
    }
}
