/*
 * Defines the records exchanged with native code for file-system access. One is a property record
 * filled by an item-properties query. The other is a table of delegate fields that native code
 * sees as a row of function pointers. Both use the default sequential layout, so declaration order
 * is the native field order, and any added, removed or reordered field shifts every later offset.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    /// <summary>
    /// The UInt16 flags here are plain integers, not marshalled bools, so their values pass through
    /// unchanged in both directions.
    /// </summary>
    public struct ASFileSysItemPropsRec
    {
        /// <summary>
        /// Set this with Marshal.SizeOf(typeof(ASFileSysItemPropsRec)), which gives the unmanaged
        /// size including padding, rather than by summing field widths by hand.
        /// </summary>
        public UInt32 size;              /* size of structure must be filled in before calling Get<BLANK>FileSysItemProps */
        public UInt16 isThere;           /* is there        current usage	:: get<BLANK>FileSysItemProps   */
        public Int16 type;               /* type of item	   current usage	:: get<BLANK>FileSysItemProps   */
        public UInt16 isHidden;          /* is hidden       current usage	:: get<BLANK>FileSysItemProps   */
        public UInt16 isReadOnly;        /* is read-only    current usage	:: get<BLANK>FileSysItemProps   */
        public UInt16 creationDateKnown; /* creation date   current usage	:: < BLANK> always returns false*/
	    public ASTimeRec  creationDate;
        public UInt16 modDateKnown;      /* mod date        current usage	:: <BLANK> always returns false */
	    public ASTimeRec  modDate;
        public UInt32 fileSize;          /* file size       current usage	:: get<BLANK>FileSysItemProps0,not implemented.   */
        /// <summary>
        /// Combine the halves as ((ulong)fileSizeHigh &lt;&lt; 32) | fileSize. For example,
        /// fileSizeHigh 1 and fileSize 512 give 4,294,967,808 bytes.
        /// </summary>
        public UInt32 fileSizeHigh;      /* high part of file size (supports >4GB)                      */
        /// <summary>
        /// folderSize is signed, unlike the unsigned size fields around it.
        /// </summary>
        public Int32 folderSize;        /* folder size     current usage	:: get<BLANK>FileSysItemProps0,not implemented.   */
        public UInt32 creatorCode;       /* 4-byte creator code (Macintosh only)                        */
        public UInt32 typeCode;          /* 4-byte type code (Macintosh only)                           */
    }    /* folder item properties */

    /// <summary>
    /// Each delegate field marshals to one function pointer. The record has to be marshalled whole,
    /// through a ref parameter or Marshal.StructureToPtr, for native code to see a table of
    /// callable entries.
    /// </summary>
    public struct ASFileSysRec 
    { 
        public UInt32 size;
        /// <summary>
        /// A null delegate field becomes a null function pointer. A delegate placed here and handed
        /// to native code must stay referenced from managed code while native code can call it, or
        /// the garbage collector may reclaim it and leave a dangling pointer.
        /// </summary>
        public ASFileSysOpenProc open;
        public ASFileSysCloseProc close;
        public ASFileSysFlushProc flush;
        public ASFileSysSetPosProc setpos;
        public ASFileSysGetPosProc getpos;
        public ASFileSysSetEofProc seteof;
        public ASFileSysGetEofProc geteof;
        public ASFileSysReadProc read;
        public ASFileSysWriteProc write;
        public ASFileSysRemoveProc remove;
        public ASFileSysRenameProc rename;
        public ASFileSysIsSameFileProc isSameFile;
        public ASFileSysGetNameProc getName;
        public ASFileSysGetTempPathNameProc getTempPathName;
        public ASFileSysCopyPathNameProc copyPathName;
        public ASFileSysDiPathFromPathProc diPathFromPath;
        public ASFileSysPathFromDIPathProc pathFromDIPath;
        public ASFileSysDisposePathNameProc disposePathName;
        public ASFileSysGetFileSysNameProc getFileSysName;
        public ASFileSysGetStorageFreeSpaceProc getStorageFreeSpace;
        public ASFileSysFlushVolumeProc flushVolume;
        public ASFileSysGetFileFlags getFileFlags;
        public ASFileSysAsyncReadProc readAsync;
        public ASFileSysAsyncWriteProc writeAsync;
        public ASFileSysAsyncAbortProc abortAsync;
        public ASFileSysYieldProc _yield;
        public ASFileSysMReadRequestProc mreadRequest;
        public ASFileSysGetStatusProc getStatus;
        public ASFileSysCreatePathNameProc createPathName;
        public ASFileSysAcquireFileSysPathProc acquireFileSysPath;
        public ASFileSysClearOutstandingMReadsProc clearOutstandingMReads;
        public ASFileSysGetItemPropsProc getItemProps;
        public ASFileSysFirstFolderItemProc firstFolderItem;
        public ASFileSysNextFolderItemProc nextFolderItem;
        public ASFileSysDestroyFolderIteratorProc destroyFolderIterator;
        public ASFileSysSetModeProc setFileMode;
        public ASFileSysURLFromPathProc urlFromPath;
        public ASFileSysGetParentProc getParent;
        public ASFileSysCreateFolderProc createFolder;
        public ASFileSysRemoveFolderProc removeFolder;
        public ASFileSysDisplayStringFromPathProc displayStringFromPath;
        public ASFileSysSetTypeAndCreatorProc setTypeAndCreator;
        public ASFileSysGetTypeAndCreatorProc getTypeAndCreator;
        public ASFileSysReopenProc reopen;
        public ASFileSysHardFlushProc hardFlush;
        public ASFileSysGetPlatformThingProc getPlatformThing;
        public ASFileSysGetItemPropsAsCabProc getItemPropsAsCab;
        public ASFileSysCanPerformOpOnItemProc canPerformOpOnItem;
        public ASFileSysPerformOpOnItemProc performOpOnItem;
        public ASFileSysAcquirePlatformPathProc acquirePlatformPath;
        public ASFileSysReleasePlatformPathProc releasePlatformPath;
        public ASFileSysGetNameAsASTextProc getNameAsASText;
        public ASFileSysDisplayASTextFromPathProc displayASTextFromPath;
        public ASFileSysRangeArrivedProc rangeArrived;
        public ASFileSysCanSetEofProc canSetEof;
        public ASFileSysDIPathFromPathExProc diPathFromPathEx;
        public ASFileSysPathFromDIPathExProc pathFromDIPathEx;
        public ASFileSysGetFilePositionLimitProc getfileposlimit;

        /// <summary>
        /// The 64-bit open, position and end-of-file entries follow all the 32-bit ones, so every
        /// earlier field keeps its offset.
        /// </summary>
        public ASFileSysOpen64Proc open64;
        public ASFileSysSetPos64Proc setpos64;
        public ASFileSysGetPos64Proc getpos64;
        public ASFileSysSetEof64Proc seteof64;
        public ASFileSysGetEof64Proc geteof64;
        public ASFileSysGetNameForDisplayProc getNameForDisplay;

        /// <summary>
        /// These last entries come after getNameForDisplay; appending rather than inserting is what
        /// keeps each earlier slot in place.
        /// </summary>
        public ASFileSysGetStorageFreeSpace64Proc getStorageFreeSpace64;
        public ASFileSysIsInUseProc isInUse;

    };     /* file system routines, see PI_FS */
}
