using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using Sage.Data.AOF;

namespace Sage.Business.Transportation
{
    public enum InstructionType { Insert, Update, Delete };
    /// <summary>
    /// Business class use to migrate data from one database to another
    /// </summary>
    public sealed class Synchronizer
    {
        #region Public No Implementation

        SynchronizationEngine _engine = new SynchronizationEngine();

       
        /// <summary>
        /// Default constructure.
        /// </summary>
        public Synchronizer()
        {
        }

        /// <summary>
        /// Initializes the Synchronizer object from a map file
        /// </summary>
        /// <param name="mapname">Name of the Xml File, i.e. "someschema.map"</param>
        public void Initialize(string mapname)
        {


            if (mapname == null)
            {
                throw new ArgumentNullException("mapname");
            }
            // The map read from the file is the one that Setup and Execute work from.
            _engine.Initialize(SchemaMapManager.Read(mapname));
        }

        #endregion

        /// <summary>
        /// Loads transformers and Checks for data access
        /// </summary>
        public void Setup()
        {

            //The following will not load if the assembly does not exist.
            CheckTransformers();
            // Transformers are loaded before connections. Both walk Map, so Initialize must have
            // been called first.
            CheckDataAccess();
        }


        /// <summary>
        ///     Synchronizes the data based on the specified syncquery, primaryKeys and 
        ///     the type of operation.  
        /// </summary>
        /// <remarks>
        ///     This function attempts to synchronize data between two tables. As seen in
        ///     the example, either the insert, update or delete needs to be used to select
        ///     the type of operation to be synchronized and requerying the data cannot be 
        ///     objected. We can assume the following values in the PrimaryKeys: Right ID
        ///     value. This isn't 100 percent necessary in the values, however, how the function
        ///     would verify the data would be incorrect and therefore it would attempt to
        ///     re-insert the data. The results are the following: Another attempt to 
        ///     synchonize the data if more than a few rows is returned. 
        ///     
        ///     Also an attempt to Insert the data into the table even though the data is already
        ///     there.
        /// </remarks>
        /// <code>
        ///     // A simple outline of the function. Note that if there are any defaults in the database and
        ///     // will be used within the Schema. They will need to be declared. This is required as the library
        ///     // will not know what the defaults are. This is one of many things that hasn't been written in
        ///     // the function set. Below is the example of the parameters of the function. As of March 15, 07,
        ///     // this is the format of the code: 
        ///     
        ///     // Create Synchronizer Instance
        ///     Synchronizer synch = new Synchronizer();
        ///     
        ///     synch.Initialize("role.schema");
        ///     synch.Setup();
        ///     
        ///     synch.Execute( GetSyncQuery(),
        ///                    GetPrimaryKeys("Sage_ID", "C1"),
        ///                    GetSelectType("I"));
        ///     
        /// </code>
        /// <param name="syncquery" type="string">
        /// This is the sync query used to select the databeing to be synchonized.
        /// <example>
        /// <code>
        /// // The right hand is the table being synchronized; 
        /// // The left hand is the sync query being used to select the data from.
        /// "apBarcode"; 
        /// </code>
        /// </example>
        /// </param>
        /// <param name="primaryKeys" type="Dictionary String, String"
        /// >
        /// This is the Priamry Key column being used to lookup the data based off of
        /// the sync query. 
        /// <example>
        /// <code>
        /// // The right hand is the column to be returned
        /// // The left hand is the column name being required
        /// "Sage_ID"; 
        /// </code>
        /// </example>
        /// </param>
        /// <param name="type" type="InstructionType">
        /// This is the type of operation the synchronizes the data.
        /// <example>
        /// <code>
        /// // Values to be used for the 
        /// InstructionType.Insert;
        /// InstructionType.Update;
        /// InstructionType.Delete;
        /// </code>
        /// </example>
        /// </param>
        public void Execute(string syncquery, Dictionary<string, string> primaryKeys, InstructionType type)
        {
            // Only the first target whose SynchronizationQuery equals syncquery exactly is
            // synchronized. If no target matches, nothing happens and no error is raised.
            foreach (Target target in Map.TargetCollection)
            {
                if (target.SynchronizationQuery == syncquery)
                {
                    _engine.SyncTables(target, primaryKeys, type);
                    return;
                }
            }
        }


        public Targets Map
        {
            get { return _engine.Map; }
        }

        internal SynchronizationEngine Engine
        {
            get { return _engine; }
        }




        #region Privates

       


        /// <summary>
        /// Every transformer named by a target field or by any of its sources is created once here,
        /// before Execute needs it.
        /// </summary>
        private void CheckTransformers()
        {
            // First, look for transformers in the Targets
            foreach ( Target target in Map.TargetCollection)
            {
                foreach (TargetField field in target.FieldCollection)
                {
                    CheckTransformer(field.Transformer);

                    // Next Look for transformers in the Sources

                    foreach (SourceField sourceField in field.SourceCollection)
                    {
                        CheckTransformer(sourceField.Transformer);

                    }
                }
            }
        }

        /// <summary>
        /// The name is an assembly-qualified type name such as "Ns.Type, Lib". Null or empty means
        /// no transformer. A repeated name reuses the instance already in the dictionary.
        /// </summary>
        private void CheckTransformer(string transformer)
        {
            // Iget sure the Transformer isn't Null
            if (!string.IsNullOrEmpty(transformer))
            {
                // Check if it is present in the Dictionary
                if (!_engine.Transformers.ContainsKey(transformer))
                {
                    // Load the specified Transformer
                    LoadAssembly(transformer);
                    // With throwOnError false, an unresolved name gives null, and CreateInstance
                    // then throws ArgumentNullException.
                    Type transformerType = Type.GetType(transformer, false);

                    // Add it to the dictionary of transformers
                    _engine.Transformers.Add(transformer, Activator.CreateInstance(transformerType) as ITransformer);
                }
            }
        }

        private void CheckDataAccess()
        {
            foreach (Database database in Map.DatabaseCollection)
            {
                IConnectionInfo theConnection = null;
                // An empty Id gets a null connection. Because Add is used, a repeated Id throws
                // ArgumentException.
                if (database.Id.Length > 0)
                {
                    // If connection is done from config file, specify a class that implements ConnectionInfo but obtains its
                    // object from the configuration file. 
                    LoadAssembly(database.DatabaseType);
                    // DatabaseName is passed as the only constructor argument of the connection
                    // type.
                    theConnection = Activator.CreateInstance(Type.GetType(database.DatabaseType, false), database.DatabaseName) as IConnectionInfo;
                }
                _engine.Connections.Add(database.Id, theConnection);
            }
        }

        private void LoadAssembly(string typeName)
        {
            string assemblypath = GetType().Assembly.CodeBase;

            assemblypath = assemblypath.Remove(assemblypath.Length - ((GetType().Assembly.ManifestModule.Name.Length + 1)));

            assemblypath = new Uri(assemblypath).LocalPath.Trim();


            // The text after the first comma of the type name is the DLL name, looked for beside
            // this assembly. "N.T, Lib" loads "C:\app\Lib.dll". A name without a comma throws
            // IndexOutOfRangeException.
            Assembly.LoadFile(string.Format(CultureInfo.CurrentCulture,
                              @"{1}\{0}.dll", typeName.Split(',')[1].Trim(), assemblypath));
        }

        #endregion


    }
}
