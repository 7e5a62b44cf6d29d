using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CyviDor.Acrobat.IntegrityValidator;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using RGiesecke.DllExport;

namespace CyviDor.Acrobat.StructureValidator
{
    /// <summary>
    /// This class is used as a validator for Acrobat documents in order to fix wrongly
    /// tagged Acrobat documents and line them up. This will ensure lossless compatibility
    /// with authoring tools
    /// </summary>
    public partial class IntegrityValidator
    {
        /// <summary>
        /// Atoms are looked up once for each instance. Because the instance is a singleton, these
        /// lookups repeat only after ResetValidator.
        /// </summary>
        private readonly OPAQUE_64_BITS CosNull = CosLayer.CosNewNull();
        private readonly UInt16 StructElem = ASLayer.ASAtomFromString("StructElem");
        private readonly UInt16 MC = ASLayer.ASAtomFromString("MC");
        private readonly UInt16 MCR = ASLayer.ASAtomFromString("MCR");
        private readonly UInt16 Stm = ASLayer.ASAtomFromString("Stm");
        private readonly UInt16 StmOwn = ASLayer.ASAtomFromString("StmOwn");
        private readonly UInt16 OBJR = ASLayer.ASAtomFromString("OBJR");
        private readonly UInt16 P = ASLayer.ASAtomFromString("P");
        private readonly UInt16 K = ASLayer.ASAtomFromString("K");
        private readonly UInt16 StructParent = ASLayer.ASAtomFromString("StructParent");
        private readonly UInt16 StructParents = ASLayer.ASAtomFromString("StructParents");
        private readonly UInt16 ParentTree = ASLayer.ASAtomFromString("ParentTree");
        private readonly UInt16 IDTree = ASLayer.ASAtomFromString("IDTree");
        private readonly UInt16 ParentTreeNextKey = ASLayer.ASAtomFromString("ParentTreeNextKey");
        private readonly UInt16 Type = ASLayer.ASAtomFromString("Type");
        private readonly UInt16 A_Obj = ASLayer.ASAtomFromString("Obj");
        private readonly UInt16 MCID = ASLayer.ASAtomFromString("MCID");
        private readonly UInt16 Pg = ASLayer.ASAtomFromString("Pg");
        private readonly UInt16 ID = ASLayer.ASAtomFromString("ID");
        private readonly UInt16 Lang = ASLayer.ASAtomFromString("Lang");
        private readonly UInt16 Alt = ASLayer.ASAtomFromString("Alt");
        private readonly UInt16 ActualText = ASLayer.ASAtomFromString("ActualText");
        private readonly UInt16 E = ASLayer.ASAtomFromString("E");
        private readonly UInt16 T = ASLayer.ASAtomFromString("T");
        private readonly UInt16 Parent = ASLayer.ASAtomFromString("Parent");
        private readonly UInt16 Pages = ASLayer.ASAtomFromString("Pages");
        private readonly UInt16 Page = ASLayer.ASAtomFromString("Page");
        private readonly UInt16 Kids = ASLayer.ASAtomFromString("Kids");
        private readonly UInt16 Count = ASLayer.ASAtomFromString("Count");
        private readonly UInt16 MarkInfo = ASLayer.ASAtomFromString("MarkInfo");
        private readonly UInt16 Marked = ASLayer.ASAtomFromString("Marked");
        private readonly UInt16 StructTreeRoot = ASLayer.ASAtomFromString("StructTreeRoot");
        private readonly UInt16 S = ASLayer.ASAtomFromString("S");
        private readonly UInt16 A = ASLayer.ASAtomFromString("A");
        private readonly UInt16 O = ASLayer.ASAtomFromString("O");
        private readonly UInt16 Names = ASLayer.ASAtomFromString("Names");
        private readonly UInt16 Limits = ASLayer.ASAtomFromString("Limits");
        private readonly UInt16 Annots = ASLayer.ASAtomFromString("Annots");
        private readonly UInt16 Artifact = ASLayer.ASAtomFromString("Artifact");
        /// <summary>
        /// 0xFFFF is used here as the marker for a missing atom, separate from every atom looked up
        /// above.
        /// </summary>
        private readonly UInt16 ASAtomNull = 0xFFFF;
        private bool supportFormXObjectTagging;
        private bool retrieveMcKidPtrFromFile;
        private bool performPreemptiveSave;
        private bool clearCachedPageInfoOnRelease;
        private IntPtr _pdDoc = NULL, _avDoc = NULL, _cosDoc = NULL;
        private bool _bNeedsSave = false;
        private bool _bInvalidParentTree = false;
        private bool _bInvalidIDTree = false;
        private OPAQUE_64_BITS _cosCatalog = CosLayer.CosNewNull();
        private OPAQUE_64_BITS _parentTree = CosLayer.CosNewNull();
        private OPAQUE_64_BITS _idTree = CosLayer.CosNewNull();
        private OPAQUE_64_BITS _pdsStructTreeRoot = CosLayer.CosNewNull();
        private int _lastEntryInParentTree = -1;
        private IntPtr _pluginExtension = NULL;

        // The hashtable which maps pages to maps wherein the latter maps objects to
        // maps of mcids to object pointers.
        private Dictionary<OPAQUE_64_BITS, Dictionary<OPAQUE_64_BITS, Dictionary<Int32, OPAQUE_64_BITS>>> _pagesAndIdsHashtable =
            new Dictionary<OPAQUE_64_BITS, Dictionary<OPAQUE_64_BITS, Dictionary<Int32, OPAQUE_64_BITS>>>();

        // The hashtable which maps pages to maps wherein the latter maps objects to
        // maps of mcids to booleans which represent whether an element is in the tree as an mcid
        // or not
        private Dictionary<OPAQUE_64_BITS, Dictionary<OPAQUE_64_BITS, Dictionary<Int32, Boolean>>> _pagesAndMCIDsFromPDSHashtable =
            new Dictionary<OPAQUE_64_BITS, Dictionary<OPAQUE_64_BITS, Dictionary<Int32, Boolean>>>();

        // The hashtable which associates annotations' IDs with their parents'
        private Hashtable _annotationsAndParentsHashtable = new Hashtable();

        // The hashtable which associates annotations' IDs with their page numbers
        private Hashtable _annotationsAndPageNumsHashtable = new Hashtable();

        // The hashtable which associates IDs with elements
        private Hashtable _idsAndElementsHashtable = new Hashtable();

        private Dictionary<OPAQUE_64_BITS, UInt16> inspectedFonts = new Dictionary<OPAQUE_64_BITS, UInt16>();

        //_StructParentsEntries associates MCIDs with _StructParents in _pdDoc
        private Dictionary<int, int> _StructParentsEntries = new Dictionary<int, int>();

        //_cosObjectsAndTags associates COS objects with tags
        private Hashtable _cosObjectsAndTags = new Hashtable();

        private Hashtable _replacedIds = new Hashtable();

        // The string builder used to quickly add to the log string
        private StringBuilder _logBuilder = new StringBuilder();

        private FormXObjectTracker formXObjectTracker = new FormXObjectTracker();

        private bool bExtensiveLog = false;
        private static bool bStaticDeleteParentTree = false;
        private TaggedPdeContainerRetriever taggedPdeContainerRetriever;
        private List<UInt16> properties;
        public bool IsTagged { get; set; }
        public bool IsCorrupt { get; set; }
        public bool IsProtected { get; set; }
        public string DocumentSource { get; set; }
        public string MetaData { get; set; }
        public long NumberOfPages { get; set; }
        public List<VerificationAgent> VerificationAgentList { get; private set; }
        public List<string> Passwords { get; set; }
        public bool IsXFA { get; set; }
        public string Errors { get; set; }
        public Logger ELogger { get; set; }
        private IDictionary<OPAQUE_64_BITS, OPAQUE_64_BITS> cosDicEntries;

        private IntegrityValidator()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IntegrityValidator", "Begin");

            VerificationAgentList = new List<VerificationAgent>();
            Errors = string.Empty;
            // the cosDicEntries indicate the dictionary entries that don't share
            // the same value/cos ptr for their corresponding page entry 
            // and non-page entry (we are currently assuming this to be the case
            // for properties below only). E.g., Lang entry in the structure hierarchy,
            // may be different from Lang in the page dictionaries
            this.properties = new List<UInt16> { Lang, Alt, ActualText, E, T };

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IntegrityValidator", "Finish");
        }

        // This method will return the instance of the integrity validator singleton.
        // If the instance does not exist, it is created
        public static IntegrityValidator GetInstance()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetInstance", "Begin");
            // The instance is created lazily and reused until ResetValidator sets _validator back
            // to null.
            var validator = _validator ?? (_validator = new IntegrityValidator());

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetInstance", "Finish");
            return validator;
        }

        // This method will delete the instance of the integrity validator singleton.
        // This can be done when the instance is in a faulty state, such as when the
        // application fatally crashed during validation and the instance was never
        // cleaned up
        public static void ResetValidator()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ResetValidator", "Begin");
            _validator = null;
            bStaticDeleteParentTree = false;
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ResetValidator", "Finish");
        }

        /// <summary>
        /// Validates and fixes the structure integrity of the current document using the static
        /// methods to control error/exception handling.
        /// </summary>
        /// 
        /// <param name="pluginExtension">An instance of the wrapper represented as an IntPtr. NULL if not
        /// called from the wrapper</param>
        /// 
        /// <returns>status -- true if successful,
        ///                 -- else false</returns>
        private static int ValidateIntegrityInternal(IntPtr pluginExtension, Boolean bDeleteParentTree, ModelBuildingConfig modelBuildingConfig = null)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIntegrityInternal", "Begin");
            // This flag is static, so its value lasts across instances. ResetValidator sets it
            // back to false.
            bStaticDeleteParentTree = bDeleteParentTree;

            var rvalue = 0;

            try
            {

                rvalue = ValidateStructureIntegrity(pluginExtension, modelBuildingConfig);
            }
            catch (Exception e)
            {
                // The exception message goes into the instance log. Because the log is then
                // non-empty, the save-log prompt below appears even when validation failed.
                GetInstance().Log(e.Message, "Exception", "High");
                MessageBox.Show(e.Message, "Integrity Validator", MessageBoxButtons.OK, MessageBoxIcon.Error);
                rvalue = 0;
            }

            // The log must be read before ResetValidator below, because that call drops the
            // singleton instance together with its log builder.
            var logString = GetLogString(null);
            if (logString.Length > 0)
            {
                var dialogRes = MessageBox.Show("CommonLook has found issues in this document and has automatically fixed them. Would you like to save the log?", "CommonLook PDF", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dialogRes == System.Windows.Forms.DialogResult.Yes)
                {
                    // The loop ends in three ways: after a successful write, when the user
                    // declines to retry after a failed write, or when the user confirms not
                    // saving. Cancelling the file dialog leaves the name empty and leads to the
                    // confirmation question; answering No there reopens the file dialog.
                    while (true)
                    {
                        var sfd = new System.Windows.Forms.SaveFileDialog
                        {
                            FileName = "Errors.log",
                            Filter = "Log files|*.log"
                        };

                        var res = sfd.ShowDialog();
                        var strFileName = string.Empty;
                        if (res == DialogResult.OK) strFileName = sfd.FileName;

                        if (!string.IsNullOrWhiteSpace(strFileName))
                        {
                            try
                            {
                                using (var outputFile = new StreamWriter(strFileName))
                                {
                                    outputFile.Write(logString);
                                }
                            }
                            catch (Exception ex)
                            {
                                var dialogResWriteFailed = MessageBox.Show("Failed to write to file : " + ex.Message + "\nWould you like to save to a different location or try again?", "CommonLook PDF", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                                if (dialogResWriteFailed == System.Windows.Forms.DialogResult.Yes)
                                {
                                    continue;
                                }
                                break;
                            }
                            break;
                        }

                        var dialogRes1 = MessageBox.Show("Are you sure you do not want to save the log?", "CommonLook PDF", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialogRes1 == System.Windows.Forms.DialogResult.Yes)
                        {
                            break;
                        }

                    }
                }
                // The log is cleared whether or not it was saved, so the next run starts with an
                // empty log.
                IntegrityValidator.ResetErrorLog();
            }
            else
            {
                MessageBox.Show("CommonLook did not find any structural integrity issues in this document.");
            }

            // The singleton is always dropped at the end, so every exported call builds a fresh
            // validator with fresh atoms and maps.
            ResetValidator();
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIntegrityInternal", "Finish");
            return rvalue;
        }

        /// <summary>
        /// This method is exposed as a dll method for the EXE's native code to call, in
        /// order to validate the structure integrity of a document
        /// </summary>
        /// 
        /// <param name="pluginExtension">An instance of the wrapper represented as an IntPtr</param>
        /// 
        /// <returns>status -- true if successful,
        ///                 -- else false</returns>
        [DllExport(CallingConvention = CallingConvention.StdCall)]
        public static int ValidateIntegrity(IntPtr pluginExtension)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIntegrity", "Begin");
            // False keeps the parent tree, whereas DeleteAndValidateIntegrity passes true.
            var result = ValidateIntegrityInternal(pluginExtension, false);
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateIntegrity", "Finish");
            return result;
        }

        /// <summary>
        /// This method is exposed as a dll method for the EXE's native code to call, in
        /// order to validate the structure integrity of a document.
        /// </summary>
        [DllExport(CallingConvention = CallingConvention.StdCall)]
        public static int DeleteAndValidateIntegrity(IntPtr pluginExtension)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "DeleteAndValidateIntegrity", "Begin");
            var result = ValidateIntegrityInternal(pluginExtension, true);
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "DeleteAndValidateIntegrity", "Finish");
            return result;
        }

        /// <summary>
        /// Retrieves the log from the validator
        /// </summary>
        /// 
        /// <returns>the log string</returns>
        public string GetLogString()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetLogString", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetLogString", "Finish");
            return _logBuilder.ToString();
        }

        /// <summary>
        /// Retrieves the log from the validator
        /// </summary>
        /// 
        /// <returns>the log string</returns>
        public static string GetLogString(IntegrityValidator validator)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetLogString", "Begin");
            // A null argument falls back to the singleton. If no instance exists, the result is an
            // empty string, which callers read as meaning that no issues were logged.
            if (validator == null) validator = _validator;
            if (validator != null)
            {
                var rvalue = validator.GetLogString();
                ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetLogString", "Finish");
                return rvalue;
            }

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "GetLogString", "Finish");

            return string.Empty;
        }

        /// <summary>
        /// Validates the structure integrity of the active AVDoc instance
        /// It is assumed that this method is (only) called while a valid and non-NULL
        /// AVDoc instance is active. If this is not the case, then this function will
        /// take no action
        /// </summary>
        /// <param name="modelBuildingConfig">The model building configuration.</param>
        /// 
        /// <param name="pluginExtension">An instance of the wrapper represented as an IntPtr</param>
        /// 
        /// <returns>1 if successful, 0 if failed</returns>
        public static int ValidateStructureIntegrity(IntPtr pluginExtension, ModelBuildingConfig modelBuildingConfig = null)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateStructureIntegrity", "Begin");
            // CheckDocument can throw when no document is open or when the file is read-only.
            // ValidateIntegrityInternal catches these and shows them to the user.
            var avDoc = CheckDocument();
            if (avDoc != IntPtr.Zero)
            {
                var pdDoc = AVLayer.AVDocGetPDDoc(avDoc);
                var cosDoc = PDLayer.PDDocGetCosDoc(pdDoc);
                // The bool result is mapped to 1 or 0 for the native caller.
                var result = GetInstance().ValidateAndFixDocument(pdDoc, avDoc, cosDoc, pluginExtension, modelBuildingConfig) ? 1 : 0;
                ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateStructureIntegrity", "Finish");
                return result;
            }

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateStructureIntegrity", "Finish");
            return 0;
        }

        /// <summary>
        /// Validates the document and returns whether the validation was successful
        /// or not.
        /// </summary>
        /// 
        /// <returns>1 if document is valid, else 0</returns>
        public static int ValidateDocument()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateDocument", "Begin");
            // Unlike ValidateStructureIntegrity, this uses the current document as it is, without
            // closing other documents or reopening this one.
            var avDoc = activeDocumentTracker.CurrentAVDoc;
            if (avDoc != IntPtr.Zero)
            {
                var pdDoc = AVLayer.AVDocGetPDDoc(avDoc);
                var cosDoc = PDLayer.PDDocGetCosDoc(pdDoc);
                var result = GetInstance().ValidateDocument(pdDoc, cosDoc) ? 1 : 0;
                ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateDocument", "Finish");
                return result;
            }

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateDocument", "Finish");
            return 0;
        }

        /// <summary>
        /// Does the pre-checks necessary to begin the validator including
        /// opening the correct file in Acrobat and determines whether
        /// it happens to be a readonly file or not
        /// </summary>
        /// 
        /// <Returns>
        /// returns the active documents avdoc
        /// </Returns>
        public static IntPtr CheckDocument()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckDocument", "Begin");
            var currentAvDoc = activeDocumentTracker.CurrentAVDoc;

            if (currentAvDoc == IntPtr.Zero)
                throw new ModelException(Properties.Resources.EXCEPTION_NO_OPEN_DOC);

            var openFiles = GetOpenAVDocs();

            foreach (var avDoc in openFiles)
            {
                // Every open document except the active one is closed. If any one of them refuses
                // to close, the method stops and returns NULL, which callers treat the same as
                // having no document.
                if (currentAvDoc != avDoc)
                {
                    var result2 = AVLayer.AVDocClose(avDoc, 0);
                    if (result2 != 1)
                    {
                        ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckDocument", "Finish");
                        return NULL;
                    }
                }
            }

            // The path is acquired while currentAvDoc is still open. After AVDocClose the PDDoc
            // and its file can no longer be queried.
            var pddoc = AVLayer.AVDocGetPDDoc(currentAvDoc);
            var fileOfDoc = PDLayer.PDDocGetFile(pddoc);
            var acPathOfFile = ASLayer.ASFileAcquirePathName(fileOfDoc);
            var docPathText = ASLayer.ASTextNew();

            ASLayer.ASFileSysDisplayASTextFromPath(NULL, acPathOfFile, docPathText);

            var uniDocPathText = ASLayer.ASTextGetUnicode(docPathText);
            var mngDocPathText = Marshal.PtrToStringUni(uniDocPathText);

            activeDocumentTracker.CurrentDocumentPathString = mngDocPathText;

            // The document is closed before its file is probed, so the ReadWrite open below is not
            // refused because the editor itself holds the file. When the close succeeds, the
            // document is reopened and the tracker is pointed at the new handle.
            var result = AVLayer.AVDocClose(currentAvDoc, 0);

            if (result == 1)
            {
                var defaultFileSys = ASLayer.ASGetDefaultFileSys();
                try
                {
                    // A file that is read-only, or locked by another process, fails this open and
                    // is reported as read-only. The stream is disposed at once because it exists
                    // only to test access.
                    using (new FileStream(mngDocPathText, FileMode.Open, FileAccess.ReadWrite)) { }
                }
                catch
                {
                    activeDocumentTracker.CurrentAVDoc = AVLayer.AVDocOpenFromFile(acPathOfFile, defaultFileSys, IntPtr.Zero);
                    throw new ModelException(Properties.Resources.EXCEPTION_READONLY);
                }

                // The AVDoc handle closed above can no longer be used, so the document is reopened
                // from the path acquired before the close. The tracker must then hold the new
                // handle, or later calls would use the closed one.
                currentAvDoc = AVLayer.AVDocOpenFromFile(acPathOfFile, defaultFileSys, IntPtr.Zero);
                if (currentAvDoc == IntPtr.Zero)
                    throw new ModelException(Properties.Resources.EXCEPTION_NO_OPEN_DOC);
                activeDocumentTracker.CurrentAVDoc = currentAvDoc;
            }
            else
            {
                // A refused close yields IntPtr.Zero. ValidateStructureIntegrity then returns 0
                // without validating anything.
                currentAvDoc = IntPtr.Zero;
            }

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckDocument", "Finish");

            ASLayer.ASFileSysReleasePath(IntPtr.Zero, acPathOfFile);
            ASLayer.ASTextDestroy(docPathText);

            return currentAvDoc;
        }

        public static String CheckAndGetDocumentPath()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckAndGetDocumentPath", "Begin");
            var currentAvDoc = activeDocumentTracker.CurrentAVDoc;

            if (currentAvDoc == IntPtr.Zero)
                throw new ModelException(Properties.Resources.EXCEPTION_NO_OPEN_DOC);

            var pdDoc = AVLayer.AVDocGetPDDoc(currentAvDoc);
            var fileOfDoc = PDLayer.PDDocGetFile(pdDoc);
            // The path is acquired before the loop below, which closes every open document,
            // including the current one. After that loop, pdDoc and fileOfDoc can no longer be
            // read.
            var acPathOfFile = ASLayer.ASFileAcquirePathName(fileOfDoc);

            var openFiles = GetOpenAVDocs();

            foreach (var avDoc in openFiles)
            {
                // The active document is closed too, so only the path string remains afterwards.
                // Any document that refuses to close raises an exception instead of returning.
                var result2 = AVLayer.AVDocClose(avDoc, 0);
                if (result2 != 1)
                {
                    throw new Exception("Can not close open files");
                }
            }
            var acDocPathText = ASLayer.ASTextNew();

            ASLayer.ASFileSysDisplayASTextFromPath(NULL, acPathOfFile, acDocPathText);

            var uniDocPathText = ASLayer.ASTextGetUnicode(acDocPathText);
            var mngDocPathText = Marshal.PtrToStringUni(uniDocPathText);

            activeDocumentTracker.CurrentDocumentPathString = mngDocPathText;

            ASLayer.ASFileSysReleasePath(IntPtr.Zero, acPathOfFile);
            ASLayer.ASTextDestroy(acDocPathText);
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckAndGetDocumentPath", "Finish");
            return activeDocumentTracker.CurrentDocumentPathString;
        }

        public static void ChangeFile(String filePath)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ChangeFile", "Begin");
            // The path is built with the WinUnicodePath atom, so the managed UTF-16 string can be
            // passed as it is. The tracker's handle and its path string are updated together so
            // that they stay in step.
            var pathAsAc = ASLayer.ASFileSysCreatePathName(IntPtr.Zero, ASLayer.ASAtomFromString("WinUnicodePath"), filePath, IntPtr.Zero);
            var newAvDoc = AVLayer.AVDocOpenFromFile(pathAsAc, IntPtr.Zero, IntPtr.Zero);
            activeDocumentTracker.CurrentAVDoc = newAvDoc;
            activeDocumentTracker.CurrentDocumentPathString = filePath;
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ChangeFile", "Finish");
        }

        /// <summary>
        /// Resets the error log to empty string
        /// </summary>
        public static void ResetErrorLog(IntegrityValidator validator = null)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ResetErrorLog", "Begin");
            // Both the given instance and the singleton are cleared. When they are the same
            // object, it is simply cleared twice.
            if (validator != null)
                validator._logBuilder.Clear();

            if (_validator != null)
                _validator._logBuilder.Clear();
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ResetErrorLog", "Finish");
        }

        /// <summary>
        /// Resets the hashmaps in this document to their initial (inactive) state. This
        /// method is to be called in but not limited to the case where the ValidateIntegrity
        /// method is aborted. This is generally necessary because the first call to ValidateIntegrity
        /// (will construct the hashmaps and) perform the necessary tasks, however if the hashmaps
        /// are non-NULL then no further call to ValidateIntegrity would function correctly. 
        /// This method needs to be called either by each abortion or by each completion
        /// (one call per call required)
        /// </summary>
        private void ResetHashMaps()
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ResetHashMaps", "Begin");
            // Each map is replaced with an empty one instead of only being cleared. This leaves no
            // map null for the next validation run.
            if (_pagesAndIdsHashtable != null)
            {
                _pagesAndIdsHashtable.Clear();
                _pagesAndIdsHashtable = null;
                _pagesAndIdsHashtable = new Dictionary<OPAQUE_64_BITS, Dictionary<OPAQUE_64_BITS, Dictionary<int, OPAQUE_64_BITS>>>();
            }
            if (_pagesAndMCIDsFromPDSHashtable != null)
            {
                _pagesAndMCIDsFromPDSHashtable.Clear();
                _pagesAndMCIDsFromPDSHashtable = null;
                _pagesAndMCIDsFromPDSHashtable = new Dictionary<OPAQUE_64_BITS, Dictionary<OPAQUE_64_BITS, Dictionary<int, Boolean>>>();
            }
            if (_annotationsAndParentsHashtable != null)
            {
                _annotationsAndParentsHashtable.Clear();
                _annotationsAndParentsHashtable = null;
                _annotationsAndParentsHashtable = new Hashtable();
            }
            if (_annotationsAndPageNumsHashtable != null)
            {
                _annotationsAndPageNumsHashtable.Clear();
                _annotationsAndPageNumsHashtable = null;
                _annotationsAndPageNumsHashtable = new Hashtable();
            }
            if (_idsAndElementsHashtable != null)
            {
                _idsAndElementsHashtable.Clear();
                _idsAndElementsHashtable = null;
                _idsAndElementsHashtable = new Hashtable();
            }
            if (_cosObjectsAndTags != null)
            {
                _cosObjectsAndTags.Clear();
                _cosObjectsAndTags = null;
                _cosObjectsAndTags = new Hashtable();
            }
            if (_replacedIds != null)
            {
                _replacedIds.Clear();
                _replacedIds = null;
                _replacedIds = new Hashtable();
            }
            if (_StructParentsEntries != null)
            {
                _StructParentsEntries.Clear();
                _StructParentsEntries = null;
                _StructParentsEntries = new Dictionary<int, int>();
            }
            if (taggedPdeContainerRetriever != null)
            {
                // The retriever is released with false before the reference is dropped, so nothing
                // it holds carries over into the next document.
                taggedPdeContainerRetriever.Release(false);
                taggedPdeContainerRetriever = null;
            }
            // These two are replaced unconditionally, so font and form XObject state never carry
            // over between runs.
            inspectedFonts = new Dictionary<OPAQUE_64_BITS, UInt16>();
            formXObjectTracker = new FormXObjectTracker();
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ResetHashMaps", "Finish");
        }

        /// <summary>
        /// This preemptive save works as a failsafe in the case that 
        /// Acrobat closes/crashes during or immediately after displaying the 
        /// "are you sure want to delete" dialog during ValidateIntegrity
        /// </summary>
        private bool PreemptiveSave()
        {
            if (performPreemptiveSave)
            {
                // A save happens only when the option is enabled and bit 1024 of the document
                // flags is clear. The document is written in full, with garbage collected and
                // linearized, over its own file path.
                if ((PDLayer.PDDocGetFlags(_pdDoc) & 1024) != 1024)
                {
                    var file = PDLayer.PDDocGetFile(_pdDoc);
                    var pathName = ASLayer.ASFileAcquirePathName(file);
                    var retVal = (PDLayer.PDDocSaveEx(_pdDoc, (short)(Sdk.Enums.ePDSaveFlags.PDSaveCollectGarbage | Sdk.Enums.ePDSaveFlags.PDSaveFull | Sdk.Enums.ePDSaveFlags.PDSaveLinearized), pathName,
                        IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) == 1);
                    // The acquired path is released before the result is returned, whether or not
                    // the save succeeded.
                    ASLayer.ASFileSysReleasePath(NULL, pathName);
                    return retVal;
                }
            }
            // A save that is skipped counts as success, so callers continue normally.
            return true;
        }
    }
}
