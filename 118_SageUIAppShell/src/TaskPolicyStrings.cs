using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Contains the string constants used for task policy classes.  Normally, policies
	/// should have about the same set of strings returned by GetPolicyDescription().
	/// </summary>
	public class TaskPolicyStrings
	{
		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TaskPolicyStrings()
		{
		}
	
		#endregion
		#region Constants

		/// <summary>
		/// Constant for standard policies - ALWAYS_FALSE
		/// </summary>
		/// <remarks>Use this constant to keep standard policies backaware compatible.</remarks>
		public static string ALWAYS_FALSE = Strings.ThisTaskIsNeverAvailable;

		/// <summary>
		/// Constant for standard policies - EXISTS
		/// </summary>
		/// <remarks>Use this constant to keep standard policies backaware compatible.</remarks>
		public static string FILE_EXISTS_ON = Strings.ExistsFormat;
		/// <summary>
		/// Constant for standard policies - DOES NOT EXIST
		/// </summary>
		/// <remarks>Use this constant to keep standard policies backaware compatible.</remarks>
		public static string FILE_EXISTS_OFF = Strings.DoesNotExistFormat;

		/// <summary>
		/// Constant for standard policies - NO_TASK_ACTIVE
		/// </summary>
		/// <remarks>Use this constant to keep standard policies backaware compatible.</remarks>
		public static string NO_TASK_ACTIVE_ON = Strings.NoOtherTaskIsActive;
		/// <summary>
		/// Constant for standard policies - TASK_ACTIVE
		/// </summary>
		/// <remarks>Use this constant to keep standard policies backaware compatible.</remarks>
		public static string NO_TASK_ACTIVE_OFF = Strings.AnotherTaskIsActive;

		/// <summary>
		/// Constant for standard policies - NO_CONFLICTING_TASK_ACTIVE
		/// </summary>
		/// <remarks>Use this constant to keep standard policies backaware compatible.</remarks>
		public static string SPECIFIC_TASK_ACTIVE_ON = Strings.NoConflictingTaskIsActive;
		/// <summary>
		/// Constant for standard policies - CONFLICTING_TASK_ACTIVE
		/// </summary>
		/// <remarks>Use this constant to keep standard policies backaware compatible.</remarks>
		public static string SPECIFIC_TASK_ACTIVE_OFF = Strings.ConflictingTaskIsActive;

		#endregion

	}

}
