namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>The time a setup task takes, shown on its hub row.</summary>
	public enum TaskTimeCommitment
	{
		Moderate,
		Extended
	}
}
