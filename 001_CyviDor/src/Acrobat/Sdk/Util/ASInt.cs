/*
 * Signed and unsigned integer limits for 8, 16 and 32 bits; all fit Int32 except the unsigned
 * 32-bit pair, which is held as uint.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Util
{
    public static class ASInt
    {
        public const Int32 ASMAXInt8 = (127);
        public const Int32 ASMINInt8 = (-128);
        public const Int32 ASMAXInt16 = (32767);
        public const Int32 ASMINInt16 = (-32768);
        public const Int32 ASMAXInt32 = (2147483647);
        /// <summary>
        /// Evaluates to -2147483648, equal to Int32.MinValue.
        /// </summary>
        public const Int32 ASMINInt32 = (-2147483647 - 1);
        public const Int32 ASMAXUns8 = (255);
        public const Int32 ASMINUns8 = (0);
        public const Int32 ASMAXUns16 = (65535);
        public const Int32 ASMINUns16 = (0);
        public const uint ASMAXUns32 = (4294967295);
        public const uint ASMINUns32 = (0);
    }
}
