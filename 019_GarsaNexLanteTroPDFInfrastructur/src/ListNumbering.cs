/*
 * Numbering styles for list items: none, bullet shapes, decimal, roman or alphabetic.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public enum ListNumbering
    {
        None,
        Disc,
        Circle,
        Square,
        Decimal,
        UpperRoman,
        LowerRoman,
        UpperAlpha,
        LowerAlpha
    }
}
