namespace AdminUI.Views.Interfaces
{
    /// <summary>The restore page: asks what to restore and runs the restore.</summary>
    public interface IRestoreView
    {
        void ShowRestoreDialog();
    }
}
