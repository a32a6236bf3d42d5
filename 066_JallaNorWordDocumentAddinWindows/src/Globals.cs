namespace JallaNor.WordDocumentAddin
{
    /// <summary>
    /// Gives the add-in's code the document customisation that Word loaded (VSTO's generated Globals class; the
    /// loader sets ThisDocument when the document starts).
    /// </summary>
    internal sealed partial class Globals
    {
        internal static ThisDocument ThisDocument { get; set; }
    }
}
