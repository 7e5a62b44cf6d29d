/*
 * SDK handshake data: a version word plus three native pointers.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PISDKData_V0200
    {
        public uint handshakeVersion;
        public IntPtr extensionID;
        public IntPtr coreHFT;
        public IntPtr handshakeCallback;
    }
}
