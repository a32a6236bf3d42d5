namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>How a hub task row is drawn: a normal task, or the final one that ends the setup.</summary>
	public enum TaskStyle
	{
		Normal,
		Final
	}
}
