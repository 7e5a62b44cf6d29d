/*
 * Handshake record: version word, two ushort name codes, and four callbacks held as raw IntPtr
 * values rather than delegates.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PIHandshakeData_V0200
    {
        public uint handshakeVersion;
        public ushort appName;
        public ushort extensionName;
        public IntPtr exportHFTsCallback;
        public IntPtr importReplaceAndRegisterCallback;
        public IntPtr initCallback;
        public IntPtr unloadCallback;
    }
}
