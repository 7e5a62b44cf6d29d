/*
 * Defines PDViewDestNULL as Int32.MinValue; unchecked lets 0x80000000 fit an int.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class PDViewDest
    {
        public const int PDViewDestNULL = unchecked((int)0x80000000);
    }
}
