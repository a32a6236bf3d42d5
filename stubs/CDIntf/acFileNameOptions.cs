// Stand-in for the CDIntf PDF printer driver interface: the driver's file name options.
namespace CDIntf
{
	[System.Flags]
	public enum acFileNameOptions
	{
		NoPrompt = 1,
		UseFileName = 2,
		EmbedFonts = 4
	}
}
