namespace JallaNor.NotesAndAttachments
{
    /// <summary>
    /// Used to determine which operating mode Notes and Attachments is in.
    /// </summary>
    public enum NotesOrAttachments
    {
        /// <summary>
        /// Notes and Attachments is running in notes mode.
        /// </summary>
        Notes = 0,
        /// <summary>
        /// Notes and Attachments is running in attachments mode.
        /// </summary>
        Attachments = 1
    }
}
