/*
 * Sentinel indexes: -1 and 0x7FFFFFFE, one below Int32.MaxValue.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Util
{
    public static class PDEContentElementIndex
    {
        public const System.Int32 kPDEBeforeFirst = -1;
        public const System.Int32 kPDEAfterLast = 0x7FFFFFFE;
    }
}
