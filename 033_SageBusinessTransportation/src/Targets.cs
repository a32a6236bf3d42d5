/*
 * Root of a schema map, read and written by SchemaMapManager. It holds the list of Target jobs,
 * the databases they refer to by id, and a transformer file name.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace Sage.Business.Transportation
{
    public sealed class Targets
    {
        #region Members

        private List<Target> _targets = new List<Target>();

        private Collection<Database> _databases = new Collection<Database>();

        private string _transformerFile = "";

        #endregion

        public Targets()
        {
        }

        public List<Target> TargetCollection
        {
            get { return _targets; }
        }

        public Collection<Database> DatabaseCollection
        {
            get { return _databases; }
        }

        [XmlAttribute]
        public string TransformerFile
        {
            get { return _transformerFile; }
            set { _transformerFile = value; }
        }

        /// <summary>
        /// Searches the databases one by one, comparing ids exactly and case-sensitively. When ids
        /// repeat, the first matching entry wins. When no id matches, the result is null.
        /// </summary>
        public Database FindDatabase(string databaseId)
        {
            Database returnValue = null;
            foreach (Database db in this.DatabaseCollection)
            {
                if (db.Id == databaseId)
                {
                    returnValue = db;
                    break;
                }
            }
            return returnValue;
        }
    }
}
