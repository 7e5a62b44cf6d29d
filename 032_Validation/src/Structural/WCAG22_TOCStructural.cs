namespace Validation.Structural
{
    /// <summary>WCAG22 Table Of Contents tagging correctness checkpoint</summary>
    internal class WCAG22_TOCStructural : PDFUATOCStructural
    {
    }
}
