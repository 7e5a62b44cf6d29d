/*
 * ushort truth constants, 1 and 0, for the ushort switch fields.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class ASBool
    {
        public const ushort TRUE = 1;
        public const ushort FALSE = 0;
    }
}
