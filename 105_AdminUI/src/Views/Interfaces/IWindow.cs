namespace AdminUI.Views.Interfaces
{
    /// <summary>A view that its view model can close.</summary>
    public interface IWindow
    {
        void Close();
    }
}
