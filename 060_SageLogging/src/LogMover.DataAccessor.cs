namespace Sage.Logging
{
    using Sage.Data.AOF;
    using Sage.Data.ELNETIA;

    public static partial class LogMover
    {
        /// <summary>
        /// The data accessor of the session's core data, where both the QXM and the QLM logs live.
        /// </summary>
        private static DataAccessor GetDataAccesor()
        {
            return new DataAccessor(((ELNETIASession)GetSession()).CoreConnection);
        }
    }
}
