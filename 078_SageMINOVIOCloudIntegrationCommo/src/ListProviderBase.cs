using System;
using Sage.MINOVIO.CloudIntegration.Data;
using Sage.Logging;
using System.Data;
using System.Collections.Generic;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Business.ELNETIA;
using Sage.MINOVIO.DataConnectionProvider;
using Sage.Data.ELNETIA;


namespace Sage.MINOVIO.CloudIntegration.Common
{
    /// <summary>
    /// Base class for the list providers in this namespace. It reads the rows of an entity list 
    /// through a stored procedure and turns each row into an entity, hiding the details of 
    /// obtaining the data from the calling object.
    /// </summary>
    public abstract class ListProviderBase<T> where T : class
    {
        /// <summary>
        /// Carries the readable message, with the original error kept as InnerException.
        /// </summary>
        [Serializable]
        public class ListProviderException : Exception
        {
            public ListProviderException() : base() { }
            public ListProviderException(string message) : base(message) { }
            public ListProviderException(string message, Exception innerException) : base(message, innerException) { }
            protected ListProviderException(
                System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        }

        protected abstract string EntityName { get; }

        protected abstract string EntitiesName { get; }

        protected abstract string DataFileType { get; }
        protected abstract string ApplicationName { get; }
        protected abstract string ApplAbbr { get; }

        /// <summary>
        /// Called once per row, after CreateEntitySetup, and inside the try block that reports the
        /// current row key on failure.
        /// </summary>
        protected abstract T CreateEntity(DataRow ccRow);

        protected abstract CommandProviderBase CommandProvider { get; }

        protected abstract string StoredProcedureName { get; }

        /// <summary>
        /// Obtains from the Entity DataRow the Principal Key Column values that identify the entity record, 
        /// in the source database.
        /// </summary>
        /// <param name="entityRow"></param>
        /// <returns></returns>
        internal abstract string GetRowKeyValues(DataRow entityRow);

        /// <summary>
        /// Returns an array of entities built from the rows returned by the stored procedure
        /// </summary>
        /// <returns></returns>
        public virtual T[] GetEntities()
        {
            var entityList = new List<T>();
            
            /* Get the table of entity rows */
            DataTable entityListTable = null;
            try
            {
                entityListTable = GetEntitiesDataTable();
            }
            catch(Exception e)
            {
                // Log the exception
                var formatter = new FormattingService();

                var log = new LogEntry
                {
                    LogType = LogType.Error,
                    Severity = LogSeverity.Error,
                    Task = formatter.ReplaceDescriptions(string.Format(StringResource.GetEntityRecordsFormat, EntityName)),
                };
                string userMessage = formatter.ReplaceDescriptions(string.Format(StringResource.ErrorRetrievingEntitiesFormat, GetType().Name, EntitiesName));
                log.Message = userMessage;
                log.Details = e.ToString();
                log.Create();

                /* Create new Exception to be sent to the user */
                // Additional user details (different from log message) depend upon exception
                if(e.Message.Equals("File in use"))
                {
                    userMessage = formatter.ReplaceDescriptions(string.Format(StringResource.ErrorXYZInUseFormat, ApplicationName, DataFileType, EntityName));
                }
                else if (e.Message.Equals("Corrupt data"))
                {
                    userMessage = formatter.ReplaceDescriptions(string.Format(StringResource.ErrorXYZCorruptFormat, ApplicationName, DataFileType, EntityName));
                }
                // Additional error-handling for accounting data access errors.
                else if (e.Message.Contains("The table") && e.Message.Contains("is not available in this Sage ELNETIA data provider connection"))
                {
                    userMessage = formatter.ReplaceDescriptions(string.Format(StringResource.ErrorXYZNotFoundFormat, ApplicationName, DataFileType, EntityName));
                }
                throw new ListProviderException(userMessage, e);
            }

            //examine results structure - format errors
             if (entityListTable != null && entityListTable.Rows != null)
            {
                // Kept outside the loop so the catch can name the last row whose key was read. If
                // GetRowKeyValues itself throws, the previous row's key is reported.
                string rowKeyValues = string.Empty;
                try
                {
                    CreateEntitySetup();

                    /* Create an entity from each row */
                    foreach (DataRow entityRow in entityListTable.Rows)
                    {
                        rowKeyValues = GetRowKeyValues(entityRow);

                        T currentEntity = CreateEntity(entityRow);

                        entityList.Add(currentEntity);
                    }
                    // Skipped when a row throws, so cleanup runs only after a full pass.
                    CreateEntityCleanup();
                }
                catch (Exception e)
                 {
                    
                    var formatter = new FormattingService();
                    var log = new LogEntry
                    {
                        LogType = LogType.Error,
                        Severity = LogSeverity.Error,
                        Task = formatter.ReplaceDescriptions(string.Format(StringResource.GetEntityRecordsFormat, EntityName)),
                    };
                    string userMessage = formatter.ReplaceDescriptions(string.Format(StringResource.ErrorReadingEntityDataFormat, ApplAbbr, rowKeyValues));
                    log.Message = userMessage;
                    log.Details = e.ToString();
                    log.Create();

                    /* Create new Exception to be sent to the user */
                    throw new ListProviderException(userMessage, e);
                }
            }
            return entityList.ToArray();
        }

        /// <summary>
        /// Returns a string that can be used to search for rows in a table that match values in a key to the row ala SQL select statement where clause. This function makes the string safe
        /// by string replacing every instance of a single quote with two single quotes.
        /// </summary>
        /// <param name="inputString">The string the function should be applied to.</param>
        /// <returns></returns>
        public static string MakeStringSafeForSQL(string inputString)
        {
            /* look for the first occurrence of a single quote */
            string outputString = string.Empty;
            int nPos = inputString.IndexOf('\'');
            while (nPos >= 0)
            {
                /* if it is present append the string up to but not including the single quote to 
                 * the output string then append two single quotes and then continue */
                if ((nPos + 1) < inputString.Length && inputString.Substring(nPos + 1, 1) == "'")
                {
                    outputString += inputString.Substring(0, nPos + 2);
                    inputString = inputString.Substring(nPos + 2);
                }
                else
                {
                    outputString += inputString.Substring(0, nPos + 1) + "'";
                    inputString = inputString.Substring(nPos + 1);
                }

                /* continue looking for the next occurrence of a single quote */
                nPos = inputString.IndexOf('\'');
            }

            /* add the character from the last single quote to the end of the
             * inputString to the output string and then we are done. */
            outputString += inputString;
            return outputString;
        }

        public virtual void CreateEntitySetup()
        {
            // no setup needed - call it is optional
        }

        public virtual void CreateEntityCleanup()
        {
            // no cleanup needed - call it is optional
        }

        /// <summary>
        /// Calls the DataAccessors
        /// </summary>
        /// <returns></returns>
        protected virtual DataTable GetEntitiesDataTable()
        {
            var companyDataAccessor = new DataAccessor(ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection);
            CommandProviderBase commandProvider = CommandProvider;
            var workingSet = new WorkingSet();

            DataTable entityTable = companyDataAccessor.GetDataTable(commandProvider.Command(StoredProcedureName), workingSet);
            // Not in a finally block, so the working set is not disposed when GetDataTable throws.
            workingSet.Dispose();

            return entityTable;
        }
    }
}
