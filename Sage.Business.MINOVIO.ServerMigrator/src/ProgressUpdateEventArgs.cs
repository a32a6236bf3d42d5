using System;

namespace Sage.Business.MINOVIO.ServerMigrator
{
    public delegate void ProgressUpdateEventHandler(object sender, ProgressUpdateEventArgs e);

    /// <summary>How far a migration has got: the step, and the item of the step being copied.</summary>
    public class ProgressUpdateEventArgs : EventArgs
    {
        public ProgressUpdateEventArgs(string message, string dataFolderMessage, int itemBeingProcessed, int totalNumberOfItems)
        {
            Message = message;
            DataFolderMessage = dataFolderMessage;
            ItemBeingProcessed = itemBeingProcessed;
            TotalNumberOfItems = totalNumberOfItems;
        }

        public string Message { get; }

        public string DataFolderMessage { get; }

        public int ItemBeingProcessed { get; }

        public int TotalNumberOfItems { get; }
    }
}
