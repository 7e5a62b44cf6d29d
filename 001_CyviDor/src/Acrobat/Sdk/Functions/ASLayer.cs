/*
 * Declares P/Invoke bindings into the native module CommonLookGA.api, and in every declaration the
 * entry point is the managed method name with an "_f" suffix. Native objects such as texts,
 * cabinets, files, streams, dates, time spans and HFTs travel as opaque IntPtr handles, and 16-bit
 * flags and atom-like values travel as ushort. Records from the Structs namespace go by ref, and
 * delegates from the Callbacks namespace let native code call back into managed code. Several
 * exports have two managed overloads, one taking a managed struct or string and one taking a raw
 * native pointer. The class holds no state, so every lifetime and call order is left to the caller
 * and the native side.
 */
using CyviDor.Acrobat.Sdk.Callbacks;
using CyviDor.Acrobat.Sdk.Structs;
using RGiesecke.DllExport;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Functions
{
    public static class ASLayer
    {
        [DllImport("CommonLookGA.api", EntryPoint = "ASRaise_f")]
        public static extern void ASRaise(int error);
        /// <summary>
        /// The int returned here has the same type that ASRaise takes and ASGetErrorString formats,
        /// so a code can be passed between them without conversion.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASGetExceptionErrorCode_f")]
        public static extern int ASGetExceptionErrorCode();
        /// <summary>
        /// The marshaler makes a NUL-terminated copy of nameStr in the system ANSI code page and
        /// frees it when the call returns. A null string arrives as a null pointer. Characters with
        /// no mapping in that code page are best-fit mapped or replaced with '?', so two different
        /// managed strings can reach native code as identical bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASAtomFromString_f")]
        public static extern ushort ASAtomFromString(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string nameStr);

        /// <summary>
        /// This overload passes the caller's bytes through unchanged, so no ANSI conversion takes
        /// place. The caller allocates the buffer, NUL-terminates it and frees it afterwards, for
        /// example with Marshal.StringToHGlobalAnsi and Marshal.FreeHGlobal.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASAtomFromString_f")]
        public static extern ushort ASAtomFromString(System.IntPtr nameStr);

        /// <summary>
        /// The atom is passed by reference, so native code receives the address of the caller's
        /// ushort and any value it stores there is visible after the call. The ushort result is
        /// returned separately from that out value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASAtomExistsForString_f")]
        public static extern ushort ASAtomExistsForString(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string nameStr,
            ref ushort atom);

        /// <summary>
        /// The result is returned as a raw pointer rather than a string, so the runtime neither
        /// copies it nor frees it. Read it with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASAtomGetString_f")]
        public static extern System.IntPtr ASAtomGetString(ushort atm);

        /// <summary>
        /// proc is a raw function pointer. If it comes from Marshal.GetFunctionPointerForDelegate,
        /// that call does not keep the delegate alive, so the caller must hold a reference to the
        /// delegate for as long as native code may call through the pointer. The returned IntPtr
        /// has the type that ASCallbackDestroy takes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCallbackCreate_f")]
        public static extern System.IntPtr ASCallbackCreate(
            System.IntPtr proc);

        [DllImport("CommonLookGA.api", EntryPoint = "ASCallbackDestroy_f")]
        public static extern void ASCallbackDestroy(System.IntPtr callback);
        /// <summary>
        /// name has the same ushort type that ASAtomFromString returns, so a string name is
        /// converted through that method first.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASExtensionMgrGetHFT_f")]
        public static extern System.IntPtr ASExtensionMgrGetHFT(ushort name, uint version);
        [DllImport("CommonLookGA.api", EntryPoint = "ASGetConfiguration_f")]
        public static extern System.IntPtr ASGetConfiguration(ushort key);
        /// <summary>
        /// The marshaler builds a native thunk for proc and keeps the delegate reachable for the
        /// duration of this call. clientData is passed through as an opaque pointer.
        /// onlyLivingExtensions is a 16-bit value, not a .NET bool.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASEnumExtensions_f")]
        public static extern System.IntPtr ASEnumExtensions(ASExtensionEnumProc proc, System.IntPtr clientData, ushort onlyLivingExtensions);
        /// <summary>
        /// buffer must be caller-owned memory of at least bufSize bytes, for example
        /// Marshal.AllocHGlobal(260) paired with bufSize 260. The marshaler does not allocate or
        /// free it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASExtensionGetFileName_f")]
        public static extern int ASExtensionGetFileName(System.IntPtr extension, System.IntPtr buffer, int bufSize);
        [DllImport("CommonLookGA.api", EntryPoint = "ASExtensionGetRegisteredName_f")]
        public static extern ushort ASExtensionGetRegisteredName(System.IntPtr extension);
        /// <summary>
        /// The allocator lives on the native side and is unknown to the runtime. Memory obtained
        /// here is released through ASfree or resized through ASrealloc, not through
        /// Marshal.FreeHGlobal or Marshal.FreeCoTaskMem.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASmalloc_f")]
        public static extern System.IntPtr ASmalloc(
            uint nBytes);
        [DllImport("CommonLookGA.api", EntryPoint = "ASrealloc_f")]
        public static extern System.IntPtr ASrealloc(
            System.IntPtr ptr,
            uint newNBytes);

        [DllImport("CommonLookGA.api", EntryPoint = "ASfree_f")]
        public static extern void ASfree(System.IntPtr ptr);
        /// <summary>
        /// The caller supplies buffer with room for lenBuffer bytes. The returned IntPtr is not
        /// copied or freed by the marshaler.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASGetErrorString_f")]
        public static extern System.IntPtr ASGetErrorString(int errorCode, System.IntPtr buffer, int lenBuffer);
        /// <summary>
        /// errorString is copied to ANSI for the duration of the call only, and the copy is freed
        /// afterwards. severity is a 16-bit signed value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASRegisterErrorString_f")]
        public static extern int ASRegisterErrorString(short severity,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string errorString);

        /// <summary>
        /// The marshaler keeps serverProc and destroyProc alive only while this call runs. If
        /// native code invokes either of them later, the caller must keep a reference to each
        /// delegate, for example in a static field, until the server is destroyed. Otherwise the
        /// garbage collector may reclaim the thunk.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "HFTServerNew_f")]
        public static extern System.IntPtr HFTServerNew(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string name,
            HFTServerProvideHFTProc serverProc,
            HFTServerDestroyProc destroyProc,
            System.IntPtr clientData);
        [DllImport("CommonLookGA.api", EntryPoint = "HFTServerDestroy_f")]
        public static extern void HFTServerDestroy(System.IntPtr hftServer);
        /// <summary>
        /// The returned handle is what the HFT methods below take by ref. Those methods receive the
        /// address of the IntPtr variable that holds the handle, not the handle value itself.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "HFTNew_f")]
        public static extern System.IntPtr HFTNew(System.IntPtr hftServer, int numSelectors);
        /// <summary>
        /// ref IntPtr hands native code the address of the caller's variable. Because IntPtr is
        /// blittable, any value written there is seen directly by the caller after the call
        /// returns.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "HFTDestroy_f")]
        public static extern void HFTDestroy(ref System.IntPtr hft);
        /// <summary>
        /// newEntry is a raw function pointer placed at index sel. If it comes from a delegate,
        /// that delegate must stay reachable for as long as the entry can be called.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "HFTReplaceEntry_f")]
        public static extern void HFTReplaceEntry(ref System.IntPtr hft, int sel, System.IntPtr newEntry, uint flags);
        [DllImport("CommonLookGA.api", EntryPoint = "HFTGetReplacedEntry_f")]
        public static extern System.IntPtr HFTGetReplacedEntry(ref System.IntPtr hft, int sel, System.IntPtr oldEntry);
        /// <summary>
        /// Arguments and result are held as raw 32-bit ints in the fixed representation, not as
        /// ordinary integers. Values therefore come from ASInt32ToFixed, ASFloatToFixed or
        /// ASCStringToFixed before they are combined here.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedMul_f")]
        public static extern int ASFixedMul(int a, int b);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedDiv_f")]
        public static extern int ASFixedDiv(int a, int b);
        /// <summary>
        /// s must be a caller-allocated buffer of at least maxLength bytes. The text written into
        /// it is read back with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedToCString_f")]
        public static extern void ASFixedToCString(int f, System.IntPtr s, uint maxLength, short precision);
        /// <summary>
        /// The string is converted to a NUL-terminated ANSI copy that lives only during the call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCStringToFixed_f")]
        public static extern int ASCStringToFixed(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string s);

        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedRoundToInt32_f")]
        public static extern int ASFixedRoundToInt32(int a);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedTruncToInt32_f")]
        public static extern int ASFixedTruncToInt32(int a);
        [DllImport("CommonLookGA.api", EntryPoint = "ASInt32ToFixed_f")]
        public static extern int ASInt32ToFixed(int a);
        /// <summary>
        /// The result is a single 32-bit value, so it can take at most 2^32 distinct values. Not
        /// every double survives a round trip through ASFixedToFloat unchanged.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFloatToFixed_f")]
        public static extern int ASFloatToFixed(double a);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedToFloat_f")]
        public static extern double ASFixedToFloat(int a);
        /// <summary>
        /// Each ASFixedMatrix is passed by reference as a pointer. The product is written into the
        /// caller's result struct.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedMatrixConcat_f")]
        public static extern void ASFixedMatrixConcat(ref ASFixedMatrix result, ref ASFixedMatrix m1, ref ASFixedMatrix m2);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedMatrixInvert_f")]
        public static extern void ASFixedMatrixInvert(ref ASFixedMatrix result, ref ASFixedMatrix m);
        /// <summary>
        /// The point goes through the same ref-struct convention as the matrix methods, and the
        /// output lands in result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedMatrixTransform_f")]
        public static extern void ASFixedMatrixTransform(ref ASFixedPoint result, ref ASFixedMatrix m, ref ASFixedPoint p);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFixedMatrixTransformRect_f")]
        public static extern void ASFixedMatrixTransformRect(ref ASFixedRect result, ref ASFixedMatrix m, ref ASFixedRect rectIn);
        [DllImport("CommonLookGA.api", EntryPoint = "ASPathFromPlatformPath_f")]
        public static extern System.IntPtr ASPathFromPlatformPath(System.IntPtr platformPath);
        /// <summary>
        /// The returned pointer suits the IntPtr overloads below without any conversion. Passing it
        /// through the ref ASFileSysRec overloads would require first copying it into a managed
        /// struct.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASGetDefaultFileSys_f")]
        public static extern System.IntPtr ASGetDefaultFileSys();
        [DllImport("CommonLookGA.api", EntryPoint = "ASGetDefaultUnicodeFileSys_f")]
        public static extern System.IntPtr ASGetDefaultUnicodeFileSys();
        /// <summary>
        /// With ref ASFileSysRec, a non-blittable record is marshaled in and out through a
        /// temporary native copy whose address is valid only during the call. The IntPtr overload
        /// on the next declaration binds the same export and passes a pointer, such as the one from
        /// ASGetDefaultFileSys, as is.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysDIPathFromPath_f")]
        public static extern System.IntPtr ASFileSysDIPathFromPath(ref ASFileSysRec fileSys, System.IntPtr path, System.IntPtr relativeToThisPath);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysDIPathFromPath_f")]
        public static extern System.IntPtr ASFileSysDIPathFromPath(System.IntPtr fileSys, System.IntPtr path, System.IntPtr relativeToThisPath);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysPathFromDIPath_f")]
        public static extern System.IntPtr ASFileSysPathFromDIPath(ref ASFileSysRec fileSys, System.IntPtr diPath, System.IntPtr relativeToThisPath);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysCopyPath_f")]
        public static extern System.IntPtr ASFileSysCopyPath(ref ASFileSysRec fileSys, System.IntPtr pathName);
        /// <summary>
        /// Both release overloads bind the same export. Choose the overload that matches the form
        /// in which the file system reference is held.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysReleasePath_f")]
        public static extern void ASFileSysReleasePath(ref ASFileSysRec fileSys, System.IntPtr pathName);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysReleasePath_f")]
        public static extern void ASFileSysReleasePath(System.IntPtr fileSys, System.IntPtr pathName);
        /// <summary>
        /// fP receives the opened file handle through the caller's variable. The int result is
        /// returned separately, and mode is a 16-bit value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysOpenFile_f")]
        public static extern int ASFileSysOpenFile(ref ASFileSysRec fileSys, System.IntPtr pathName, ushort mode, ref System.IntPtr fP);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysOpenFile_f")]
        public static extern int ASFileSysOpenFile(System.IntPtr fileSys, System.IntPtr pathName, ushort mode, ref System.IntPtr fP);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysRemoveFile_f")]
        public static extern int ASFileSysRemoveFile(ref ASFileSysRec fileSys, System.IntPtr pathName);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileReopen_f")]
        public static extern int ASFileReopen(System.IntPtr aFile, ushort mode);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileClose_f")]
        public static extern int ASFileClose(System.IntPtr aFile);
        /// <summary>
        /// Positions here and in ASFileGetPos, ASFileSetEOF and ASFileGetEOF are signed 32-bit
        /// ints. Offsets above 2,147,483,647 cannot be expressed through these declarations.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSetPos_f")]
        public static extern void ASFileSetPos(System.IntPtr aFile, int pos);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileGetPos_f")]
        public static extern int ASFileGetPos(System.IntPtr aFile);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSetEOF_f")]
        public static extern void ASFileSetEOF(System.IntPtr aFile, int newFileSize);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileGetEOF_f")]
        public static extern int ASFileGetEOF(System.IntPtr aFile);
        /// <summary>
        /// p must point to caller-owned unmanaged memory large enough for count units. When count
        /// is a byte count, Marshal.AllocHGlobal(count) fits, and the data is copied out afterwards
        /// with Marshal.Copy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileRead_f")]
        public static extern int ASFileRead(System.IntPtr aFile, System.IntPtr p, int count);
        /// <summary>
        /// p is marshaled as a NUL-terminated ANSI copy, so "abc" becomes a 4-byte buffer and count
        /// 3 covers the text. count refers to the converted bytes, which differ from string.Length
        /// once characters map to more or fewer bytes in the active code page. Native writes to the
        /// buffer are not copied back.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileWrite_f")]
        public static extern int ASFileWrite(System.IntPtr aFile, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string p, int count);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileFlush_f")]
        public static extern void ASFileFlush(System.IntPtr aFile);
        /// <summary>
        /// The path handle is returned as a raw IntPtr, and the marshaler takes no ownership of it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileAcquirePathName_f")]
        public static extern System.IntPtr ASFileAcquirePathName(System.IntPtr aFile);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileGetFileSys_f")]
        public static extern System.IntPtr ASFileGetFileSys(System.IntPtr aFile);
        /// <summary>
        /// bufSize is a ushort, so the largest buffer that can be requested is 65,535.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileStmRdOpen_f")]
        public static extern System.IntPtr ASFileStmRdOpen(System.IntPtr afile, ushort bufSize);
        /// <summary>
        /// The stream reads data after this method returns, so the caller keeps the len bytes at
        /// data allocated until ASStmClose.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASMemStmRdOpen_f")]
        public static extern System.IntPtr ASMemStmRdOpen(System.IntPtr data, uint len);
        /// <summary>
        /// The marshaler keeps readProc alive only for this call. If the returned stream calls it
        /// on later reads, the caller must keep the delegate referenced until ASStmClose.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASProcStmRdOpen_f")]
        public static extern System.IntPtr ASProcStmRdOpen(ASStmProc readProc, System.IntPtr clientData);
        /// <summary>
        /// The argument shape follows fread: ptr points to a caller buffer sized for itemSize times
        /// nItems bytes. For example, 4 and 10 need a 40-byte buffer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASStmRead_f")]
        public static extern int ASStmRead(System.IntPtr ptr, int itemSize, int nItems, System.IntPtr stm);
        /// <summary>
        /// ptr is a temporary ANSI copy of the string, freed when the call returns. itemSize and
        /// nItems describe bytes of that converted copy.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASStmWrite_f")]
        public static extern int ASStmWrite(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string ptr, int itemSize, int nItems, System.IntPtr stm);
        [DllImport("CommonLookGA.api", EntryPoint = "ASStmClose_f")]
        public static extern void ASStmClose(System.IntPtr stm);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileUnregisterFileSys_f")]
        public static extern ushort ASFileUnregisterFileSys(System.IntPtr extension, ref ASFileSysRec fileSys);
        /// <summary>
        /// p goes through the same temporary ANSI copy. offset and length therefore index converted
        /// bytes, not managed characters.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFilePushData_f")]
        public static extern void ASFilePushData(System.IntPtr aFile,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string p,
            int offset, int length);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileRegisterFileSys_f")]
        public static extern ushort ASFileRegisterFileSys(System.IntPtr extension, ref ASFileSysRec fileSys);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileGetFileSysByName_f")]
        public static extern System.IntPtr ASFileGetFileSysByName(ushort name);
        /// <summary>
        /// pfN receives a file handle through the caller's variable. The ushort result is returned
        /// alongside it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileFromMDFile_f")]
        public static extern ushort ASFileFromMDFile(System.IntPtr mdFile, ref ASFileSysRec fileSys, ref System.IntPtr pfN);
        /// <summary>
        /// Both outputs are written through the addresses of the caller's IntPtr variables.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileGetMDFile_f")]
        public static extern ushort ASFileGetMDFile(System.IntPtr fN, ref System.IntPtr pFileID, ref System.IntPtr pFileSys);
        /// <summary>
        /// This overload passes pathSpec as a raw pointer, so its bytes and layout are entirely the
        /// caller's responsibility.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysCreatePathName_f")]
        public static extern System.IntPtr ASFileSysCreatePathName(ref ASFileSysRec fileSys, ushort pathSpecType, System.IntPtr pathSpec, System.IntPtr additionalData);
        /// <summary>
        /// Same export as the previous declaration, but pathSpec is marshaled as a NUL-terminated
        /// UTF-16 copy that exists only during the call. additionalData stays a raw pointer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysCreatePathName_f")]
        public static extern System.IntPtr ASFileSysCreatePathName(System.IntPtr fileSys, ushort pathSpecType,
            [In]
            [MarshalAs(UnmanagedType.LPWStr)
            ]
             string pathSpec,
            System.IntPtr additionalData);
        /// <summary>
        /// Both file system records go through the ref-struct rule described at
        /// ASFileSysDIPathFromPath. oldPathName is passed as a raw handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysAcquireFileSysPath_f")]
        public static extern System.IntPtr ASFileSysAcquireFileSysPath(ref ASFileSysRec oldFileSys, System.IntPtr oldPathName, ref ASFileSysRec newFileSys);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSetMode_f")]
        public static extern uint ASFileSetMode(System.IntPtr fN, uint modeValue, uint modeMask);
        /// <summary>
        /// Both writeProc and destroyProc are delegates. Whatever native code calls after this
        /// method returns must stay referenced by the caller, destroyProc included, for as long as
        /// the stream exists.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASProcStmWrOpen_f")]
        public static extern System.IntPtr ASProcStmWrOpen(ASStmProc writeProc, ASProcStmDestroyProc destroyProc, System.IntPtr clientData);
        /// <summary>
        /// bufSize is capped at 65,535 by its ushort type.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileStmWrOpen_f")]
        public static extern System.IntPtr ASFileStmWrOpen(System.IntPtr afile, ushort bufSize);
        [DllImport("CommonLookGA.api", EntryPoint = "HFTIsValid_f")]
        public static extern ushort HFTIsValid(ref System.IntPtr hft);
        /// <summary>
        /// props is passed by reference. Whether or not the record is blittable, its fields are
        /// marshaled back, so values written by native code reach the caller's struct.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysGetItemProps_f")]
        public static extern int ASFileSysGetItemProps(ref ASFileSysRec fileSys, System.IntPtr pathName, ref ASFileSysItemPropsRec props);
        /// <summary>
        /// The IntPtr returned here has the type of the folderIter parameter that
        /// ASFileSysNextFolderItem and ASFileSysDestroyFolderIterator take. itemPath and props are
        /// filled through the caller's variables.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysFirstFolderItem_f")]
        public static extern System.IntPtr ASFileSysFirstFolderItem(ref ASFileSysRec fileSys, System.IntPtr folderPath, ref ASFileSysItemPropsRec props, ref System.IntPtr itemPath);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysNextFolderItem_f")]
        public static extern ushort ASFileSysNextFolderItem(ref ASFileSysRec fileSys, System.IntPtr folderIter, ref ASFileSysItemPropsRec props, ref System.IntPtr itemPath);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysDestroyFolderIterator_f")]
        public static extern void ASFileSysDestroyFolderIterator(ref ASFileSysRec fileSys, System.IntPtr folderIter);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysAcquireParent_f")]
        public static extern System.IntPtr ASFileSysAcquireParent(ref ASFileSysRec fileSys, System.IntPtr pathName);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileIsSame_f")]
        public static extern ushort ASFileIsSame(System.IntPtr fN, System.IntPtr pathName, ref ASFileSysRec fileSys);
        /// <summary>
        /// name must be a caller buffer of at least maxLength bytes. The marshaler neither
        /// allocates nor frees it.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysGetNameFromPath_f")]
        public static extern int ASFileSysGetNameFromPath(ref ASFileSysRec fileSys, System.IntPtr pathName, System.IntPtr name, int maxLength);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysGetTempPathName_f")]
        public static extern System.IntPtr ASFileSysGetTempPathName(ref ASFileSysRec fileSys, System.IntPtr siblingPathName);
        /// <summary>
        /// The result is an unsigned 32-bit value, so it cannot exceed 4,294,967,295.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysGetStorageFreeSpace_f")]
        public static extern uint ASFileSysGetStorageFreeSpace(ref ASFileSysRec fileSys, System.IntPtr pathName);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysFlushVolume_f")]
        public static extern int ASFileSysFlushVolume(ref ASFileSysRec fileSys, System.IntPtr pathName);
        /// <summary>
        /// A ref int passes the address of one int. To hand over a block of values, pass ref
        /// array[0]; the array stays pinned for the call and native code sees its elements
        /// contiguously.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileMReadRequest_f")]
        public static extern void ASFileMReadRequest(System.IntPtr fN, ref int blockPairs, int nBlockPairs);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileClearOutstandingMReads_f")]
        public static extern void ASFileClearOutstandingMReads(System.IntPtr fN);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysURLFromPath_f")]
        public static extern System.IntPtr ASFileSysURLFromPath(ref ASFileSysRec fileSys, System.IntPtr path);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileGetURL_f")]
        public static extern System.IntPtr ASFileGetURL(System.IntPtr asf);
        /// <summary>
        /// recurse is a 16-bit flag, not a .NET bool, so it is passed as 0 or a nonzero value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysCreateFolder_f")]
        public static extern int ASFileSysCreateFolder(ref ASFileSysRec fileSys, System.IntPtr path, ushort recurse);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysRemoveFolder_f")]
        public static extern int ASFileSysRemoveFolder(ref ASFileSysRec fileSys, System.IntPtr path);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileGetOpenMode_f")]
        public static extern ushort ASFileGetOpenMode(System.IntPtr fN);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysDisplayStringFromPath_f")]
        public static extern System.IntPtr ASFileSysDisplayStringFromPath(ref ASFileSysRec fileSys, System.IntPtr path);
        [DllImport("CommonLookGA.api", EntryPoint = "ASGetSecs_f")]
        public static extern uint ASGetSecs();
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysSetTypeAndCreator_f")]
        public static extern void ASFileSysSetTypeAndCreator(ref ASFileSysRec fileSys, System.IntPtr path, uint type, uint creator);
        /// <summary>
        /// type and creator are written back through the caller's uint variables.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysGetTypeAndCreator_f")]
        public static extern void ASFileSysGetTypeAndCreator(ref ASFileSysRec fileSys, System.IntPtr path, ref uint type, ref uint creator);
        /// <summary>
        /// The two bytes are passed by value as single unsigned bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASHostMBLen_f")]
        public static extern int ASHostMBLen(int encoding, byte param1, byte param2);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileHardFlush_f")]
        public static extern int ASFileHardFlush(System.IntPtr aFile);
        /// <summary>
        /// newEntry follows the same function-pointer lifetime rule as HFTReplaceEntry. extension
        /// is an opaque handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "HFTReplaceEntryEx_f")]
        public static extern void HFTReplaceEntryEx(ref System.IntPtr hft, int sel, System.IntPtr newEntry, System.IntPtr extension, uint flags);
        [DllImport("CommonLookGA.api", EntryPoint = "HFTUnreplaceEntry_f")]
        public static extern void HFTUnreplaceEntry(ref System.IntPtr hft, int sel, System.IntPtr oldEntry, System.IntPtr extension);
        /// <summary>
        /// handler is passed by reference. If the record carries delegates, each of them must stay
        /// reachable for as long as the returned stream may call them.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASProcStmRdOpenEx_f")]
        public static extern System.IntPtr ASProcStmRdOpenEx(ref ASProcStmRdExHandlerRec handler, System.IntPtr clientData);
        /// <summary>
        /// dst is filled in place through the caller's ASUUID variable.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASUUIDGenUnique_f")]
        public static extern ushort ASUUIDGenUnique(ref ASUUID dst);
        /// <summary>
        /// name is a raw byte pointer and bytes gives its length. For example, an ASCII buffer
        /// holding "hello" with no terminator is passed with bytes set to 5.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASUUIDGenFromName_f")]
        public static extern ushort ASUUIDGenFromName(ref ASUUID dst, ref ASUUID ns, System.IntPtr name, uint bytes);
        [DllImport("CommonLookGA.api", EntryPoint = "ASUUIDGenFromHash_f")]
        public static extern ushort ASUUIDGenFromHash(ref ASUUID dst, System.IntPtr hash);
        /// <summary>
        /// str is marshaled as a temporary ANSI copy. The parsed value lands in dst.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASUUIDFromCString_f")]
        public static extern ushort ASUUIDFromCString(ref ASUUID dst,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string str);
        /// <summary>
        /// dst must be caller-allocated memory. The text written there is read back with
        /// Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASUUIDToCString_f")]
        public static extern void ASUUIDToCString(System.IntPtr dst, ref ASUUID src);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysGetPlatformThing_f")]
        public static extern System.IntPtr ASFileSysGetPlatformThing(ref ASFileSysRec fileSys, System.IntPtr path, ushort thing);
        /// <summary>
        /// platformPath receives a handle through the caller's variable. Its IntPtr type is what
        /// ASFileSysReleasePlatformPath and the ASPlatformPathGet methods take.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysAcquirePlatformPath_f")]
        public static extern int ASFileSysAcquirePlatformPath(ref ASFileSysRec fileSys, System.IntPtr path, ushort platformPathType, ref System.IntPtr platformPath);
        /// <summary>
        /// Same export as the previous declaration, with the file system passed as a raw pointer
        /// instead of a marshaled record.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysAcquirePlatformPath_f")]
        public static extern int ASFileSysAcquirePlatformPath(System.IntPtr fileSys, System.IntPtr path, ushort platformPathType, ref System.IntPtr platformPath);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysReleasePlatformPath_f")]
        public static extern void ASFileSysReleasePlatformPath(ref ASFileSysRec fileSys, System.IntPtr platformPath);
        /// <summary>
        /// Each ASPlatformPathGet method takes the platformPath handle and returns a raw pointer
        /// into it. The marshaler neither copies nor frees that pointer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASPlatformPathGetCstringPtr_f")]
        public static extern System.IntPtr ASPlatformPathGetCstringPtr(System.IntPtr path);
        [DllImport("CommonLookGA.api", EntryPoint = "ASPlatformPathGetFSSpecPtr_f")]
        public static extern System.IntPtr ASPlatformPathGetFSSpecPtr(System.IntPtr path);
        [DllImport("CommonLookGA.api", EntryPoint = "ASPlatformPathGetFSRefPtr_f")]
        public static extern System.IntPtr ASPlatformPathGetFSRefPtr(System.IntPtr path);
        [DllImport("CommonLookGA.api", EntryPoint = "ASPlatformPathGetFSRefWithCFStringRefRecPtr_f")]
        public static extern System.IntPtr ASPlatformPathGetFSRefWithCFStringRefRecPtr(System.IntPtr path);
        [DllImport("CommonLookGA.api", EntryPoint = "ASPlatformPathGetCFURLRefRecPtr_f")]
        public static extern System.IntPtr ASPlatformPathGetCFURLRefRecPtr(System.IntPtr path);
        [DllImport("CommonLookGA.api", EntryPoint = "ASPlatformPathGetPOSIXPathPtr_f")]
        public static extern System.IntPtr ASPlatformPathGetPOSIXPathPtr(System.IntPtr path);
        /// <summary>
        /// name is a text handle, an IntPtr such as one from ASTextNew, that is filled in place
        /// rather than returned.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysGetNameFromPathAsASText_f")]
        public static extern int ASFileSysGetNameFromPathAsASText(ref ASFileSysRec fileSys, System.IntPtr pathName, System.IntPtr name);
        /// <summary>
        /// displayText works the same way. The result goes into an existing text handle, and the
        /// int return is separate.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysDisplayASTextFromPath_f")]
        public static extern int ASFileSysDisplayASTextFromPath(ref ASFileSysRec fileSys, System.IntPtr path, System.IntPtr displayText);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysDisplayASTextFromPath_f")]
        public static extern int ASFileSysDisplayASTextFromPath(System.IntPtr fileSys, System.IntPtr path, System.IntPtr displayText);
        [DllImport("CommonLookGA.api", EntryPoint = "ASStmFlush_f")]
        public static extern int ASStmFlush(System.IntPtr stm);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileHasOutstandingMReads_f")]
        public static extern ushort ASFileHasOutstandingMReads(System.IntPtr fN);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileCanSetEOF_f")]
        public static extern ushort ASFileCanSetEOF(System.IntPtr file, int newFileSize);
        [DllImport("CommonLookGA.api", EntryPoint = "HFTGetVersion_f")]
        public static extern uint HFTGetVersion(ref System.IntPtr hft);
        /// <summary>
        /// data is passed by pointer. Any delegates inside the record carry the usual rule of
        /// staying referenced while native code can call them.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "HFTNewEx_f")]
        public static extern System.IntPtr HFTNewEx(System.IntPtr hftServer, ref HFTDataRec data);
        /// <summary>
        /// diPathText receives output in an existing text handle supplied by the caller.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysDIPathFromPathEx_f")]
        public static extern int ASFileSysDIPathFromPathEx(ref ASFileSysRec fileSys, System.IntPtr path, System.IntPtr relativeToThisPath, System.IntPtr diPathText);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysPathFromDIPathEx_f")]
        public static extern System.IntPtr ASFileSysPathFromDIPathEx(ref ASFileSysRec fileSys, System.IntPtr diPathText, System.IntPtr relativeToThisPath);
        [DllImport("CommonLookGA.api", EntryPoint = "ASScriptToHostEncoding_f")]
        public static extern int ASScriptToHostEncoding(int asScript);
        [DllImport("CommonLookGA.api", EntryPoint = "ASScriptFromHostEncoding_f")]
        public static extern int ASScriptFromHostEncoding(int osScript);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextNew_f")]
        public static extern System.IntPtr ASTextNew();
        /// <summary>
        /// ref ushort passes the address of a single ushort. To pass a UTF-16 buffer, pass ref
        /// array[0] so the array is pinned for the call, and place any terminator the native side
        /// expects inside the array.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromUnicode_f")]
        public static extern System.IntPtr ASTextFromUnicode(ref ushort ucs, short format);
        /// <summary>
        /// This overload binds the same export but takes a pointer the caller already owns, such as
        /// one from Marshal.StringToHGlobalUni.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromUnicode_f")]
        public static extern System.IntPtr ASTextFromUnicode(System.IntPtr ucsStr, short format);
        /// <summary>
        /// len accompanies the ushort buffer, so with a sized call the array does not need to carry
        /// a terminator.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromSizedUnicode_f")]
        public static extern System.IntPtr ASTextFromSizedUnicode(ref ushort ucs, short format, int len);
        /// <summary>
        /// str reaches native code after conversion to the ANSI code page. The encoding argument
        /// therefore describes bytes that have already passed through that conversion, and
        /// unmappable characters arrive as '?' or best-fit substitutes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromEncoded_f")]
        public static extern System.IntPtr ASTextFromEncoded(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string str, int encoding);
        /// <summary>
        /// len counts bytes of the converted ANSI copy, not managed characters.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromSizedEncoded_f")]
        public static extern System.IntPtr ASTextFromSizedEncoded(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string str, int len, int encoding);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromScriptText_f")]
        public static extern System.IntPtr ASTextFromScriptText(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string str, int script);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromSizedScriptText_f")]
        public static extern System.IntPtr ASTextFromSizedScriptText(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string str, int len, int script);
        /// <summary>
        /// A NUL-terminated ANSI copy cannot carry zero bytes inside the data, because the copy
        /// stops at the first NUL.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromPDText_f")]
        public static extern System.IntPtr ASTextFromPDText(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string str);
        /// <summary>
        /// The pointer overload passes the caller's bytes untouched, so content the string overload
        /// cannot express, such as embedded zero bytes, can be supplied.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromPDText_f")]
        public static extern System.IntPtr ASTextFromPDText(System.IntPtr str);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromSizedPDText_f")]
        public static extern System.IntPtr ASTextFromSizedPDText(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string str, int length);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextDestroy_f")]
        public static extern void ASTextDestroy(System.IntPtr str);
        /// <summary>
        /// ucsValue follows the ref ushort convention: pass ref array[0] to hand over a whole
        /// buffer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetUnicode_f")]
        public static extern void ASTextSetUnicode(System.IntPtr str, ref ushort ucsValue, short format);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetSizedUnicode_f")]
        public static extern void ASTextSetSizedUnicode(System.IntPtr str, ref ushort ucsValue, short format, int len);
        /// <summary>
        /// text is an ANSI copy, and encoding describes those converted bytes.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetEncoded_f")]
        public static extern void ASTextSetEncoded(System.IntPtr str,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string text, int encoding);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetSizedEncoded_f")]
        public static extern void ASTextSetSizedEncoded(System.IntPtr str,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string text, int len, int encoding);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetScriptText_f")]
        public static extern void ASTextSetScriptText(System.IntPtr str,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string text, int script);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetSizedScriptText_f")]
        public static extern void ASTextSetSizedScriptText(System.IntPtr str,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string text, int len, int script);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetPDText_f")]
        public static extern void ASTextSetPDText(System.IntPtr str,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string text);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetSizedPDText_f")]
        public static extern void ASTextSetSizedPDText(System.IntPtr str,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string text, int length);
        /// <summary>
        /// The result is an IntPtr because a string return type would make the runtime free the
        /// native buffer with CoTaskMemFree after conversion. Here the buffer is left alone and is
        /// read with Marshal.PtrToStringUni or a similar call.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetUnicode_f")]
        public static extern System.IntPtr ASTextGetUnicode(System.IntPtr str);
        /// <summary>
        /// format is a 16-bit selector. The returned pointer is not freed by the marshaler.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetUnicodeCopy_f")]
        public static extern System.IntPtr ASTextGetUnicodeCopy(System.IntPtr str, short format);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetEncoded_f")]
        public static extern System.IntPtr ASTextGetEncoded(System.IntPtr str, int encoding);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetEncodedCopy_f")]
        public static extern System.IntPtr ASTextGetEncodedCopy(System.IntPtr str, int encoding);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetScriptText_f")]
        public static extern System.IntPtr ASTextGetScriptText(System.IntPtr str, int script);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetScriptTextCopy_f")]
        public static extern System.IntPtr ASTextGetScriptTextCopy(System.IntPtr str, int script);
        /// <summary>
        /// len receives a length through the caller's int variable, so the returned bytes can be
        /// read with Marshal.Copy without scanning for a terminator.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetPDTextCopy_f")]
        public static extern System.IntPtr ASTextGetPDTextCopy(System.IntPtr str, ref int len);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetBestEncoding_f")]
        public static extern int ASTextGetBestEncoding(System.IntPtr str, int preferredEncoding);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetBestScript_f")]
        public static extern int ASTextGetBestScript(System.IntPtr str, int preferredScript);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetCountry_f")]
        public static extern ushort ASTextGetCountry(System.IntPtr text);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetCountry_f")]
        public static extern void ASTextSetCountry(System.IntPtr text, ushort country);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextGetLanguage_f")]
        public static extern ushort ASTextGetLanguage(System.IntPtr text);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextSetLanguage_f")]
        public static extern void ASTextSetLanguage(System.IntPtr text, ushort language);
        /// <summary>
        /// Both arguments are existing text handles. to is changed in place, and nothing new is
        /// returned.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextCat_f")]
        public static extern void ASTextCat(System.IntPtr to, System.IntPtr from);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextCopy_f")]
        public static extern void ASTextCopy(System.IntPtr to, System.IntPtr from);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextDup_f")]
        public static extern System.IntPtr ASTextDup(System.IntPtr str);
        /// <summary>
        /// Returns a signed int. It is compared against 0 rather than against specific values.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextCmp_f")]
        public static extern int ASTextCmp(System.IntPtr str1, System.IntPtr str2);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextReplace_f")]
        public static extern void ASTextReplace(System.IntPtr src, System.IntPtr toReplace, System.IntPtr replacement);
        /// <summary>
        /// toReplace is an ANSI copy that lives only during the call. replacement is a text handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextReplaceASCII_f")]
        public static extern void ASTextReplaceASCII(System.IntPtr src,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string toReplace, System.IntPtr replacement);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabNew_f")]
        public static extern System.IntPtr ASCabNew();
        /// <summary>
        /// A ref struct passes one record's address. To pass a list, pass ref array[0] of an
        /// ASCabEntryRec array, which pins the array and exposes its elements contiguously.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabFromEntryList_f")]
        public static extern System.IntPtr ASCabFromEntryList(ref ASCabEntryRec entryList);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDestroy_f")]
        public static extern void ASCabDestroy(System.IntPtr theCab);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabNumEntries_f")]
        public static extern int ASCabNumEntries(System.IntPtr theCab);
        /// <summary>
        /// The key is marshaled to ANSI for each call. The ushort result is a 16-bit flag and is
        /// tested as zero or nonzero.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabKnown_f")]
        public static extern ushort ASCabKnown(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetType_f")]
        public static extern short ASCabGetType(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        /// <summary>
        /// The delegate is kept alive by the marshaler only while ASCabEnum runs. clientData is
        /// passed through as an opaque pointer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabEnum_f")]
        public static extern void ASCabEnum(System.IntPtr theCab, ASCabEnumProc enumProc, System.IntPtr clientData);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabRemove_f")]
        public static extern void ASCabRemove(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        /// <summary>
        /// defValue and the result are 16-bit values, not .NET bools.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetBool_f")]
        public static extern ushort ASCabGetBool(System.IntPtr theCab,

            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, ushort defValue);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutBool_f")]
        public static extern void ASCabPutBool(System.IntPtr theCab,

            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, ushort theBool);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetInt_f")]
        public static extern int ASCabGetInt(System.IntPtr theCab,

            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, int defValue);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutInt_f")]
        public static extern void ASCabPutInt(System.IntPtr theCab,

            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, int theInt);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetAtom_f")]
        public static extern ushort ASCabGetAtom(System.IntPtr theCab,

            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, ushort defValue);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutAtom_f")]
        public static extern void ASCabPutAtom(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, ushort atomValue);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetDouble_f")]
        public static extern double ASCabGetDouble(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, double defValue);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutDouble_f")]
        public static extern void ASCabPutDouble(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, double floatValue);
        /// <summary>
        /// Both theKey and expectedType are temporary ANSI copies. The result is a raw pointer the
        /// marshaler does not manage.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetPointerRaw_f")]
        public static extern System.IntPtr ASCabGetPointerRaw(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string expectedType);

        /// <summary>
        /// noRefs receives a 16-bit value through the caller's variable.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDetachPointerRaw_f")]
        public static extern System.IntPtr ASCabDetachPointerRaw(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string expectedType, ref ushort noRefs);
        /// <summary>
        /// destroy is stored as a delegate. If native code calls it after this method returns, for
        /// example when the entry is removed, the caller must keep that delegate referenced until
        /// then.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutPointerRaw_f")]
        public static extern void ASCabPutPointerRaw(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theType, System.IntPtr thePtr, ASCabPointerDestroyProc destroy);
        /// <summary>
        /// The marshaler wraps the returned native function pointer in a delegate of type
        /// ASCabPointerDestroyProc. A null pointer comes back as null.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetPointerDestroyProc_f")]
        public static extern ASCabPointerDestroyProc ASCabGetPointerDestroyProc(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetPointerType_f")]
        public static extern System.IntPtr ASCabGetPointerType(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutCab_f")]
        public static extern void ASCabPutCab(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string keyName, System.IntPtr putCab);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetCab_f")]
        public static extern System.IntPtr ASCabGetCab(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDetachCab_f")]
        public static extern System.IntPtr ASCabDetachCab(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        /// <summary>
        /// Returns a raw pointer into native memory, read with Marshal.PtrToStringAnsi. No copy is
        /// made and nothing is freed by the runtime.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetString_f")]
        public static extern System.IntPtr ASCabGetString(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetStringCopy_f")]
        public static extern System.IntPtr ASCabGetStringCopy(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDetachString_f")]
        public static extern System.IntPtr ASCabDetachString(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutString_f")]
        public static extern void ASCabPutString(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theStr);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetText_f")]
        public static extern System.IntPtr ASCabGetText(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDetachText_f")]
        public static extern System.IntPtr ASCabDetachText(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutText_f")]
        public static extern void ASCabPutText(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, System.IntPtr theText);
        /// <summary>
        /// numBytes receives the length. Copy out the data with Marshal.Copy into a byte array of
        /// that size, for example 16 bytes for a numBytes of 16.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetBinary_f")]
        public static extern System.IntPtr ASCabGetBinary(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, ref int numBytes);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetBinaryCopy_f")]
        public static extern System.IntPtr ASCabGetBinaryCopy(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, ref int numBytes);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDetachBinary_f")]
        public static extern System.IntPtr ASCabDetachBinary(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, ref int numBytes);
        /// <summary>
        /// theBlob is a raw pointer. A managed byte array must first be pinned or copied to
        /// unmanaged memory, and a 16-byte array is passed with blobSize 16.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutBinary_f")]
        public static extern void ASCabPutBinary(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, System.IntPtr theBlob, int blobSize);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutNull_f")]
        public static extern void ASCabPutNull(System.IntPtr theCab,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabMakeEmpty_f")]
        public static extern void ASCabMakeEmpty(System.IntPtr theCab);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDestroyEmpties_f")]
        public static extern void ASCabDestroyEmpties(System.IntPtr theCab, ushort recurse);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabCopy_f")]
        public static extern void ASCabCopy(System.IntPtr srcCab, System.IntPtr dstCab);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDup_f")]
        public static extern System.IntPtr ASCabDup(System.IntPtr srcCab);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabValueEqual_f")]
        public static extern ushort ASCabValueEqual(System.IntPtr cab1,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string keyName1, System.IntPtr cab2,
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string keyName2);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabEqual_f")]
        public static extern ushort ASCabEqual(System.IntPtr cab1, System.IntPtr cab2);
        /// <summary>
        /// keyCab is a cabinet handle, and action is a 16-bit selector passed by value.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabMunge_f")]
        public static extern void ASCabMunge(System.IntPtr theCab, System.IntPtr keyCab, short action);
        /// <summary>
        /// fileSys follows the ref ASFileSysRec marshaling rule. pathName is a raw handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutPathName_f")]
        public static extern void ASCabPutPathName(System.IntPtr theCab, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string keyName,
            ref ASFileSysRec fileSys, System.IntPtr pathName);
        /// <summary>
        /// Both outputs are written through the addresses of the caller's IntPtr variables.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetPathNameCopy_f")]
        public static extern void ASCabGetPathNameCopy(System.IntPtr theCab, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string keyName,
            ref System.IntPtr fileSys, ref System.IntPtr pathName);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabDetachPathName_f")]
        public static extern void ASCabDetachPathName(System.IntPtr theCab, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string keyName,
            ref System.IntPtr fileSys, ref System.IntPtr pathName);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabWriteToStream_f")]
        public static extern void ASCabWriteToStream(System.IntPtr theCab, System.IntPtr theStm);
        /// <summary>
        /// Returns a cabinet handle as a raw IntPtr.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabReadFromStream_f")]
        public static extern System.IntPtr ASCabReadFromStream(System.IntPtr stm);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabRename_f")]
        public static extern void ASCabRename(System.IntPtr theCab, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string oldKeyName, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string newKeyName);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextIsEmpty_f")]
        public static extern ushort ASTextIsEmpty(System.IntPtr str);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextNormalizeEndOfLine_f")]
        public static extern void ASTextNormalizeEndOfLine(System.IntPtr text);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromInt32_f")]
        public static extern System.IntPtr ASTextFromInt32(int num);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFromUns32_f")]
        public static extern System.IntPtr ASTextFromUns32(uint num);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextMakeEmpty_f")]
        public static extern void ASTextMakeEmpty(System.IntPtr str);
        /// <summary>
        /// replaceChar is a single byte, so only one-byte character codes can serve as the
        /// replacement. pszBadCharList is a caller-owned pointer.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextReplaceBadChars_f")]
        public static extern void ASTextReplaceBadChars(System.IntPtr str, System.IntPtr pszBadCharList, byte replaceChar);
        /// <summary>
        /// Unsigned 32-bit variant of the cabinet integer accessors, covering 0 to 4,294,967,295.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabGetUns_f")]
        public static extern uint ASCabGetUns(System.IntPtr theCab, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, uint defValue);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCabPutUns_f")]
        public static extern void ASCabPutUns(System.IntPtr theCab, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string theKey, uint theUns);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateNew_f")]
        public static extern System.IntPtr ASDateNew();
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateDup_f")]
        public static extern System.IntPtr ASDateDup(System.IntPtr date);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateClear_f")]
        public static extern void ASDateClear(System.IntPtr retVal);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateCopy_f")]
        public static extern void ASDateCopy(System.IntPtr original, System.IntPtr copy);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateDestroy_f")]
        public static extern void ASDateDestroy(System.IntPtr date);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanNew_f")]
        public static extern System.IntPtr ASTimeSpanNew();
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanDup_f")]
        public static extern System.IntPtr ASTimeSpanDup(System.IntPtr timeSpan);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanCopy_f")]
        public static extern void ASTimeSpanCopy(System.IntPtr original, System.IntPtr copy);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanDestroy_f")]
        public static extern void ASTimeSpanDestroy(System.IntPtr timeSpan);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateSetToCurrentUTCTime_f")]
        public static extern void ASDateSetToCurrentUTCTime(System.IntPtr retVal);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateSetToCurrentLocalTime_f")]
        public static extern void ASDateSetToCurrentLocalTime(System.IntPtr date);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateSetLocalTimeOffset_f")]
        public static extern void ASDateSetLocalTimeOffset(System.IntPtr date);
        /// <summary>
        /// timeString is an ANSI copy, and format is a 16-bit selector.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateSetTimeFromString_f")]
        public static extern void ASDateSetTimeFromString(System.IntPtr date,
            [In]
            [MarshalAs(UnmanagedType.LPStr)]
            string timeString, short format);
        /// <summary>
        /// timeRec is passed by pointer, and its fields are read from the caller's struct.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateSetTimeFromRec_f")]
        public static extern void ASDateSetTimeFromRec(System.IntPtr date, ref ASTimeRec timeRec);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateSubtractCalendarTimeSpan_f")]
        public static extern void ASDateSubtractCalendarTimeSpan(System.IntPtr date, ref ASCalendarTimeSpanRec timeSpan);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateAddCalendarTimeSpan_f")]
        public static extern void ASDateAddCalendarTimeSpan(System.IntPtr date, ref ASCalendarTimeSpanRec timeSpan);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateSubtractTimeSpan_f")]
        public static extern void ASDateSubtractTimeSpan(System.IntPtr date, System.IntPtr timeSpan);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateAddTimeSpan_f")]
        public static extern void ASDateAddTimeSpan(System.IntPtr date, System.IntPtr timeSpan);
        /// <summary>
        /// result is filled through the caller's ASCalendarTimeSpanRec.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateCalendarDiff_f")]
        public static extern void ASDateCalendarDiff(System.IntPtr date1, System.IntPtr date2, ref ASCalendarTimeSpanRec result);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateExactDiff_f")]
        public static extern void ASDateExactDiff(System.IntPtr date1, System.IntPtr date2, System.IntPtr result);
        /// <summary>
        /// Returns a raw pointer that the marshaler neither copies nor frees.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateGetTimeString_f")]
        public static extern System.IntPtr ASDateGetTimeString(System.IntPtr date, short format);
        /// <summary>
        /// The ASTimeRec is returned by value and copied into a new managed struct. Changing it has
        /// no effect on the date handle.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateGetUTCTime_f")]
        public static extern ASTimeRec ASDateGetUTCTime(System.IntPtr date);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateGetLocalTime_f")]
        public static extern ASTimeRec ASDateGetLocalTime(System.IntPtr date);
        /// <summary>
        /// Both spans go by pointer. baseDate is a date handle and the int result is signed.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASCalendarTimeSpanCompare_f")]
        public static extern int ASCalendarTimeSpanCompare(ref ASCalendarTimeSpanRec timeSpan1, ref ASCalendarTimeSpanRec timeSpan2, System.IntPtr baseDate);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanCompare_f")]
        public static extern int ASTimeSpanCompare(System.IntPtr timeSpan1, System.IntPtr timeSpan2);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCalendarTimeSpanAddWithBase_f")]
        public static extern void ASCalendarTimeSpanAddWithBase(ref ASCalendarTimeSpanRec timeSpan1, ref ASCalendarTimeSpanRec timeSpan2, System.IntPtr baseDate, ref ASCalendarTimeSpanRec result);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanAdd_f")]
        public static extern void ASTimeSpanAdd(System.IntPtr timeSpan1, System.IntPtr timeSpan2, System.IntPtr result);
        [DllImport("CommonLookGA.api", EntryPoint = "ASCalendarTimeSpanDiff_f")]
        public static extern void ASCalendarTimeSpanDiff(ref ASCalendarTimeSpanRec timeSpan1, ref ASCalendarTimeSpanRec timeSpan2, System.IntPtr baseDate, ref ASCalendarTimeSpanRec result);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanDiff_f")]
        public static extern void ASTimeSpanDiff(System.IntPtr timeSpan1, System.IntPtr timeSpan2, System.IntPtr result);
        [DllImport("CommonLookGA.api", EntryPoint = "ASDateCompare_f")]
        public static extern int ASDateCompare(System.IntPtr date1, System.IntPtr date2);
        /// <summary>
        /// numSeconds is a signed 32-bit value, so the largest span it can express is 2,147,483,647
        /// seconds, about 68 years (2,147,483,647 / 31,557,600).
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanSetFromASInt32_f")]
        public static extern void ASTimeSpanSetFromASInt32(System.IntPtr timeSpan, int numSeconds);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanSetFromString_f")]
        public static extern void ASTimeSpanSetFromString(System.IntPtr timeSpan, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string numSecondsString);
        /// <summary>
        /// A 64-bit count v splits as highBits = (int)(v &gt;&gt; 32) and lowBits = (uint)v. For
        /// example, v = 4,294,967,301 gives 1 and 5.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanSet_f")]
        public static extern void ASTimeSpanSet(System.IntPtr timeSpan, int highBits, uint lowBits);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextEval_f")]
        public static extern void ASTextEval(System.IntPtr theText, System.IntPtr _params);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysGetItemPropsAsCab_f")]
        public static extern int ASFileSysGetItemPropsAsCab(ref ASFileSysRec fileSys, System.IntPtr pathName, System.IntPtr theCab);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysConvertCabToItemProps_f")]
        public static extern int ASFileSysConvertCabToItemProps(ref ASFileSysItemPropsRec props, System.IntPtr theCab);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysConvertItemPropsToCab_f")]
        public static extern int ASFileSysConvertItemPropsToCab(System.IntPtr theCab, ref ASFileSysItemPropsRec props);
        /// <summary>
        /// op is a temporary ANSI copy. The int result is returned directly.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysCanPerformOpOnItem_f")]
        public static extern int ASFileSysCanPerformOpOnItem(ref ASFileSysRec fileSys, System.IntPtr pathName, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string op);
        [DllImport("CommonLookGA.api", EntryPoint = "ASFileSysPerformOpOnItem_f")]
        public static extern int ASFileSysPerformOpOnItem(ref ASFileSysRec fileSys, System.IntPtr pathName, 
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string op, System.IntPtr _params);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanNegate_f")]
        public static extern void ASTimeSpanNegate(System.IntPtr timeSpan);
        /// <summary>
        /// The managed string is converted to the ANSI code page before the call, so the bytes
        /// examined are that converted copy. cInLen counts those bytes, which equals string.Length
        /// only when each character maps to one byte.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASIsValidUTF8_f")]
        public static extern ushort ASIsValidUTF8(
            [In]
            [MarshalAs(UnmanagedType.LPStr)
            ]
             string cIn, uint cInLen);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextCaseSensitiveCmp_f")]
        public static extern int ASTextCaseSensitiveCmp(System.IntPtr str1, System.IntPtr str2);
        /// <summary>
        /// The delegate is kept alive for this call only. clientData is passed through unchanged.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASConstCabEnum_f")]
        public static extern void ASConstCabEnum(System.IntPtr theCab, ASConstCabEnumProc enumProc, System.IntPtr clientData);
        [DllImport("CommonLookGA.api", EntryPoint = "ASTextFilter_f")]
        public static extern void ASTextFilter(System.IntPtr text, short filter);
        /// <summary>
        /// outOverflow receives a 16-bit flag through the caller's variable. The int result can
        /// only hold spans between -2,147,483,648 and 2,147,483,647.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASTimeSpanGetASInt32_f")]
        public static extern int ASTimeSpanGetASInt32(System.IntPtr timeSpan, ref ushort outOverflow);
        /// <summary>
        /// Unlike ASFixedMatrixConcat, this returns an int, and the product lands in result.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASDoubleMatrixConcat_f")]
        public static extern int ASDoubleMatrixConcat(ref ASDoubleMatrix result, ref ASDoubleMatrix m1, ref ASDoubleMatrix m2);
        /// <summary>
        /// inPassword is a temporary UTF-16 copy. For ref string with LPStr, the marshaler passes
        /// the address of a char pointer. After the call it builds a new managed string from
        /// whatever pointer is there and frees the native buffer with CoTaskMemFree.
        /// </summary>
        [DllImport("CommonLookGA.api", EntryPoint = "ASUCS_GetPasswordFromUnicode_f")]
        public static extern void ASUCS_GetPasswordFromUnicode(
            [In]
            [MarshalAs(UnmanagedType.LPWStr)
            ]
             string inPassword,
            [MarshalAs(UnmanagedType.LPStr)]ref string outPassword, ushort useUTF);
    }
}
