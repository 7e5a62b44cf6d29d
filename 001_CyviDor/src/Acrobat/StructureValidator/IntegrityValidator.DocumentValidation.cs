/*
 * Checks and repairs the integrity of an Acrobat PDF document before remediation: file and
 * permission checks, tagging, the structure parent tree and ID tree, and the structure elements.
 * The public entry points store the document handles in shared instance fields (_pdDoc, _avDoc,
 * _cosDoc, _cosCatalog, _pluginExtension) and then call private helpers that read those fields, so
 * a handle must be stored before any helper runs. The repair path runs a fixed sequence: metadata,
 * modifiability, corrupt pages, tags, parent tree, ID tree, page validation, a preemptive save,
 * structure validation and struct-parent review. It then either saves or closes the document, and
 * retries once after dropping a broken parent tree or ID tree. Every failure path resets the hash
 * maps and surfaces as a ModelException, with IsCorrupt, IsTagged and IsProtected recording why.
 */
namespace CyviDor.Acrobat.StructureValidator
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    using Acrobat.Sdk.Enums;
    using Acrobat.Sdk.Functions;
    using Acrobat.Sdk.Structs;

    using Model;
    using Model.Impl;
    using Model.Impl.Common;


    using Properties;

    /// <summary>
    ///     Provides methods to validate if the document is tagged. If document is tagged it checks if
    ///     essential Parent and ID tree exists and tries recreating the tree if not available.
    /// </summary>
    public partial class IntegrityValidator
    {
        /// <summary>
        ///     Checks Permissions before remediation
        /// </summary>
        /// <param name="pdDoc">PDDoc in the document.</param>
        /// <returns>
        ///     <c>true</c> if document can be permitted to be edited; otherwise, <c>false</c>.
        /// </returns>
        [HandleProcessCorruptedStateExceptions]
        public bool HasAllPermissions(nint pdDoc)
        {
            // Returns true only when the full permission check passes; otherwise the result of
            // trying the configured passwords decides, and that early return skips the "Finish"
            // log entry.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "HasAllPermissions", "Begin");
            // The helpers read the document from this field rather than from a parameter, so it
            // must be assigned before the check runs.
            _pdDoc = pdDoc;
            var valid = IsAcrobatDocumentModifiable();
            if (!valid) return UnprotectDocument();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "HasAllPermissions", "Finish");
            return valid;
        }

        [HandleProcessCorruptedStateExceptions]
        public bool HasMinPermissions(nint pdDoc)
        {
            // Lighter variant of HasAllPermissions: it needs only the single accessibility
            // permission on object kind 0x1 and never falls back to the passwords.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "HasMinPermissions", "Begin");
            _pdDoc = pdDoc;
            var valid = IsAcrobatDocumentMinModifiable();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "HasMinPermissions", "Finish");
            return valid;
        }

        /// <summary>
        ///     Validates document for Tags and attempts to convert untagged documents(not practical in
        ///     some cases). If an unrepairable corruption is found the document will be closed without
        ///     saving changes and an exception will be thrown.
        /// </summary>
        /// <param name="pdDoc">PDDoc in the document.</param>
        /// <param name="avDoc">AVDoc object for the document.</param>
        /// <param name="cosDoc">The cos document.</param>
        /// <param name="pluginExtension">Plugin Extension for the document.</param>
        /// <param name="modelBuildingConfig">Config options used to build model.</param>
        /// <returns>
        ///     <c>true</c> if document could be fixed; otherwise, <c>false</c>.
        /// </returns>
        [HandleProcessCorruptedStateExceptions]
        public bool ValidateAndFixDocument(nint pdDoc, nint avDoc, nint cosDoc, nint pluginExtension, ModelBuildingConfig modelBuildingConfig = null)
        {
            // Stores every handle and the configuration switches in fields, then delegates to the
            // private overload, which does the actual validation and repair and can throw
            // ModelException.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDocument", "Begin");
            _pdDoc = pdDoc;
            _avDoc = avDoc;
            _cosDoc = cosDoc;
            _pluginExtension = pluginExtension;
            // The catalog (document root) is later used to look for XMP metadata.
            _cosCatalog = CosLayer.CosDocGetRoot(_cosDoc);
            // These flags are cleared on every call because the same validator instance may be
            // reused for another document.
            _bInvalidParentTree = false;
            _bInvalidIDTree = false;

            // Without an underlying file or path the method returns false before any validation or
            // repair is attempted.
            nint filePDPath = PDLayer.PDDocGetFile(_pdDoc);
            if (filePDPath == IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDocument", "Finish");
                return false;
            }
            var asFilePath = ASLayer.ASFileAcquirePathName(filePDPath);
            if (asFilePath == IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDocument", "Finish");
                return false;
            }
            // The acquired path is rendered into a temporary ASText and read as a UTF-16 string;
            // both the path and the ASText are released immediately afterwards.
            nint palAsText = ASLayer.ASTextNew();
            ASLayer.ASFileSysDisplayASTextFromPath(NULL, asFilePath, palAsText);
            nint text = ASLayer.ASTextGetUnicode(palAsText);
            var filename = Marshal.PtrToStringUni(text);

            ASLayer.ASFileSysReleasePath(IntPtr.Zero, asFilePath);
            ASLayer.ASTextDestroy(palAsText);

            // With no caller-supplied config, the options are loaded from
            // IntegrityModelBuildingConfig.json in ModelBuildingConfig.ConfigPath.
            if (modelBuildingConfig == null)
            {
                var modelBuildingConfigFile = Path.Combine(ModelBuildingConfig.ConfigPath, "IntegrityModelBuildingConfig.json");
                modelBuildingConfig = ModelBuildingConfig.Instance(modelBuildingConfigFile);
            }

            this.supportFormXObjectTagging = modelBuildingConfig.supportFormXObjectTagging;
            this.retrieveMcKidPtrFromFile = modelBuildingConfig.retrieveMcKidPtrFromFile;
            this.performPreemptiveSave = modelBuildingConfig.performPreemptiveSave;
            // Page info is cleared on release only when no preemptive save is configured; this
            // flag is passed to the TaggedPdeContainerRetriever when it is first created.
            this.clearCachedPageInfoOnRelease = !performPreemptiveSave;

            var result = ValidateAndFixDocument();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDocument", "Finish");
            return result;
        }

     
        [HandleProcessCorruptedStateExceptions]
        public bool ValidDocumentWithoutFix(nint pdDoc, nint avDoc, nint cosDoc, nint pluginExtension)
        {
            // Same handle setup and file-path guards as ValidateAndFixDocument, but no config is
            // read, and the private check only reads metadata and tag status before closing the
            // document.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidDocumentWithoutFix", "Begin");
            _pdDoc = pdDoc;
            _avDoc = avDoc;
            _cosDoc = cosDoc;
            _pluginExtension = pluginExtension;
            _cosCatalog = CosLayer.CosDocGetRoot(_cosDoc);
            _bInvalidParentTree = false;
            _bInvalidIDTree = false;

            nint filePDPath = PDLayer.PDDocGetFile(_pdDoc);
            if (filePDPath == IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidDocumentWithoutFix", "Finish");
                return false;
            }
            var asFilePath = ASLayer.ASFileAcquirePathName(filePDPath);
            if (asFilePath == IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidDocumentWithoutFix", "Finish");
                return false;
            }
            nint palAsText = ASLayer.ASTextNew();
            ASLayer.ASFileSysDisplayASTextFromPath(NULL, asFilePath, palAsText);
            nint text = ASLayer.ASTextGetUnicode(palAsText);
            var filename = Marshal.PtrToStringUni(text);

            ASLayer.ASFileSysReleasePath(IntPtr.Zero, asFilePath);
            ASLayer.ASTextDestroy(palAsText);
            // Any failure inside is rethrown as ModelException; a false return only comes from the
            // missing file or path guards above.
            var result = this.ValidateDocumentWithoutFix();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidDocumentWithoutFix", "Finish");
            return result;
        }

        public bool ValidateDocument(nint pdDoc, nint cosDoc)
        {
            // Read-only gate that throws instead of returning false: an untagged document raises
            // EXCEPTION_UNTAGGED, and a document lacking the accessibility permission raises
            // EXCEPTION_UNMODIFIABLE unless one of the configured passwords unlocks it.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateDocument", "Begin");
            _pdDoc = pdDoc;
            _cosDoc = cosDoc;
            _cosCatalog = CosLayer.CosDocGetRoot(_cosDoc);

            // IsDocTagged also sets _pdsStructTreeRoot and may rewrite its /Type entry, so this
            // check has side effects on the document.
            if (!IsDocTagged())
            {
                this.ResetHashMaps();
                throw new ModelException(Resources.EXCEPTION_UNTAGGED);
            }
            // Falls back to the password list only when the plain permission request fails.
            if (!IsDocumentValidatable())
            {
                if (!UnprotectDocument())
                {
                    this.ResetHashMaps();
                    throw new ModelException(Resources.EXCEPTION_UNMODIFIABLE);
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateDocument", "Finish");
            return true;
        }

        public void ELog(string message)
        {
            // Writes to the event log only when extensive logging is switched on and an ELogger
            // exists; otherwise it is a no-op apart from the action log entries.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ELog", "Begin");
            if (!bExtensiveLog || ELogger == null) {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ELog", "Finish");
                return; //Exit if extra logging is not needed or if the logger is null
            }
            ELogger.Log(message, EventLogEntryType.Information);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ELog", "Finish");
        }

        #region Document Checks

        /// <summary>
        ///     Checks to see if the document is tagged.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if document is tagged; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDocTagged()
        {
            // A result of 1 means the struct tree root was found; the root dictionary is written
            // into _pdsStructTreeRoot through the ref argument.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsDocTagged", "Begin");
            if (PDLayer.PDDocGetStructTreeRoot(_pdDoc, ref _pdsStructTreeRoot) == 1)
            {
                // A missing or non-name /Type entry, or a name other than StructTreeRoot, is
                // overwritten with the StructTreeRoot name so that later code sees a well-formed
                // root.
                OPAQUE_64_BITS typeObj = CosLayer.CosDictGet(_pdsStructTreeRoot, Type);

                if (CosLayer.CosObjGetType(typeObj) != (int) eCosType.CosName || CosLayer.CosNameValue(typeObj) != StructTreeRoot)
                    CosLayer.CosDictPut(_pdsStructTreeRoot, Type, CosLayer.CosNewName(_cosDoc, 0, StructTreeRoot));

                // A struct tree root stored as a direct object cannot be repaired here, so the
                // method throws instead of returning false; callers see this as a
                // non-ModelException and wrap it as an unknown error.
                if (CosLayer.CosObjIsIndirect(_pdsStructTreeRoot) == 0)
                {
                    throw new PDSElementInvalidParent(
                        "Invalid tags root. Tags root has been created as a direct object.\nPlease delete the tags tree and recreate it.");
                }
                return true;
            }
            // Only the untagged path writes the "Finish" log entry; the tagged path returns
            // earlier.
            Log("Document is not tagged", "Exception", "High");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsDocTagged", "Finish");
            return false;
        }

        /// <summary>
        ///     checks if the document can be modified using Acrobat SDK permissions to be validated
        /// </summary>
        /// <returns>
        ///     <c>true</c> if the document can be modified by acrobat SDK API; otherwise, <c>false</c>.
        /// </returns>
        private bool IsAcrobatDocumentModifiable()
        {
            // The file must first be writable on disk, and then every permission request in the
            // nested chain must return 0 for the method to return true.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentModifiable", "Begin");
            nint filePDPath = PDLayer.PDDocGetFile(_pdDoc);
            if (filePDPath == IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentModifiable", "Finish");
                return false;
            }
            var asFilePath = ASLayer.ASFileAcquirePathName(filePDPath);
            if (asFilePath == IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentModifiable", "Finish");
                return false;
            }
            nint palAsText = ASLayer.ASTextNew();
            ASLayer.ASFileSysDisplayASTextFromPath(NULL, asFilePath, palAsText);
            nint text = ASLayer.ASTextGetUnicode(palAsText);
            var filename = Marshal.PtrToStringUni(text);

            ASLayer.ASFileSysReleasePath(IntPtr.Zero, asFilePath);
            ASLayer.ASTextDestroy(palAsText);


            // Any failure while inspecting the file, such as a null filename from an unreadable
            // path or an invalid path string, is reported as read-only, because the catch converts
            // every exception, including the one thrown just above, into EXCEPTION_READONLY.
            try
            {
                var fileInfo = new FileInfo(filename);
                if (fileInfo.IsReadOnly)
                {
                    throw new ModelException(Resources.EXCEPTION_READONLY);
                }
            }
            catch (Exception)
            {
                throw new ModelException(Resources.EXCEPTION_READONLY);
            }
            // Each request returns 0 when granted. The chain asks, in order, for modify and
            // accessible on object kind 0x2, then for insert and accessible on object kind 0x1.
            // The first non-zero answer drops to the logging below and returns false.
            if (PDLayer.PDDocPermRequest(_pdDoc, 0x00000002, (int) ePDPermReqOpr.PDPermReqOprModify, NULL) == 0)
            {
                if (PDLayer.PDDocPermRequest(_pdDoc, 0x00000002, (int) ePDPermReqOpr.PDPermReqOprAccessible, NULL) == 0)
                {
                    if (PDLayer.PDDocPermRequest(_pdDoc, 0x00000001, (int) ePDPermReqOpr.PDPermReqOprInsert, NULL) == 0)
                    {
                        if (PDLayer.PDDocPermRequest(_pdDoc, 0x00000001, (int) ePDPermReqOpr.PDPermReqOprAccessible, NULL) == 0)
                        {
                            if (PDLayer.PDDocPermRequest(_pdDoc, 0x00000001, (int) ePDPermReqOpr.PDPermReqOprAccessible, NULL) == 0)
                            {
                                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentModifiable", "Finish");
                                return true;
                            }
                        }
                    }
                }
            }
            Log("Not enough permissions to remediate document.", "Exception", "High");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentModifiable", "Finish");
            return false;
        }

        /// <summary>
        /// Tries each configured password in turn and stops at the first one that grants the
        /// permission; with Passwords null or empty it returns false at once.
        /// </summary>
        private bool UnprotectDocument()
        {
            if (null != Passwords)
                foreach (var password in Passwords)
                {
                    // The CL variant takes the password as an extra argument, so a
                    // password-protected document can grant the permission here even when the
                    // plain request failed.
                    if (PDLayer.PDDocPermRequestCL(_pdDoc, 0x00000001, (int) ePDPermReqOpr.PDPermReqOprModify, password) == 0)
                    {
                        // Setting the crypt handler to ASAtomNull removes the document's
                        // encryption, so the remaining steps, including any later save, work on an
                        // unprotected document.
                        PDLayer.PDDocSetNewCryptHandler(_pdDoc, ASAtomNull);
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsDocumentValidatable", "Finish");
                        return true;
                    }
                }
            return false;
        }

        /// <summary>
        ///     checks if the document can be modified using Acrobat SDK permissions
        /// </summary>
        private bool IsDocumentValidatable()
        {
            // Needs only the accessibility permission on object kind 0x1; this is the check
            // ValidateDocument uses before trying passwords.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsDocumentValidatable", "Begin");

            if (PDLayer.PDDocPermRequest(_pdDoc, 0x00000001, (int) ePDPermReqOpr.PDPermReqOprAccessible, NULL) == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsDocumentValidatable", "Finish");
                return true;
            }
            Log("Not enough permissions to validate document", "Exception", "High");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsDocumentValidatable", "Finish");
            return false;
        }

        private bool IsAcrobatDocumentMinModifiable()
        {
            // Same writable-file check as IsAcrobatDocumentModifiable, followed by the single
            // accessibility request instead of the full chain.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentMinModifiable", "Begin");
            nint filePDPath = PDLayer.PDDocGetFile(_pdDoc);
            if (filePDPath == IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentMinModifiable", "Finish");
                return false;
            }
            var asFilePath = ASLayer.ASFileAcquirePathName(filePDPath);
            if (asFilePath == IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentMinModifiable", "Finish");
                return false;
            }
            nint palAsText = ASLayer.ASTextNew();
            ASLayer.ASFileSysDisplayASTextFromPath(NULL, asFilePath, palAsText);
            nint text = ASLayer.ASTextGetUnicode(palAsText);
            var filename = Marshal.PtrToStringUni(text);

            ASLayer.ASFileSysReleasePath(IntPtr.Zero, asFilePath);
            ASLayer.ASTextDestroy(palAsText);

            try
            {
                var fileInfo = new FileInfo(filename);
                if (fileInfo.IsReadOnly)
                {
                    throw new ModelException(Resources.EXCEPTION_READONLY);
                }
            }
            catch (Exception)
            {
                throw new ModelException(Resources.EXCEPTION_READONLY);
            }
            // A result of 0 is treated as granted.
            if (PDLayer.PDDocPermRequest(_pdDoc, 0x00000001, (int) ePDPermReqOpr.PDPermReqOprAccessible, NULL) == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentMinModifiable", "Finish");
                return true;
            }
            Log("Not enough permissions to validate document", "Exception", "High");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsAcrobatDocumentMinModifiable", "Finish");
            return false;
        }

        #endregion

        #region VALIDATION

        /// <summary>
        ///     Validates the document by first checking if the document is tagged followed by checking
        ///     and recreating parent tree and ID tree if the trees are invalid or missing.
        /// </summary>
        /// <returns><c>true</c> if the document was validated.</returns>
        private bool ValidateAndFixDocument()
        {
            // The outer try turns every failure into a ModelException after resetting the hash
            // maps. The inner do/while allows exactly one repair retry for a broken parent tree or
            // ID tree.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDocument", "Begin");
            try {
                // A single flag covers both tree kinds. For example, a ParentTreeException on the
                // first pass sets retry to true; if an IDTreeException then occurs on the second
                // pass, it sees retry already true and throws instead of retrying again.
                var retry = false;
                do
                {
                    try {
                        ELog("Calculating number of pages");

                        // NumberOfPages is recalculated on every pass, because RemoveCorruptPages
                        // on an earlier pass may have changed the page count.
                        this.NumberOfPages = PDLayer.PDDocGetNumPages(this._pdDoc);

                        ELog("Checking XMP");
                        // MetaData and DocumentSource are set only when the catalog carries XMP;
                        // otherwise they keep whatever values they already had.
                        if (InternalModelUtil.HasXMP(this._cosCatalog))
                        {
                            ELog("Getting XMP");
                            MetaData = InternalModelUtil.GetXMP(this._pdDoc);
                            ELog("Getting document source");
                            DocumentSource = InternalModelUtil.GetDocumentSource(this.MetaData);
                        }

                        ELog("Checking NCCL");

                        // The standards entry is a semicolon-separated list. For example, "A; B;;"
                        // yields "A" and "B" after empty entries are dropped and each entry is
                        // trimmed. Each name is replaced by its _StandardsMap value when one
                        // exists, and every entry is recorded as PASSED by the NCCL_App value.
                        string standardsListString = InternalModelUtil.GetMetaDataKeyValue(this._pdDoc, "NCCL_Standard");
                        string appName = InternalModelUtil.GetMetaDataKeyValue(this._pdDoc, "NCCL_App");

                        if (!String.IsNullOrWhiteSpace(standardsListString)) {
                            var standardsList = standardsListString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                            foreach (var s in standardsList) {
                                var key = s.Trim();
                                this.VerificationAgentList.Add(new VerificationAgent() {
                                    StandardName = _StandardsMap.ContainsKey(key) ? _StandardsMap[key] : key,
                                    VerifiedBy = appName,
                                    Status = "PASSED"
                                });
                            }
                        }

                        // Modifiability is checked before RemoveCorruptPages, the first step that
                        // edits the document, so a protected or read-only file is rejected
                        // untouched apart from the metadata reads.
                        ELog("Checking if document is Modifiable");
                        //Return false exception if permissions Document cant modify document
                        if (!IsAcrobatDocumentModifiable()) {
                            ELog("document is not Modifiable");
                            IsProtected = true;
                            ResetHashMaps();

                            Log(Resources.EXCEPTION_UNMODIFIABLE, "Debug", "Critical");
                            throw new ModelException(Resources.EXCEPTION_UNMODIFIABLE);
                        }
                        ELog("Document is Modifiable, removing corrupt pages");
                        // Corrupt pages are removed before the tag and tree checks so that later
                        // page-based steps only walk valid pages.
                        RemoveCorruptPages();

                        ELog("Checking if document is Tagged");
                        //Return false exception if document is not tagged
                        if (!IsDocTagged()) {
                            ELog("Document is not tagged");
                            IsTagged = false;
                            ResetHashMaps();

                            Log(Resources.EXCEPTION_UNTAGGED, "Debug", "Critical");
                            throw new ModelException(Resources.EXCEPTION_UNTAGGED);
                        }
                        // The parent tree is checked before the ID tree and before page
                        // validation, because struct parents on pages are resolved through the
                        // parent tree.
                        ELog("Checking Parent Tree");
                        //If the document is tagged but has invalid/misssing parenttree reacreate parent tree
                        if (!ConfirmParentTreeExists()) {
                            ELog("Failed to recreate parent tree");
                            ResetHashMaps();

                            Log(Resources.EXCEPTION_PARENT_TREE_CREATE_FAILED, "Debug", "Critical");
                            throw new ModelException(Resources.EXCEPTION_PARENT_TREE_CREATE_FAILED);
                        }
                        ELog("Checking IDTree");
                        //Verify/Create an IDTree and IDTree entries
                        if (!ConfirmIDTreeExists()) {
                            ELog("Failed to create ID Tree");
                            ResetHashMaps();

                            Log(Resources.EXCEPTION_ID_TREE_CREATE_FAILED, "Debug", "Critical");
                            throw new ModelException(Resources.EXCEPTION_ID_TREE_CREATE_FAILED);
                        }
                        // ValidatePages checks the pages' structure parents against the trees
                        // confirmed above and runs before the preemptive save.
                        ELog("Validating pages");

                        //Validate the Structure parents
                        ValidatePages();

                        //Save the PDF, before checking any structure elements
                        if (!PreemptiveSave())
                        {
                            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDocument", "Finish");
                            throw new ModelException(Resources.EXCEPTION_SAVE_FAILED);
                        }

                        // The retriever is created once and kept on the instance, so later calls
                        // reuse it; it receives the pdDoc, plugin extension and cache-clearing
                        // switch that exist when it is first built.
                        if (this.taggedPdeContainerRetriever == null)
                        {
                            this.taggedPdeContainerRetriever = new TaggedPdeContainerRetriever(this._pdDoc, this._pluginExtension, clearCachedPageInfoOnRelease);
                        }

                        // Removes any MCID present in the shared content stream annotations (FormXObject)
                        RemoveMCIDsFromSharedFormXObjects();

                        ELog("Validating Structure");
                        // ValidateStructure sets this flag through ref, and it is then passed to
                        // Release so the retriever can decide how to release its cached page data.
                        bool isTimeIntensiveTask = false;
                        //Now check the Structure element subtypes, Check //MCID and //OBJR
                        if (!ValidateStructure(ref isTimeIntensiveTask)) {
                            ELog("Failed to validate structure");
                            IsCorrupt = true;
                            ResetHashMaps();

                            Log(Resources.EXCEPTION_STRUCTURE_ELEMENT, "Debug", "Critical");
                            throw new ModelException(Resources.EXCEPTION_STRUCTURE_ELEMENT);
                        }

                        // Release runs only after a successful structure validation; the failure
                        // path above throws before reaching it.
                        this.taggedPdeContainerRetriever.Release(isTimeIntensiveTask);
                        //First check struct parents for removal/reordering after the reference region has been removed/added
                        ELog("Reviewing structure parent");

                        // Struct parents are reviewed after the structure pass because that pass
                        // can remove or add referenced content.
                        ReviewStructParentsInPages();

                        ELog("Resetting maps");

                        //Reset the map after validation
                        ResetHashMaps();

                        // A non-empty log string means changes were recorded, which is what
                        // decides whether the document is saved or just closed.
                        string logMessageString = GetLogString(this);

                        if (logMessageString.Length > 0)
                        {
                            ELog("Saving document");

                            //save the changes made to the document
                            SaveAndReInitialize(true);
                        }
                        else
                        {
                            ELog("Closing document");

                            // Clearing the needs-save flag before closing lets the document close
                            // without writing the incidental edits made during the checks, such as
                            // a rewritten /Type.
                            PDLayer.PDDocClearFlags(this._pdDoc, (int)ePDDocSaveFlags.PDDocNeedsSave);

                            var filePDPath = PDLayer.PDDocGetFile(this._pdDoc);
                            var asFilePath = ASLayer.ASFileAcquirePathName(filePDPath);

                            CloseDocument(asFilePath);

                            ASLayer.ASFileSysReleasePath(IntPtr.Zero, asFilePath);
                        }

                        // Clearing retry at the end of a full pass ends the loop even when this
                        // pass was itself a retry.
                        retry = false;
                    }
                    catch (ParentTreeException) {
                        // First failure: the parent tree entry is removed from the struct tree
                        // root so that ConfirmParentTreeExists rebuilds it on the next pass; a
                        // second failure marks the document corrupt.
                        if (!retry) {
                            CosLayer.CosDictRemove(_pdsStructTreeRoot, ParentTree);
                            ResetHashMaps();
                            retry = true;
                        }
                        else {
                            IsCorrupt = true;
                            ResetHashMaps();
                            throw new ModelException("Failed to fix parent tree. Document is corrupt beyond repair.");
                        }
                    }
                    catch (IDTreeException) {
                        // The ID tree is removed both as a name tree and from the struct tree root
                        // dictionary, so that ConfirmIDTreeExists starts from nothing on the
                        // retry.
                        if (!retry) {
                            PDLayer.PDDocRemoveNameTree(_pdDoc, ASLayer.ASAtomFromString("IDTree"));
                            CosLayer.CosDictRemove(_pdsStructTreeRoot, IDTree);
                            ResetHashMaps();
                            retry = true;
                        }
                        else {
                            ResetHashMaps();
                            IsCorrupt = true;
                            throw new ModelException("Failed to fix IDTree. Document is corrupt beyond repair.");
                        }
                    }
                } while (retry);
            }
            catch (ModelException) {
                // ModelExceptions thrown above already carry their message and flags, so they are
                // rethrown unchanged after the maps are cleared.
                ResetHashMaps();
                throw;
            }
            catch (Exception e) {
                // Any other exception marks the document corrupt. Messages starting with
                // "Unsupported" keep their text and inner exception; all others become
                // EXCEPTION_UNKNOWN with the stack trace appended.
                ResetHashMaps();
                IsCorrupt = true;

                if (e.Message.StartsWith("Unsupported")) throw new ModelException(e.Message, e);
                throw new ModelException(Resources.EXCEPTION_UNKNOWN + e.StackTrace);
            }
            catch {
                // The parameterless catch also handles thrown objects that are not
                // System.Exception, such as some native exceptions, with the same corrupt-document
                // result.
                ResetHashMaps();
                IsCorrupt = true;
                throw new ModelException(Resources.EXCEPTION_UNKNOWN);
            }

            // These status flags are set only when a pass completes without throwing.
            IsCorrupt = false;
            IsTagged = true;
            IsProtected = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateAndFixDocument", "Finish");
            return true;
        }

        /// <summary>
        ///     Validates the document by first checking if the document is tagged without any edits
        /// </summary>
        private bool ValidateDocumentWithoutFix()
        {
            // Runs the same metadata and tag reads as the repair path but performs no permission,
            // tree or structure checks. It then closes the document without saving; failures are
            // wrapped the same way as in ValidateAndFixDocument.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateDocumentWithoutFix", "Begin");
            try
            {
                try
                {
                    ELog("Calculating number of pages");

                    // Repeating metadata reads on the same instance appends another set of
                    // VerificationAgent entries to VerificationAgentList.
                    this.NumberOfPages = PDLayer.PDDocGetNumPages(this._pdDoc);

                    ELog("Checking XMP");
                    if (InternalModelUtil.HasXMP(this._cosCatalog))
                    {
                        ELog("Getting XMP");
                        MetaData = InternalModelUtil.GetXMP(this._pdDoc);
                        ELog("Getting document source");
                        DocumentSource = InternalModelUtil.GetDocumentSource(this.MetaData);
                    }

                    ELog("Checking NCCL");

                    string standardsListString = InternalModelUtil.GetMetaDataKeyValue(this._pdDoc, "NCCL_Standard");
                    string appName = InternalModelUtil.GetMetaDataKeyValue(this._pdDoc, "NCCL_App");

                    if (!String.IsNullOrWhiteSpace(standardsListString))
                    {
                        var standardsList = standardsListString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (var s in standardsList)
                        {
                            var key = s.Trim();
                            this.VerificationAgentList.Add(new VerificationAgent()
                            {
                                StandardName = _StandardsMap.ContainsKey(key) ? _StandardsMap[key] : key,
                                VerifiedBy = appName,
                                Status = "PASSED"
                            });
                        }
                    }

                    // IsDocTagged can still throw for a direct struct tree root; that exception
                    // reaches the outer generic catch and marks the document corrupt.
                    ELog("Checking if document is Tagged");
                    //Return false exception if document is not tagged
                    if (!IsDocTagged())
                    {
                        ELog("Document is not tagged");
                        IsTagged = false;
                        ResetHashMaps();

                        Log(Resources.EXCEPTION_UNTAGGED, "Debug", "Critical");
                        throw new ModelException(Resources.EXCEPTION_UNTAGGED);
                    }

                    // The maps are cleared before closing because the document handle is no longer
                    // usable afterwards.
                    ResetHashMaps();

                    ELog("Closing document");
                    // The needs-save flag is cleared so that closing discards any change made
                    // while reading, such as a corrected /Type on the struct tree root.
                    PDLayer.PDDocClearFlags(this._pdDoc, (int)ePDDocSaveFlags.PDDocNeedsSave);

                    var filePDPath = PDLayer.PDDocGetFile(this._pdDoc);
                    var asFilePath = ASLayer.ASFileAcquirePathName(filePDPath);

                    CloseDocument(asFilePath);

                    ASLayer.ASFileSysReleasePath(IntPtr.Zero, asFilePath);
                }
                catch (ParentTreeException)
                {
                    // The tree exception handlers here do not retry; they mark the document
                    // corrupt and convert the exception to ModelException directly.
                    IsCorrupt = true;
                    ResetHashMaps();
                    throw new ModelException("Failed to fix parent tree. Document is corrupt beyond repair.");
                }
                catch (IDTreeException)
                {
                    ResetHashMaps();
                    IsCorrupt = true;
                    throw new ModelException("Failed to fix IDTree. Document is corrupt beyond repair.");
                }
            }
            catch (ModelException)
            {
                ResetHashMaps();
                throw;
            }
            catch (Exception e)
            {
                ResetHashMaps();
                IsCorrupt = true;

                if (e.Message.StartsWith("Unsupported")) throw new ModelException(e.Message, e);
                throw new ModelException(Resources.EXCEPTION_UNKNOWN + e.StackTrace);
            }
            catch
            {
                ResetHashMaps();
                IsCorrupt = true;
                throw new ModelException(Resources.EXCEPTION_UNKNOWN);
            }

            // Reaching this point means the document was tagged and closed, so the status flags
            // are set to the clean state.
            IsCorrupt = false;
            IsTagged = true;
            IsProtected = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateDocumentWithoutFix", "Finish");
            return true;
        }

        #endregion
    }
}
