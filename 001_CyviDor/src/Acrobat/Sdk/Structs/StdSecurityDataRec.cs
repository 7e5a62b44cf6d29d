/*
 * Security settings: ushort switches for new and existing user and owner passwords, the passwords
 * themselves, permission bits, key length, revision and encryption options.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct StdSecurityDataRec
    {
        public uint size;
        public ushort newUserPW;
        public ushort hasUserPW;
        /// <summary>
        /// Password text goes in a 256-character inline buffer; longer input is cut to fit along
        /// with the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string userPW;
        public ushort newOwnerPW;
        public ushort hasOwnerPW;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ownerPW;
        public uint perms;
        public Int32 keyLength;
        public Int32 revision;
        public ushort encryptMetadata;
        public Int32 encryptMethod;
        public ushort encryptAttachmentsOnly;
        public Int32 version;
    }
}
