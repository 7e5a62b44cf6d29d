/*
 * Lays out a size followed by twenty-five pointer-sized slots: twenty-three callback delegates and
 * two plain IntPtr fields. Declaration order is the marshalled layout, so a field inserted or
 * moved shifts every later slot. Unassigned delegates go out as null function pointers. Assigned
 * ones must stay referenced from managed code while native code may invoke them.
 */
using CyviDor.Acrobat.Sdk.Callbacks;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDCryptHandlerRec
    {
        public uint size;
        public PDCryptAuthorizeProc Authorize;
        public PDCryptNewAuthDataProc NewAuthData;
        public PDCryptGetAuthDataProc GetAuthData;
        public PDCryptNewSecurityDataProc NewSecurityData;
        public PDCryptValidateSecurityDataProc ValidateSecurityData;
        public PDCryptUpdateSecurityDataProc UpdateSecurityData;
        public PDCryptNewCryptDataProc NewCryptData;
        public PDCryptFillEncryptDictProc FillEncryptDict;
        public PDCryptGetSecurityInfoProc GetSecurityInfo;
        public PDCryptFreeSecurityDataProc FreeSecurityData;
        public PDCryptFreeAuthDataProc FreeAuthData;
        public PDCryptFreeCryptDataProc FreeCryptData;
        public PDCryptNewCryptDataExProc NewCryptDataEx;
        public PDCryptAuthorizeExProc AuthorizeEx;
        public PDCryptGetAuthDataExProc GetAuthDataEx;
        public PDCryptDisplaySecurityDataProc DisplaySecurityData;
        public PDCryptReservedProc GetReservedData;
        /// <summary>
        /// A raw pointer rather than an embedded record, so marshalling copies no managed struct
        /// into it; whatever it addresses must already sit in unmanaged memory and stay valid while
        /// this record is in use.
        /// </summary>
        public System.IntPtr CryptBatchHandler;
        public PDCryptCanParseEncryptDictProc CanParseEncryptDict;
        /// <summary>
        /// Same rule as CryptBatchHandler: a raw IntPtr whose target has to live in unmanaged
        /// memory for as long as the record is used.
        /// </summary>
        public System.IntPtr CryptFilterHandler;
        public PDCryptGetDocPermsProc GetDocPerms;
        public PDCryptEncryptDocMetadata EncryptDocMetadata;
        public PDCryptNewSecurityDataFromOriginalDocProc NewSecurityDataFromOrgDoc;
        public PDCryptGetInfoTextProc GetInfoText;
        public PDCryptReservedProc2 SetTestPerms;
    }
}
