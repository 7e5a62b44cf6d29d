/*
 * Holds ASUUIDMaxStringLen, 40, typed through the ASInt32 alias of Int32.
 */
using System;
using ASInt32 = System.Int32; 

namespace CyviDor.Acrobat.Sdk.Util
{
    public static class AVApp
    {
        public const ASInt32 ASUUIDMaxStringLen = (40);
    }
}
