namespace Validation.Structural
{
    /// <summary>WCAG22 Table Of Content Item Tagging Checkpoint</summary>
    internal class WCAG22_TOCIStructural : PDFUATOCIStructural
    {
    }
}
