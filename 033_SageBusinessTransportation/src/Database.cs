/*
 * Holds one database entry of a schema map as three XML attributes. Targets.FindDatabase matches
 * its Id, and SyncLog.UpdateSyncLog copies its name and type into each log entry.
 */
using System.Xml.Serialization;


namespace Sage.Business.Transportation
{
    public sealed class Database
    {
        public Database()
        {
        }

        [XmlAttribute]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute]
        public string DatabaseName
        {
            get { return _database; }
            set { _database = value; }
        }

        [XmlAttribute]
        public string DatabaseType
        {
            get { return _databaseType; }
            set { _databaseType = value; }
        }

        
        #region members

        /// <summary>
        /// The empty-string defaults mean an attribute missing from the XML reads back as "" rather
        /// than null.
        /// </summary>
        private string _id = "";
        private string _database = "";
        private string _databaseType = "";
        #endregion
    }
}
