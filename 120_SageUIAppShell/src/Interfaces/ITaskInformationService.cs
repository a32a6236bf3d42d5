/*
 * Declares the contract for keeping display names of task folders and tasks: one refresh call plus
 * paired setters and getters keyed by folder or task ID.
 */
namespace Sage.UI.AppShell.Interfaces
{
    public interface ITaskInformationService
    {
        void UpdateTaskInformation();

        void SetTaskFolderName(string strTaskFolderID, string strName);
        string GetTaskFolderName(string strTaskFolderID);

        void SetTaskLongName(string strTaskID, string strLongName);
        string GetTaskLongName(string strTaskID);

        void SetTaskShortName(string strTaskID, string strShortName);
        string GetTaskShortName(string strTaskID);
    }
}
