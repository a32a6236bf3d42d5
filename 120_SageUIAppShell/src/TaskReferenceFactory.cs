using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Xml;
using System.Collections;
using Sage.Messaging;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// TaskReferenceFactory is a factory object responsible for supplying clients with references to tasks.  The factory
    /// first reads an XMl serialized task and searches it for a unique id of the task, from responsibility.  Since the
    /// tasks represented have multiple appearances, the factory maintains a collection of all the task.  If a client
    /// requests a task that has already been instantiated, the factory dishes out a reference to a weak pointer.
    ///
    /// Put in another way:  Say the taskbar needs an instance of the main system document as a task.  The client (taskbar)
    /// asks the factory for the task and sees that this is the first time the factory has seen the task and as a result
    /// saves the task, creates a wrapper to the task and sends it out to the taskbar.  When a different client, the menu
    /// wants a task configured just like that same taskbar task, the client asks the factory for its task and the factory
    /// see's that this task has already been created.  At that point, the factory creates a new reference to that
    /// already existing reference and sends it to the menu.
    ///
    /// Now say the client in charge of showing user taks previews wants to preview the systme document.  It used a provider
    /// key to obtain information about the system document (a task) and if that tasks has not already been made, then the
    /// provider provides a task and the system document is created for the first time.  Again, the factory creates a reference
    /// to the provided task and sends it out to the caller.
    /// 
    /// Finally, we have provider tasks, which ask for assosiated files and task xml and the returns a (SOMETIMES) reference
    /// to an existing task, or a a new task to help decrease end user pain. (Say someone wants to view the task they made
    /// in windows explorer first and then put on customization mode?  Use and export  them to makes sure you get the right ones)
    /// </summary>
    public class TaskReferenceFactory : ITaskFactory
    {
        #region API
        /// <summary>
        /// Default constructor.  Builds no task reference out of the box and all service is deferred until the Initialize method
        /// is called.  In this way to simulate how a sealed private construction would behave.  It is the clients responsbility to
        /// instantiate and correctly initialize this object before any methods are called.
        /// </summary>
        public TaskReferenceFactory()
        {
        }

        /// <summary>
        /// Complete's the construction of the TaskReferenceFactory object instance.  The client calls this to initialize the
        /// instance and make the object valid to use in all other calls, else exceptions are thrown.
        /// </summary>
        /// <param name="appshell">
        /// reference to the IAppShell object so that the task factory knows to whom to send messages and where to 
        /// find Provider files.
        /// </param>
        public void Initialize(IAppShell appshell)
        {
            ValidateNonNullReference(appshell, "appshell");
            _appshell = appshell;
        }

        /// <summary>
        /// This procedure will create a task reference to an already existing task or a task if the task in question does
        /// not already exist as an instance of a task.
        /// </summary>  
        /// <param name="XmlTaskDefinition">An XML serialized task information document containing all the basic data required to
        /// created a task reference.</param>
        /// <returns>
        /// An instance of a task created according to the XmlTaskDefinition should it be more fortunate as to not already
        /// exist as an instance.  Or a task reference to a task which already exists in its instance version.
        /// </returns>
        public ITask CreateTask(string XmlTaskDefinition)
        {
            // Reinitialization is still forced when the TaskInfo carries Reinitialize="true".
            return CreateTask( false, XmlTaskDefinition );
        }

        /// <summary>
        /// This procedure will create a task reference to an already existing task or a task if the task in question does
        /// not already exist as an instance of a task.  The client can override the existance checking mechanism and can demand
        /// that a task be reinitialized with the passed task definition.
        /// </summary>  
        /// <param name="attemptToReinitializeTask">a boolean flag to denote whether or not the factory should take the provided
        /// XML task definition and apply it to an existing instance of a task and then return a reference to it, or if a
        /// new task should be created even if an instance of the task exists.</param>
        /// <param name="XmlTaskDefinition">An XML serialized task information document containing all the basic data required to
        /// created a task reference.</param>
        /// <returns>
        /// An instance of a task created according to the XmlTaskDefinition should it be more fortunate as to not already
        /// exist as an instance.  Or a task reference to a task which already exists in its instance version.
        /// </returns>
        public ITask CreateTask( bool attemptToReinitializeTask, string XmlTaskDefinition )
        {
            ValidateInitialization();

            XmlDocument taskDoc = new XmlDocument();
            // Malformed XML throws here, before any lookup.
            taskDoc.LoadXml(XmlTaskDefinition);
            XmlNode taskNode    = taskDoc.DocumentElement;
            // Only a TaskInfo directly under the root counts; without one the ID is empty.
            XmlNode taskInfo    = taskNode.SelectSingleNode("child::TaskInfo");

            string taskId       = GetTaskId(taskInfo);
            // The flag can only be turned on. The XML can force reinitialization but cannot cancel
            // a caller's request.
            attemptToReinitializeTask |= GetReinitializeFlag(taskInfo);


            // Now to do the actual work, does this file exist as in instance of a task already?
            ITask newTask = null;
            // The table is static, so tasks are shared by ID across every factory instance. A
            // repeated ID wraps the existing task instead of building another.
            if ( TaskIsActive( taskId ) )
            {
                TaskReference reference = new TaskReference(GetActiveTask(taskId));
                if (attemptToReinitializeTask)
                {
                    // Reinitializing changes the shared task, so every other reference to it sees
                    // the new definition.
                    reference.ReferencedTask.InitializeFromXml(_appshell, XmlTaskDefinition);
                }
                // Reference attributes are read even without reinitialization, so each reference
                // takes its own name, ID and flags from its XML.
                reference.LoadAttributesFromXml(XmlTaskDefinition);
                newTask = reference;
            }
            else
            {
                newTask = CreateNewTask(taskNode, taskInfo);
            }
            return newTask;
        }

        /// <summary>
        /// This procedure will create a task reference to an already existing task or a task if the task in question does
        /// not already exist as an instance of a task. 
        /// 
        /// Signature   : ITask CreateTaskFromProvider( string, string, string )
        /// Arguments   : [providerKey  - a key used by the host application (AppShell) to
        ///                               locate the specified provider file.]
        ///              [providerFile - the tasks provider file that this procedure will
        ///                               search in order find the xml task definition]
        ///              [taskId       - the unique identifier used to locate the correct
        ///                               available task in an available provider file.]
        /// Returns     : Either a new instance of the desired task or a task reference to
        ///               an already existing task that this factory is aware of.
        /// </summary> 
        public ITask CreateTaskFromProvider(string providerKey, string providerFile, string taskId)
        {
            // When the ID is already active the provider file is never read, so it need not exist.
            ValidateInitialization();
            ITask task = null;

            // Is this task already an instance?
            if ( TaskIsActive(taskId) )
            {
                TaskReference actualTask = new TaskReference(GetActiveTask(taskId));
                task = actualTask;
            }
            else
            {
                task = CreateTask(GetTaskXml(providerKey, providerFile, taskId));
            }
            return task;
        }

        /// <summary>
        /// This procedure will create the XmlTaskDefinition based on the provided providerKey, ProviderFile and taskId parameters
        /// provided by the method caller.
        /// </summary>
        /// <param name="providerKey">A key used by the host application (AppShell) to
        ///                               locate the specified provider file.</param>
        /// <param name="providerFile">The tasks provider file that this procedure will
        ///                               search in order find the xml task definition</param>
        /// <param name="taskId">The unique identifier used to locate the correct
        ///                               available task in an available provider file.</param>
        /// <returns>The XmlTaskDefinition based upon the arguments passed to the method caller</returns>
        public string GetTaskXml(string providerKey, string providerFile, string taskId)
        {
            ArgumentValidator.ValidateNonEmptyString(providerKey, "providerKey", "TaskReferenceFactory::GetTaskXml");
            ArgumentValidator.ValidateNonEmptyString(providerFile, "providerFile", "TaskReferenceFactory::GetTaskXml");
            ArgumentValidator.ValidateNonEmptyString(taskId, "taskId", "TaskReferenceFactory::GetTaskXml");


            #region caller public key token check
            // Only callers whose assembly carries the same public key token as this one get
            // through. Others are logged and refused.
            if (!TokensAreEqual(Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken(),Assembly.GetCallingAssembly().GetName().GetPublicKeyToken()))
            {
                string message = Strings.UnauthorizedClientHasCalledTaskReferenceFactoryGetTaskXml;
                EventLogger.WriteMessage("TaskReferenceFactory::GetTaskXml",message, MessageType.Error);
                throw new SecurityException(message);
            }
            #endregion


            //-----------------------------------------------------------------------------------------------
            // Again, since we need access to the appshell from some place, the best we can do is validate that 
            // we were specifically handed an initilaization method explicitly by WinStudio because we need access
            // to the messaging subsystem to resolve the providerKey correctly
            ValidateInitialization();
            string providerFolder = string.Empty;
            // The provider key is resolved through the message board. Only the first successful
            // reply is used, and only if it holds ProviderFolder.
            MessageResponseCollection responses = new MessageResponseCollection(_appshell.LocalMessageBoard.SendMessage(new MessageTypeDescriptor("ResolveProviderKey").Xml, providerKey));
            if (responses.SuccessCount > 0)
            {
                if (responses.Successes[0].ReturnParams.Find("ProviderFolder") != null)
                {
                    providerFolder = responses.Successes[0].ReturnParams.Find("ProviderFolder").Text;
                }
            }

            // For folder C:\Providers and file Tasks.xml the path is C:\Providers\Tasks.xml.
            string fullProviderFile = String.Format( @"{0}\{1}" , providerFolder , providerFile );

            if( !File.Exists( fullProviderFile ) )
            {
                throw new ArgumentException( string.Format( Strings.ProviderFileDoesNotExistFormat, fullProviderFile ), providerFile );
            }

            XmlDocument document = new XmlDocument();
            // The provider file is stored encrypted and is decrypted whole into memory before
            // parsing.
            using(Stream input = GetTaskStream( fullProviderFile ))
            {
                document.Load( input );
            }

            // ToXPathLiteral quotes the ID, so quote characters inside it cannot end the literal
            // early.
            XmlNode taskInfoNode = document.SelectSingleNode("//TaskInfo[@ID=" + ToXPathLiteral(taskId) + "]");
            if ( taskInfoNode == null )
            {
                throw new ArgumentException( string.Format( Strings.IDDoesNotExistInProviderFileFormat, taskId, fullProviderFile), providerFile );
            }

            // Returns the TaskInfo's parent, the whole task element, so CreateTask later finds
            // TaskInfo directly under the root.
            return taskInfoNode.ParentNode.OuterXml;
        }

        /// <summary>
        /// Compares byte by byte. Arrays of different length never match.
        /// </summary>
        private bool TokensAreEqual(byte[] token1, byte[] token2)
        {
            bool result = true;
            if (token1.Length == token2.Length)
            {
                for (int i = 0; i < token1.Length; i++)
                {
                    if (token1[i] != token2[i])
                    {
                        result = false;
                        break;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
    
        /// <summary>
        /// This procedure will create a task reference to an already existing task or a task if the task in question does
        /// not already exist as an instance of a task. 
        /// 
        /// Signature   : ITask CreateTaskReference( string )
        /// Arguments   : [XmlTaskDefinition - An XML serialized task information document containing all the basic data required to
        ///               created a task reference.]
        /// Returns     : An instance of a task created according to the XmlTaskDefinition should it be more fortunate as to not already
        ///               exist as an instance.  Or a task reference to a task which already exists in its instance version.
        /// </summary>
        public ITask CreateTaskReference(string XmlTaskDefinition)
        {
            // Same path as CreateTask, which already returns references.
            return CreateTask(XmlTaskDefinition);
        }

        /// <summary>
        /// Clears the table shared by all factories. Existing references keep their tasks, but
        /// later requests build new ones.
        /// </summary>
        public static void ClearActiveTasks()
        {
            lock (_activeTasks.SyncRoot)
            {
                _activeTasks.Clear();
            }
        }
        #endregion

        #region Private stuff
        private void ValidateNonNullReference(Object reference, string argumentName)
        {
            if (reference == null)
            {
                string message = String.Format(Strings.NullFormat, argumentName);
                throw new ArgumentNullException(argumentName, message);
            }
        }

        /// <summary>
        /// Determines if the task reference was properly initialized.
        /// </summary>
        private void ValidateInitialization()
        {
            if (_appshell == null)
            {
                string message = Strings.FactoryNotInitialized;
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Builds an XPath string literal for the specified value, whatever quotes it contains.
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            // Uses whichever quote the value lacks. With both kinds present it splits around
            // single quotes, so a'b"c becomes concat('a',"'",'b"c').
            if (value.IndexOf('\'') < 0)
            {
                return "'" + value + "'";
            }
            if (value.IndexOf('"') < 0)
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        private string GetTaskId(XmlNode taskInfo)
        {
            string taskId = string.Empty; // Just in case the TaskInfo node is missing and we have to use
            // a default constructed TaskReference.

            if (taskInfo!= null && taskInfo.Attributes.GetNamedItem("ID") != null)
            {
                taskId = taskInfo.Attributes.GetNamedItem("ID").Value;
            }
            return taskId;
        }
        private bool GetReinitializeFlag(XmlNode taskInfo)
        {
            bool attemptToReinitializeTask = false; 
            if (taskInfo!= null && taskInfo.Attributes.GetNamedItem("Reinitialize") != null)
            {
                // Convert.ToBoolean accepts only "true" or "false" in any case, ignoring
                // surrounding whitespace; anything else throws FormatException.
                attemptToReinitializeTask = Convert.ToBoolean(taskInfo.Attributes.GetNamedItem("Reinitialize").Value);
            }
            return attemptToReinitializeTask;
        }

        private bool TaskIsActive( string taskId )
        {
            bool active = false;

            // The table is static and shared across threads, so every access locks its SyncRoot. A
            // null task ID throws from the SortedList.
            lock(_activeTasks.SyncRoot)
            {
                active = _activeTasks.Contains( taskId );
            }

            return active;
        }

        private ITask GetActiveTask( string taskId )
        {
            ITask result;

            lock(_activeTasks.SyncRoot)
            {
                // An unknown ID yields null.
                result = (ITask)_activeTasks[taskId];
            }
            return result;
        }

        private ITask CreateNewTask(XmlNode taskNode, XmlNode taskInfo)
        {
            // The task is built from the root element and wrapped right away.
            ITaskReference newReference = new TaskReference((ITask)Activation.TypeFactory.CreateObject(taskNode));
            if ( taskInfo != null )
            {
                // Only the TaskInfo element is passed on, not the whole definition.
                newReference.InitializeFromXml( _appshell , taskInfo.OuterXml );
            }
            else
            {
                newReference.Initialize( _appshell);
            }

            lock(_activeTasks.SyncRoot)
            {
                // Keyed by the task's ID as set during initialization, not the ID CreateTask read.
                // An existing entry with that ID is replaced.
                _activeTasks[newReference.ReferencedTask.ID] = newReference.ReferencedTask;
            }
            return newReference;
        }

        private static Stream GetTaskStream(string taskFile)
        {
            byte[] readBytes = ReadBytes(taskFile);
            readBytes = Decrypt(readBytes);
            Stream taskDefinition = new MemoryStream(readBytes, 0, readBytes.Length);
            return taskDefinition;
        }
        private static byte[] ReadBytes(string path)
        {
            byte[] returnBytes = null;
            using (FileStream reader = new FileStream(path, FileMode.Open, FileAccess.Read))// this is entirely devoted to binary reading.
            {
                using (BinaryReader binaryReader = new BinaryReader(reader))
                {
                    // The whole file is read in one call.
                    returnBytes = binaryReader.ReadBytes(((int)reader.Length));
                }
            }
            return returnBytes;
        }

        private static byte[] Decrypt(byte[] data)
        {
            byte[] decrypted = null;
            byte[] key = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
            byte[] iv = new byte[] { 0x5C, 0x10, 0x6F, 0xB4, 0x18, 0x40, 0xD8, 0xEE };

            DESCryptoServiceProvider desProvider = new DESCryptoServiceProvider();
            // Files must have been encrypted with this same key and IV.
            ICryptoTransform desDecryptor = desProvider.CreateDecryptor(key, iv);


            // This is making it lowly of performance, but it doesn't matter.
            // we just need the transform to take the whole stream at once and this is the only way it would take it.
            decrypted = desDecryptor.TransformFinalBlock(data, 0, data.Length);
            // TransformFinalBlock strips the padding. Input that is not a whole number of 8-byte
            // blocks, or has bad padding, throws CryptographicException.
            return decrypted;
        }
        /// <summary>
        /// Keeps track of tasks that are being managed.  It is possible for other facilities to create Tasks
        /// and pass them in as referenced tasks.  Therefore, we must know what tasks out there already exist.
        /// </summary>
        private static readonly SortedList _activeTasks = new SortedList();

        /// <summary>
        /// Application Shell object used to obtain needed services.
        /// </summary>
        private IAppShell _appshell = null;
        #endregion
    }
}
