namespace Sage.Windows.Forms
{
	/// <summary>
	/// Contains the definition of what an object needs
	/// to implement to be an element.
	/// </summary>
	public interface IElement
	{
		/// <summary>
		/// True for visual elements, false for non-visual ones.
		/// </summary>
		bool IsDisplayElement { get; }
		/// <summary>
		/// Settable so the caller can record that the first activation has happened.
		/// </summary>
		bool WasActivatedOnce { get; set;}
		bool OneTimeInitialization();
		bool OneTimePreActivate();
		bool Activate();
		bool Deactivate(ElementDeactivationDirection eDirection);
		bool FinalDeactivate();
		string Description { get; set; }
		bool IsDirty { get; set; }
		/// <summary>
		/// The shared working data set, typed as object so any store can be carried.
		/// </summary>
		object WorkingSetReferenceAsObject { get; set; }
	}
}
