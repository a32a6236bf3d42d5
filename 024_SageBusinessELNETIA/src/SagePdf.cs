namespace Sage.LinkedSourceCodeFiles
{
    /// <summary>
    /// The PDF printer driver that journals are saved through, and the options they use with it.
    /// The driver's activation code is not in this commit; its placeholder stays as it is.
    /// </summary>
    internal static class SagePdf
    {
        internal const string PdfPrintDriverName = "Sage PDF Driver";
        internal const string PdfCompanyName = "Sage";
        internal const string PdfActivationCode = "<activation-code>";
        internal const int NoPrompt = 1;
        internal const int UseFileName = 2;
        internal const int EmbedFonts = 4;
    }
}
