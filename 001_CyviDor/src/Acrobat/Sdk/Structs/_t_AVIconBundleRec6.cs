/*
 * Icon bundle record: two tag words, a version, and handler and icon-data pointers.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct _t_AVIconBundleRec6
    {
        public uint tag1;
        public uint tag2;
        public Int32 version;
        public IntPtr handler;
        public IntPtr iconData;
        public IntPtr iconDataHighResolution;
    }
}
