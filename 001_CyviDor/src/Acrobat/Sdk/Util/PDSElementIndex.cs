/*
 * Same sentinel pair as PDEContentElementIndex: -1 and 2147483646.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Util
{
    public static class PDSElementIndex
    {
        public const System.Int32 kPDSBeforeFirst = -1;
        public const System.Int32 kPDSAfterLast = 0x7FFFFFFE;
    }
}
