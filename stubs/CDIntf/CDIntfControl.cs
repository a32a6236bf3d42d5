// Stand-in for the CDIntf PDF printer driver interface (a virtual printer driver that cannot be had here).
// Only the members JournalService calls. It does not yet write a PDF: the journal reaches the driver only as a print
// job through System.Drawing.Printing, and under Mono that needs a CUPS printer of the driver's name (see the report).
namespace CDIntf
{
	public class CDIntfControl
	{
		public acFileNameOptions FileNameOptions { get; set; }
		public string DefaultFileName { get; set; }
		public void DriverInit(string printerName) { }
		public void EnablePrinter(string company, string code) { }
		public void DriverEnd() { }
	}
}
