using System.Runtime.Serialization;

namespace Sage.UI.AppShell.Services.TaskInformationService
{
	/// <summary>
	/// TaskFolderInformation is a wrapper class that holds data on task folders
	/// </summary>
	[DataContract]
	public class TaskFolderInformation
	{
        public TaskFolderInformation()
        {

        }


	    /// <summary>
	    /// Both properties are serialized under their member names by the data contract.
	    /// </summary>
	    [DataMemberAttribute]
        public string ID { get; set; }

	    [DataMemberAttribute]
        public string Name { get; set; }

	}
}
