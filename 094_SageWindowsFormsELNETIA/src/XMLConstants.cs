/*
 * Names of the XML nodes and XPath strings used by the wizard's XML definition, kept in one place.
 * The const fields are implicitly static, so the struct is used only as a namespace for these
 * names.
 */
using System;

namespace Sage.Windows.Forms.ELNETIA
{
	/// <summary>
	/// Names of the nodes and paths in the wizard's XML definition.
	/// </summary>
	internal struct XMLConstants
	{
		internal const string ArchiveWizard = "ArchiveWizard";
		internal const string DataTypes = "DataTypes";
		internal const string Type = "Type";
		/// <summary>
		/// Selects every Type node under DataTypes in the root ArchiveWizard element. Its steps
		/// match ArchiveWizard, DataTypes and Type above.
		/// </summary>
		internal const string PathToType = "/ArchiveWizard/DataTypes/Type";
		internal const string Name = "Name";
		internal const string Elements = "Elements";
		internal const string CriteriaElements = "CriteriaElements";
		internal const string PreprocessingElements = "PreprocessingElements";
		internal const string WarningElement = "WarningElement";
		/// <summary>
		/// Extends PathToType one level to each type's Elements node.
		/// </summary>
		internal const string PathToElements = "/ArchiveWizard/DataTypes/Type/Elements";
		internal const string Element = "Element";
		internal const string ID = "ID";
		internal const string Assembly = "Assembly";
		internal const string Codebase = "Codebase";
		internal const string Title = "Title";
		internal const string WelcomePage = "WelcomePage";
		internal const string SelectDataPage = "SelectDataPage";
		internal const string JournalPage = "JournalPage";
		internal const string MovingPage = "MovingPage";
		internal const string Description = "Description";
		internal const string Display = "Display";
		internal const string HelpTopic = "HelpTopic";
		internal const string CancelMoveWarning = "CancelMoveWarning";
	}
}
