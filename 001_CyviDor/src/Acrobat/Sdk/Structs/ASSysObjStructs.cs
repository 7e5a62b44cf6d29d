using CyviDor.Acrobat.Sdk.Callbacks;
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct ASCabEntryRec 
    { 
        /// <summary>
        /// The key name is marshalled as an ANSI pointer; only the value field matching type is
        /// meaningful.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public  string keyName;
        public Int16          type;
        public Int32 intVal;
        public  IntPtr ptrVal;
        public  Double doubleVal;
    }

    public struct ASCryptStmProcs 
    { 
        public ASCryptStmFilBufProc EmptyBuff; 
        public ASCryptStmFlsBufProc FullBuff;
        public ASCryptStmUnGetcProc UnGetCh; 
        public ASCryptStmFFlushProc FlushBuff;
        public ASCryptStmFCloseProc Close;
        public ASCryptStmFResetProc Reset; 
        public ASCryptStmFPutEOFProc PutEOF;
    }      /* procedures for reading/writing bytes */

    /// <summary>
    /// The buffer pointers are marshalled as ANSI strings, so managed code sees copies, not the
    /// live native buffer.
    /// </summary>
    public    struct      ASCryptStmRec
    {
        public    Int32    count;			/* buffer counter   (even for BufferProcs) 	*/
        [MarshalAs(UnmanagedType.LPStr)]
        public    string    currentPointer;	/* buffer pointer	(even for BufferProcs) 	*/
        [MarshalAs(UnmanagedType.LPStr)]
        public    string    basePointer;		/* base of the stream buffer 				*/
        public  UInt32    modeFlag;       /* *.rd for read, *.wr for write 			*/
        public    IntPtr    procs;			/* functions to read, write, flus, close 	*/
        public    IntPtr    baseStm;		/* pointer to the base stream				*/
        public    Int32    nBytesWanted;   /* count of number of bytes needed  during decode */
	    public    IntPtr    clientData;		/* private usage by the procs 				*/
    }  /* a "cookie" representing a stream (see PI_AS) */
}
