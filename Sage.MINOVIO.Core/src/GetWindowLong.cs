namespace Sage.MINOVIO.Core
{
	/// <summary>
	/// The values that NativeFunctions.GetWindowLong and SetWindowLong read and write.
	/// </summary>
	public static class GetWindowLong
	{
		public const int GWL_EXSTYLE = -20;
	}
}
