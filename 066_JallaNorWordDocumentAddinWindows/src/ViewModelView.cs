namespace JallaNor.WordDocumentAddin.Windows.ViewModels
{
    using Microsoft.Office.Interop.Word;
    using System.Windows;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// This interface defines the methods to be called by  the ViewModel.
    ///! This interface is implemented by the view(s) handling interactions for the  ViewModel.
    /// </summary>
    /// <seealso cref="ISelectTableWindowViewModelView"/>
    public interface IActionsPaneUserControlViewModelView
	{
		/// <summary>
		/// Displays a message
		/// </summary>
		/// <param name="message">text to displayed.</param>
		/// <param name="error">Indicates the message is shown in an error context.</param>
		void ShowMessage(string message, bool error = false);

		/// <summary>
		/// Shows the window used to select a table.
		/// </summary>
		/// <param name="container">The <see cref="UnityContainer"/> used 
		/// to obtain the View</param>
		/// <param name="strDataPath">Datapath (Tablename)</param>
		/// <param name="bIncludeOneToManyRelationships">Whether one-to-many relationships are included.</param>
		/// <param name="strHelpTopic">The help topic to show.</param>
		/// <param name="strOKButtonText">The text of the OK button.</param>
		/// <param name="strSelectedTableDataPath">(out)Contains the name of the selected table</param>
		/// <param name="bLogicalRelationshipSelected">(out) Whether a logical relationship was selected</param>
		/// <param name="bDefaultRelationshipSelected">(out) Whether a default relationship was selected</param>
		/// <returns>
		/// <see langword="true"/> if the user clicked OK; otherwise <see langword="false"/>
		/// </returns>
		/// <seealso cref="ShowSelectTableFieldsWindow(UnityContainer, string, out string)"/>
		bool ShowSelectTableWindow(UnityContainer container, string strDataPath, bool bIncludeOneToManyRelationships,
															 string strHelpTopic, string strOKButtonText,
															 out string strSelectedTableDataPath, out bool bLogicalRelationshipSelected, out bool bDefaultRelationshipSelected);

		/// <summary>
		/// Shows the window used to select the fields of a table.
		/// </summary>
		/// <param name="strDataPath">The name of the date path (Name of the table)</param>
		/// <param name="strSelectedTableDataPath">(out)Contains the name of the selected table</param>
		/// <param name="container">The <see cref="UnityContainer"/> used 
		/// to obtain the View</param>
		/// <returns>
		/// <see langword="true"/> if the user clicked OK; otherwise <see langword="false"/>
		/// </returns>
		/// <seealso cref="ShowSelectTableWindow(UnityContainer, string, bool, string, string, out string, out bool, out bool)"/>
		bool ShowSelectTableFieldsWindow(UnityContainer container, string strDataPath,
																		 out string strSelectedTableDataPath);
	}

	/// <summary>
	/// This interface defines the methods to be called by  the ViewModel.
	///! This interface is implemented by the view(s) handling interactions for  ViewModel.
	/// </summary>
	/// <seealso cref="IActionsPaneUserControlViewModelView"/>
	public interface ISelectTableWindowViewModelView
	{
		/// <summary>
		/// Displays a message
		/// </summary>
		/// <param name="message">text to displayed.</param>
		/// <param name="error">Indicates the message is shown in an error context.</param>
		void ShowMessage(string message, bool error = false);

		/// <summary>
		/// Displays a yes/no prompt.
		/// </summary>
		/// <param name="message">The text to display.</param>
		/// <param name="caption">The title for the message box.</param>
		/// <returns>The answer chosen by the user.</returns>
		bool ShowPromptMessage(string message, string caption);

		/// <summary>
		/// Closes the view with the specified dialog result.
		/// </summary>
		/// <param name="bDialogResult">The dialog result.</param>
		void CloseView(bool bDialogResult);

		/// <summary>
		/// Shows the help associated with this class.
		/// </summary>
		/// <param name="helpTopic">Opens the specified help file/topic</param>
		void ShowHelp(string helpTopic);
	}

	/// <summary>
	/// This interface defines the methods to be called by  the ViewModel.
	///! This interface is implemented by the view(s) handling interactions for  ViewModel.
	/// </summary>
	/// <seealso cref="IActionsPaneUserControlViewModelView"/>
	public interface ISelectTableFieldsWindowViewModelView
	{
		/// <summary>
		/// Displays a message
		/// </summary>
		/// <param name="message">text to displayed.</param>
		/// <param name="error">Indicates the message is shown in an error context.</param>
		void ShowMessage(string message, bool error = false);

		/// <summary>
		/// Displays a yes/no prompt.
		/// </summary>
		/// <param name="message">The text to display.</param>
		/// <param name="caption">The title for the message box.</param>
		/// <returns>The answer chosen by the user.</returns>
		bool ShowPromptMessage(string message, string caption);

		/// <summary>
		/// Closes the view with the specified dialog result.
		/// </summary>
		/// <param name="bDialogResult">The dialog result.</param>
		void CloseView(bool bDialogResult);

		/// <summary>
		/// Shows the help associated with this class.
		/// </summary>
		/// <param name="helpTopic">Opens the specified help file/topic</param>
		void ShowHelp(string helpTopic);
	}
}
