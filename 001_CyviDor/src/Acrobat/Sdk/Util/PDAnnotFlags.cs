/*
 * Annotation flag bits from 0x01 to 0x200 combined with OR, e.g. pdAnnotPrint | pdAnnotReadOnly =
 * 0x44.
 */
namespace CyviDor.Acrobat.Sdk.Util
{
    public static class PDAnnotFlags
    {
        public const uint pdAnnotInvisible = 0x01;
        public const uint pdAnnotHidden = 0x02;
        public const uint pdAnnotPrint = 0x04;
        public const uint pdAnnotNoZoom = 0x08;
        public const uint pdAnnotNoRotate = 0x10;
        public const uint pdAnnotNoView = 0x20;
        public const uint pdAnnotReadOnly = 0x40;
        public const uint pdAnnotLock = 0x80;
        public const uint pdAnnotToggleNoView = 0x100;
        public const uint pdLockedContents = 0x200;
        /// <summary>
        /// Occupies the top bit, 2147483648; cast to int it becomes negative.
        /// </summary>
        public const uint pdAnnotSequenceAdjust = 0x80000000;
    }
}
