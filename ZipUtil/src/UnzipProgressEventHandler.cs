/*
 * Handlers of gZipFile's UnzipProgress event, raised after each extracted entry.
 */
namespace ZipUtil
{
	public delegate void UnzipProgressEventHandler(object sender, UnzipProgressEventArgs e);
}
