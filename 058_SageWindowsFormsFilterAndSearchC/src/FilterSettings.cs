namespace Sage.Windows.Forms.FilterAndSearchControls
{
    /// <summary>
    /// Define settings for persisting the current filter
    /// </summary>
    public class FilterSettings
    {
        /// <summary>
        /// Starts as "-1" rather than null when no filter has been chosen.
        /// </summary>
        private string _selectedFilter = "-1";
        public string SelectedFilter
        {
            get { return _selectedFilter; }
            set { _selectedFilter = value; }
        }
    }
}
