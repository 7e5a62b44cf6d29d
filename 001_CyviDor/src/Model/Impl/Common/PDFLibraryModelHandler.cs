using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.StructureValidator;
using LoggerLibrary;
using CyviDor.Properties;
using System.Security.Cryptography;
using System.Security;
using CyviDor.Services;

namespace CyviDor.Model.Impl.Common {
    /// <summary>
    /// PDFLibraryModelHandler is the model handler implementation for clarity .NET Library for PDF.
    /// It is responsible for fetching the structure tree from Acrobat and building the model tree.
    /// </summary>    
    class PDFLibraryModelHandler : IPDFLibraryModelHandler, IInternalModelHandler, IModelHandler {
        /// <summary>
        /// The model element factory that is needed by the model handler to build the model.
        /// </summary>        
        private IModelElementFactory factory;

        /// <summary>
        /// The validator for CyviDor.
        /// </summary>
        public IntegrityValidator Validator { get; set; }

        /// <summary>
        /// A list of passwords used to verify protected files
        /// </summary>
        public List<string> Passwords { get; set; }

        /// <summary>
        /// Handle of the currently open document, zero when none. MyPDDocOpen sets it and
        /// CloseDocument closes it.
        /// </summary>
        private IntPtr _pdDoc = IntPtr.Zero;
        /// <summary>
        /// Path handle the document was opened from. It is held until CloseDocument releases it
        /// through the default Unicode file system.
        /// </summary>
        private IntPtr _asPathName = IntPtr.Zero;

        /// <summary>
        /// Whatever name DisplayDocument last opened, whether downloaded or local. Cleanup deletes
        /// this file.
        /// </summary>
        private string pdfFileName = string.Empty;

        #region Constructor

        /// <summary>
        /// Construct a PDFLibraryModelHandler.
        /// </summary>
        /// <param name="factory">The model element factory needed to build the model</param>        
        public PDFLibraryModelHandler(IModelElementFactory factory) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "PDFLibraryModelHandler", "Begin");
            this.factory = factory;
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "PDFLibraryModelHandler", "Finish");
        }

        #endregion

        #region IModelHandler Members

        public IModelElementFactory GetModelElementFactory() {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "GetModelElementFactory", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "GetModelElementFactory", "Finish");

            return factory;
        }

        #endregion

        #region IInternalModelHandler

        public void UnLoadModel(IModel model) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "UnLoadModel", "Begin");
            ((IInternalModel)model).Discard();
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "UnLoadModel", "Finish");
        }

        #endregion

        /// <summary>
        /// Closes the document that is being used in the model handler
        /// </summary>
        /// <param name="model">The model of the document</param>        
        public void CloseDocument(IModel model) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "CloseDocument", "Begin");
            try {
                // The model is discarded before the document it was built over is closed, and the
                // path is released last.
                if (model != null) UnLoadModel(model);
                // Each handle is zeroed after release, so a second call skips what is already
                // gone.
                if (_pdDoc != IntPtr.Zero) PDLayer.PDDocClose(_pdDoc);
                _pdDoc = IntPtr.Zero;
                if (_asPathName != IntPtr.Zero) ASLayer.ASFileSysReleasePath(ASLayer.ASGetDefaultUnicodeFileSys(), _asPathName);
                _asPathName = IntPtr.Zero;
                // This only drops this handler's reference to the validator instance.
                Validator = null;
            } catch {
            }
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "CloseDocument", "Finish");
        }

        /// <summary>
        /// Opens a PDDoc and stores it.
        /// </summary>
        /// <param name="fileName">File name of the pdf doc</param>
        /// <param name="asPathName">The path of the file as an ASPath</param>
        /// <returns>A PDDoc pointer</returns>
        private IntPtr MyPDDocOpen(string fileName, IntPtr asPathName) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "MyPDDocOpen", "Begin");
            IntPtr pDDoc = IntPtr.Zero;
            // Returns zero on failure. Callers read the reason from ASGetExceptionErrorCode.
            pDDoc = PDLayer.PDDocOpen(asPathName, (ushort)1);
            // This overwrites the previous handle without closing it, and stores zero after a
            // failed open. Callers must close the old document first, as DisplayDocument does
            // through validator.CloseDocument.
            _pdDoc = pDDoc;
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "MyPDDocOpen", "Finish");
            return pDDoc;
        }

        /// <summary>
        /// Downloads a file from a remote server, scans it for malware and saves it as a local file
        /// </summary>
        /// <param name="name">Url of the pdf doc</param>
        /// <returns>The path of the local file</returns>
        protected string DownloadFileWithScan(string name) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DownloadFile", "Begin");
            // These ServicePointManager settings are process-wide, so they also apply to every
            // later request in the AppDomain.
            System.Net.ServicePointManager.Expect100Continue = false;
            // Tls12 is combined with a further protocol flag given by its numeric value.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | (System.Net.SecurityProtocolType)12288;

            System.Diagnostics.EventLog.WriteEntry("CyviDor", "DownloadFileWithScan Started....", System.Diagnostics.EventLogEntryType.Information);

            using (PDFDownloader pdfDownloader = new PDFDownloader()) {                
                // Path.GetTempPath ends with a separator, so this yields a mixed path such as
                // "C:\Temp\/Sandbox/", which Windows accepts.
                var folder = GetTempFolder() + "/Sandbox/";
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // A fresh Guid per download keeps concurrent downloads from colliding, e.g.
                // "file<guid>.pdf".
                string sourceFile = Path.Combine(folder, "file" + Guid.NewGuid().ToString() + ".pdf");
                pdfDownloader.DownloadFile(name, sourceFile);

                //Scan whether the file has Malware
                WindowsDefenderService svc = new WindowsDefenderService();

                // Every scan failure surfaces as an HttpException with status 404. Only the
                // message tells a detection apart from a scan error.
                try
                {

                    svc.ScanFile(sourceFile);

                }
                catch (SecurityException)
                {
                     System.Diagnostics.EventLog.WriteEntry("CyviDor", "DownloadFileWithScan SecurityException", System.Diagnostics.EventLogEntryType.Information);

                    throw new System.Web.HttpException(404,"The downloaded file contains malware and cannot be accepted.");
                }
                catch (Exception ex)
                {
                    System.Diagnostics.EventLog.WriteEntry("CyviDor", "DownloadFileWithScan Exception ", System.Diagnostics.EventLogEntryType.Information);

                    throw new System.Web.HttpException(404, "Error scanning file: " + ex.Message);
                }

                //File is safe - move it if we got here

                string localFilePath = Path.Combine(GetTempFolder(), Path.GetFileName(sourceFile));
                // The scanned file moves out of Sandbox to the temp root under the same name, e.g.
                // ".../Sandbox/file<guid>.pdf" becomes ".../file<guid>.pdf".
                File.Move(sourceFile, localFilePath);

                // Verify the remote file was found.
                if (pdfDownloader.ResponseHeaders["content-type"].StartsWith("text/")) {
                    if (pdfDownloader.ResponseHeaders.HasKeys() && (!string.IsNullOrWhiteSpace(pdfDownloader.ResponseHeaders["Content-Disposition"]))) {
                        //This could be a PDF file delivered by the server for download.
                        var contentDispositionHeader = pdfDownloader.ResponseHeaders["Content-Disposition"];
                        // The match ignores case, so "attachment; filename=Report.PDF" is
                        // accepted.
                        if (!contentDispositionHeader.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains(".pdf")) {

                            System.Diagnostics.EventLog.WriteEntry("CyviDor", "DownloadFileWithScan -- The remote server returned an error: (404) Not Found", System.Diagnostics.EventLogEntryType.Information);

                            throw new System.Web.HttpException(404, "The remote server returned an error: (404) Not Found.");
                        }
                    } else {

                        System.Diagnostics.EventLog.WriteEntry("CyviDor", "DownloadFileWithScan -- The remote server returned an error: (404) Not Found", System.Diagnostics.EventLogEntryType.Information);


                        throw new System.Web.HttpException(404, "The remote server returned an error: (404) Not Found.");
                    }
                }


                // Handle compressed response.
                var encoding = pdfDownloader.ResponseHeaders["Content-Encoding"]?.ToLower();
                if (encoding != null) {
                    var localPath = localFilePath;
                    var encodedContent = File.ReadAllBytes(localPath);
                    // DecodeContent writes the decoded bytes elsewhere and returns the new path.
                    // The encoded copy is then deleted, so only the decoded file remains.
                    localFilePath = pdfDownloader.DecodeContent(encoding, encodedContent);

                    // Clean up our encoded file.
                    File.Delete(localPath);
                }                
                System.Diagnostics.EventLog.WriteEntry("CyviDor", "DownloadFileWithScan -- End", System.Diagnostics.EventLogEntryType.Information);
                ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DownloadFile", "Finish");
                return localFilePath;
            }
        }

        /// <summary>
        /// This matches DownloadFileWithScan but without the sandbox folder or the malware scan.
        /// The file is written straight into the temp root.
        /// </summary>
        protected string DownloadFile(string name) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DownloadFile", "Begin");
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | (System.Net.SecurityProtocolType)12288;
            using (PDFDownloader pdfDownloader = new PDFDownloader()) {
                // This relies on the temp path's trailing separator, e.g. "C:\Temp\" +
                // "file<guid>.pdf".
                var localFilePath = GetTempFolder() + "file" + Guid.NewGuid().ToString() + ".pdf";
                pdfDownloader.DownloadFile(name, localFilePath);

                // Verify the remote file was found.
                if (pdfDownloader.ResponseHeaders["content-type"].StartsWith("text/")) {
                    if (pdfDownloader.ResponseHeaders.HasKeys() && (!string.IsNullOrWhiteSpace(pdfDownloader.ResponseHeaders["Content-Disposition"]))) {
                        //This could be a PDF file delivered by the server for download.
                        var contentDispositionHeader = pdfDownloader.ResponseHeaders["Content-Disposition"];
                        if (!contentDispositionHeader.ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains(".pdf")) {
                            throw new System.Web.HttpException(404, "The remote server returned an error: (404) Not Found.");
                        }
                    } else {
                        throw new System.Web.HttpException(404, "The remote server returned an error: (404) Not Found.");
                    }
                }

                // Handle compressed response.
                var encoding = pdfDownloader.ResponseHeaders["Content-Encoding"]?.ToLower();
                if (encoding != null) {
                    var localPath = localFilePath;
                    var encodedContent = File.ReadAllBytes(localPath);
                    localFilePath = pdfDownloader.DecodeContent(encoding, encodedContent);

                    // Clean up our encoded file.
                    File.Delete(localPath);
                }

                ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DownloadFile", "Finish");
                return localFilePath;
            }
        }

        /// <summary>
        /// Displays and returns a customized view of the document represented by the passed file name
        /// </summary>
        /// <param name="name">Name or url of the PDF document to be loaded</param>
        /// <param name="logger">The logger used to log any events</param>
        /// <param name="modelBuildingConfig"> The model building configuration </param>        
        /// <returns>The customized view of the document being viewed by the user</returns>
        public IDoc DisplayDocument(string name, Logger logger, ModelBuildingConfig modelBuildingConfig = null) {
            // Returns null on any failure. The reason is left in Validator.Errors and the IsXFA,
            // IsCorrupt, IsProtected and IsTagged flags.
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Begin");
            string logGen = string.Empty;

            IDoc doc = null;
            IntegrityValidator validator = IntegrityValidator.GetInstance();
            Validator = validator;
            try {
                logGen += "Downloading file: " + name + "\n\r";
                if (name.StartsWith("http://") || name.StartsWith("https://")) name = DownloadFile(name);
                // Recorded even for local files, so Cleanup will delete a caller's own file too.
                pdfFileName = name;
                logGen += "Downloaded and saved as file: " + name + "\n\r";

                // 1. Get the file system.
                IntPtr asFileSys = ASLayer.ASGetDefaultUnicodeFileSys();
                // A zero file system is only logged here. The failure shows up later when the path
                // or open fails.
                if (asFileSys != IntPtr.Zero)
                    logGen += "File system retrieved.\n\r";
                else
                    logGen += "Invalid file system.\n\r";
                // 2. Get the file path in the file sys.
                IntPtr asPathName = IntPtr.Zero;
                asPathName = ASLayer.ASFileSysCreatePathName(asFileSys, ASLayer.ASAtomFromString("WinUnicodePath"), name, IntPtr.Zero);
                if (asPathName != IntPtr.Zero)
                    logGen += "Path created.\n\r";
                else
                    logGen += "Invalid path.\n\r";
                // Stored so that CloseDocument releases it, including when a later step fails.
                _asPathName = asPathName;
                // Passwords and logger must be on the validator before it inspects the document.
                validator.Passwords = Passwords;
                validator.ELogger = (object)logger as Logger;
                // 3. Open the pdf document.
                logGen += "Calling open document\n\r";
                IntPtr pDDoc = MyPDDocOpen(name, asPathName);
                if (pDDoc == IntPtr.Zero) {
                    logGen += "Document failed to open \n\r";
                    string tempString = InternalModelUtil.GetErrorStringFromErrorCode(
                        ASLayer.ASGetExceptionErrorCode());
                    tempString += "\n\rFile name: " + name;
                    // Open failures are classified by the library's error text. Text containing
                    // "XFA" marks the document as XFA, and anything else marks it corrupt.
                    if (tempString.Contains("XFA"))
                        Validator.IsXFA = true;
                    else
                        Validator.IsCorrupt = true;
                    // Errors is replaced, not appended, so earlier text on the shared validator is
                    // dropped.
                    Validator.Errors = logGen;
                    Validator.Errors += tempString;
                    ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Finish");
                    return null;
                }
                logGen += "Document opened.\n\r";
                IntPtr cosDoc = PDLayer.PDDocGetCosDoc(pDDoc);

                // 4. Validate and fix the document.
                try {
                    // only run validateandfix if we have enough rights and there is a tag tree
                    logGen += "Checking permissions\n\r";
                    // There are three tiers. Full rights validate and fix. Minimum rights only
                    // validate, so a tag tree is confirmed without modifying the file. Anything
                    // less marks the document protected and throws into the catch below.
                    if (validator.HasAllPermissions(pDDoc)) {
                        logGen += "Has all permissions\n\r";
                        validator.ValidateAndFixDocument(pDDoc, IntPtr.Zero, cosDoc, IntPtr.Zero, modelBuildingConfig);
                        logGen += "Validate and fix called\n\r";
                    }
                    // we may not have all the required permissions and it may not be valid/fixable 
                    // call validate but not fix to make sure the tag tree is there and the user can 
                    // at least edit the content
                    else if (validator.HasMinPermissions(pDDoc)) {
                        logGen += "Calling validate without fix\n\r";
                        validator.ValidDocumentWithoutFix(pDDoc, IntPtr.Zero, cosDoc, IntPtr.Zero);
                        logGen += "Validate without fix called\n\r";
                    } else {
                        //if we don't have enough permissions to modify the document we don't
                        //even bother to load it. 
                        logGen += "Does not have minimum permissions.\n\r";
                        validator.IsProtected = true;
                        validator.IsCorrupt = false;
                        validator.IsTagged = false;
                        throw new ModelException(CyviDor.Properties.Resources.EXCEPTION_UNMODIFIABLE);
                    }
                } catch (Exception exception) {

                    // The validator log is captured before ResetErrorLog clears it.
                    string tempLog = validator.GetLogString();
                    tempLog += logGen;
                    tempLog += exception.Message;
                    tempLog += exception.StackTrace;
                    Validator.Errors = tempLog;
                    if (logger != null)
                        logger.Log(Validator.Errors, EventLogEntryType.Information);
                    IntegrityValidator.ResetErrorLog(validator);
                                      
                    // An untagged document returns null without changing the flags the validator
                    // set.
                    if (exception.Message == CyviDor.Properties.Resources.EXCEPTION_UNTAGGED) {
                        ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Finish");
                        return null;
                    } else {
                        // A document without minimum rights fails this check, so the protected
                        // flags set above survive. Only documents that could be read are
                        // reclassified as corrupt.
                        if (validator.HasMinPermissions(pDDoc)) {
                            validator.IsCorrupt = true;
                            validator.IsProtected = false;
                            validator.IsTagged = false;
                        }
                        // this is actually a corrupt ar a non protected doc
                        // we don't want to modify
                        ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Finish");
                        return null;
                    }
                }

                if (logger != null)
                    logger.Log("Integrity Validator called for " + name, EventLogEntryType.Information);

                // An empty validator log leaves Errors untouched.
                string logString = validator.GetLogString();
                if (logString.Length > 0) {
                    Validator.Errors = logString;
                    IntegrityValidator.ResetErrorLog(validator);
                }
                if (logger != null) {
                    logger.Log("Opening document " + name, EventLogEntryType.Information);
                }
                // Reopen the document or the textruns are not generated.
                logGen += "Closing document\n\r";
                // The validator closes the first handle, so the reopen below replaces _pdDoc
                // rather than leaking it.
                validator.CloseDocument(asPathName);
                logGen += "Document closed, reopening\n\r";
                pDDoc = MyPDDocOpen(name, asPathName);

                // IsTagged is read as the validation step left it. A document that reopens but is
                // untagged builds no model and yields null.
                if (pDDoc != IntPtr.Zero && Validator.IsTagged) {
                    if (logger != null) {
                        logger.Log("Document " + name + " open, attempting to build model", EventLogEntryType.Information);
                    }
                    // 6. Build the model and assign the logical tree to the "model"                        

                    IInternalModel model = (IInternalModel)factory.CreateModel(IntPtr.Zero, IntPtr.Zero, asPathName, pDDoc);
                    try {
                        LoadModelFromAcrobat(model, modelBuildingConfig);
                    }catch (Exception exception) {
                        if (logger != null) {
                            logger.Log("An exception has been thrown while loading model. Document is corrupt. ", EventLogEntryType.Error);
                        }

                        // Return null if error has occurred while loading from Acrobat
                        doc = null;
                        Validator.Errors += "An exception has been thrown while loading model.Document is corrupt.\n" + exception.Message + "\n" + exception.StackTrace;
                        Validator.IsCorrupt = true;
                        Validator.IsTagged = false;
                        Validator.IsProtected = false;
                        ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Finish");
                        return doc;
                    }
                    if (logger != null) {
                        logger.Log("Model built..", EventLogEntryType.Information);
                    }

                    doc = model.GetDoc();
                } else if (pDDoc == IntPtr.Zero) {
                    string tempString = InternalModelUtil.GetErrorStringFromErrorCode(ASLayer.ASGetExceptionErrorCode());
                    Validator.Errors += tempString;
                    if (logger != null) {
                        logger.Log("Document " + name + " failed to open: " + tempString, EventLogEntryType.Information);
                    }
                } else if(!Validator.IsTagged) {
                    // No flag or error text is set for this case. The caller only sees a null
                    // result.
                    Console.WriteLine("Document " + name + " is Untagged.");
                }
            } catch (Exception exception) {
                // Any failure outside the validation block is reported as a corrupt document, and
                // the method returns null.
                if (logger != null) {
                    logger.Log("An exception has been thrown while loading model. Document is corrupt. ", EventLogEntryType.Error);
                }

                // Return null if error has occurred while loading from Acrobat
                doc = null;
                Validator.Errors += "An exception has been thrown while loading model.Document is corrupt.\n" + exception.Message + "\n" + exception.StackTrace;
                Validator.IsCorrupt = true;
                Validator.IsTagged = false;
                Validator.IsProtected = false;
            }catch {
                throw new Exception(logGen);
            }
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Finish");
            return doc;
        }

        public ModelElementFactoryType GetModelElementFactoryType() {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "GetModelElementFactoryType", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Loads the model from Acrobat.
        /// </summary>
        /// <param name="model">The model into which Acrobat's structure tree needs to be loaded</param>
        /// <param name="modelBuildingConfig">The model building configuration</param>        
        public void LoadModelFromAcrobat(IModel model, ModelBuildingConfig modelBuildingConfig = null) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "LoadModelFromAcrobat", "Begin");
            ((IInternalModel)model).LoadModelFromAcrobat(modelBuildingConfig);
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "LoadModelFromAcrobat", "Finish");
        }

        /// <summary>
        /// Loads the model from a previously built XML file
        /// </summary>
        /// <param name="model">The model to be loaded from the file</param>
        /// <param name="xmlFileName">The XML file that has the previously built model</param>
        public void ReLoadModelFromXmlFile(IModel model, string xmlFileName) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "ReLoadModelFromXmlFile", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Loads the model from a previously built XML string
        /// </summary>
        /// <param name="model">The model to be loaded from the string</param>
        /// <param name="xmlString">The XML string that has the previously built model</param>
        public void ReLoadModelFromXmlString(IModel model, string xmlString) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "ReLoadModelFromXmlString", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes out the XML form of the specified in-memory model to the file as specified by the writer.
        /// </summary>
        /// <param name="model">The model to be written into the XML</param>        
        /// <param name="xmlFileName">The file to which the model's XML form should be written to</param>
        public void WriteModel(IModel model, string xmlFileName) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "WriteModel", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes out the XML form of the specified in-memory model as string to the writer.
        /// </summary>
        /// <param name="model">The model to be written into the XML</param>
        /// <param name="stringWriter">The writer to which the model's XML form should be written to</param>
        public void WriteModel(IModel model, StringWriter stringWriter) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "WriteModel", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Discards the model. 
        /// </summary>
        /// <param name="model">The model that needs to be discarded</param>
        /// <returns>The 'PDDoc'</returns>
        public IntPtr DiscardModel(IModel model) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DiscardModel", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Apply the changes in the model, but doesn't save it out to Acrobat.
        /// </summary>
        /// <param name="model">The model whose changes need to be applied in Acrobat</param>
        /// <param name="changedElements">The changed elements in the model</param>
        /// <returns>'IList' of the files that have been changed in the model</returns>
        public IList ApplyModelChanges(IModel model, IDictionary changedElements) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "ApplyModelChanges", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// IsModelDirty is used to determine if the model is dirty and needs to be saved.
        /// </summary>
        /// <param name="model">The model whose changes are to be determined</param>
        /// <returns>'true' if the model has been dirty else returns 'false'</returns>
        public Boolean IsModelDirty(IModel model) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "IsModelDirty", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves the model back to the document in Acrobat.
        /// </summary>
        /// <param name="model">The model to be saved to the document</param>
        /// <param name="forceSave">
        /// Even if the model is not dirty, forceSave flag can cause a save to happen.
        /// 'true' : This forces the model to be saved even if the model is not dirty
        /// 'false': This does not force the model to be saved if the model is not dirty
        /// </param>
        /// <param name="fullSave">
        /// Apply partial or complete changes to the document, based on the fullSave flag
        /// 'true' : Changes are applied fully, saving all the structure tree elements back to the document
        /// 'false': Changes are applied partially, saving only the modified elements back to the document
        /// </param>
        /// <param name="structurallyChangedElements">The structurally changed elements in the model</param>
        /// <returns>'true' if the model has been saved else returns 'false'</returns>        
        public bool SaveModel(IModel model, bool forceSave, bool fullSave, IDictionary structurallyChangedElements) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "SaveModel", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves the model to a new PDF file, or overwrite the original PDF
        /// </summary>
        /// <param name="model">The model to be saved to the new path</param>
        /// <param name="path">The new path for the PDF file or null to save to the same PDF</param>
        /// <param name="forceSave">
        /// Even if the model is not dirty, forceSave flag can cause a save to happen.
        /// 'true' : This forces the model to be saved even if the model is not dirty
        /// 'false': This does not force the model to be saved if the model is not dirty
        /// </param>
        /// <param name="fullSave">
        /// Apply partial or complete changes to the document, based on the fullSave flag
        /// 'true' : Changes are applied fully, saving all the structure tree elements back to the document
        /// 'false': Changes are applied partially, saving only the modified elements back to the document
        /// </param>
        /// <param name="structurallyChangedElements">The structurally changed elements in the model</param>
        /// <returns>'true' if the model has been saved else returns 'false'</returns>
        public bool SaveModel(IModel model, string path, bool forceSave, bool fullSave, IDictionary
            structurallyChangedElements) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "SaveModel", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Updates the bounding boxes of the split text run parts after the original text run's bounding box 
        /// has changed from a mere text-edit.
        /// </summary>
        /// <param name="model">The model whose split text run part bounding boxes need to be updated</param>
        /// <param name="splitTextRunChanges">Indicates the mapping between the text runs which have been changed and the 
        /// split text run parts</param>
        public void UpdateSplitTextRunPartsBBoxes(IModel model, IDictionary splitTextRunChanges) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "UpdateSplitTextRunPartsBBoxes", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Displays and returns a customized view of the document represented by the passed file name
        /// To be deprecated in the future.
        /// </summary>
        /// <param name="pluginExtension">The plugin extension for clarity</param>
        /// <param name="viewDocHandle">The view doc handle for the view doc that is being used</param>
        /// <param name="pahtFile">The path of the file as an ASPath</param>
        /// <param name="modelBuildingConfig"> The model building configuration </param>
        /// <returns>The customized view of the document being viewed by the user</returns>
        public IDoc DisplayDocument(IntPtr pluginExtension, IntPtr viewDocHandle, IntPtr pahtFile, ModelBuildingConfig
            modelBuildingConfig = null) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// When clicks are applied in the properties tab, the document needs to be made available in the 
        /// view doc. This method enables this functionality. To be deprecated in the future
        /// </summary>
        /// <param name="asPathName">The path of the file as an ASPath</param>
        public void OpenDocumentInAcrobat(IntPtr asPathName) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "OpenDocumentInAcrobat", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Used for the Java model building.  The new PDDoc is passed in.  
        /// Starts with a completely clean PDDoc.
        /// </summary>
        /// <param name="asPathName">The path of the file as an ASPath</param>
        /// <param name="releasePath">
        /// Should the 'asPathName' be released while opening a new PDDoc
        /// 'true' : asPathName param should be released while opening a new PDDoc
        /// 'false': asPathName param is being used while opening a new PDDoc(Brand New Path)
        /// </param>
        public void OpenDocumentInAcrobat(IntPtr asPathName, bool releasePath) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "OpenDocumentInAcrobat", "Begin");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Displays and returns a customized view of the document represented by the passed file name
        /// To be deprecated in the future.
        /// </summary>
        /// <param name="name">Name or url of the PDF documet to be loaded</param>
        /// <param name="modelBuildingConfig"> The model building configuration </param>
        /// <returns>The customized view of the document being viewed by the user</returns>        
        public IDoc DisplayDocument(string name, ModelBuildingConfig modelBuildingConfig = null) {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "DisplayDocument", "Finish");
            // The cast pins the call to the logger overload with no logger.
            return DisplayDocument(name, (Logger)null, modelBuildingConfig);
        }

        #region Other interface methods

        /// <summary>
        /// Gets the temp folder used to store documents while processing is happening
        /// </summary>
        /// <returns>The temp folder location</returns>
        public string GetTempFolder() {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "GetTempFolder", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "GetTempFolder", "Finish");

            // The returned path ends with a directory separator. The download methods append file
            // names to it directly.
            return Path.GetTempPath();
        }

        public void Cleanup() {
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "Cleanup", "Begin");
            try {
                // Delete failures are ignored, so Cleanup never throws.
                if (File.Exists(pdfFileName))
                    File.Delete(pdfFileName);
            } catch {
            }
            ActionLogger.GetInstance.Log("CyviDor", "PDFLibraryModelHandler", "Cleanup", "Finish");
        }

        #endregion


        /// <summary>
        /// Unlike DisplayDocument, this stops at the first invalid handle and never downloads.
        /// Every failure path returns null with the reason in Validator.
        /// </summary>
        public IDoc OpenDocument(string fileName, bool runValidator, ModelBuildingConfig modelBuildingConfig = null) {
            try {
                Validator = IntegrityValidator.GetInstance();
                // 1. Get the file system.
                IntPtr asFileSys = ASLayer.ASGetDefaultUnicodeFileSys();

                    if (asFileSys == IntPtr.Zero) {
                        Validator.Errors = "Invalid file system.";
                        return null;
                    }

                // 2. Get the file path in the file sys.
                IntPtr asPathName = ASLayer.ASFileSysCreatePathName(asFileSys, 
                                        ASLayer.ASAtomFromString("WinUnicodePath"), fileName, IntPtr.Zero);

                    if (asPathName == IntPtr.Zero) {
                        Validator.Errors = "Invalid path.";
                        return null;
                    }

                // 3. Open the pdf document.
                IntPtr pdDoc = MyPDDocOpen(fileName, asPathName);

                if (pdDoc == IntPtr.Zero) {
                    HandlePDDocOpenFailure();
                    return null;
                }

                // 4. Run the Integrity Validator if necessary.
                if (runValidator) {
                    // On success the validator has closed the document, so it must be reopened
                    // before the model is built.
                    if (!HandleDocumentValidation(ref pdDoc, asPathName, modelBuildingConfig)) {
                        return null;
                    }
                    pdDoc = MyPDDocOpen(fileName, asPathName);
                    if (pdDoc == IntPtr.Zero) {
                        HandlePDDocOpenFailure();
                        return null;
                    }
                }

                // 5. Build the model.
                IInternalModel model = (IInternalModel)factory.CreateModel(IntPtr.Zero, IntPtr.Zero, asPathName, pdDoc);
                // An exception from model building is caught below and marks the document corrupt.
                LoadModelFromAcrobat(model, modelBuildingConfig);

                // return the logical document tree from the built model.
                return model.GetDoc();
            } catch (Exception ex) {
                HandleException(ex);
                return null;
            }
        }

        private void HandlePDDocOpenFailure() {
            // This replaces Errors with the library's text for the last error code. "XFA" in that
            // text selects IsXFA over IsCorrupt.
            Validator.Errors = InternalModelUtil.GetErrorStringFromErrorCode(ASLayer.ASGetExceptionErrorCode());
            if (Validator.Errors.Contains("XFA"))
                Validator.IsXFA = true;
            else
                Validator.IsCorrupt = true;
        }

        private void HandleException(Exception e) {
            // The message is prefixed and the stack trace is appended, e.g. "Document is
            // corrupt:<message>\n<trace>".
            Validator.Errors = "Document is corrupt:" + e.Message + "\n" + e.StackTrace;
            Validator.IsCorrupt = true;
        }

        /// <summary>
        /// Only full permissions pass. There is no validate-only tier as in DisplayDocument. On
        /// failure the document is not closed here and false is returned.
        /// </summary>
        private bool HandleDocumentValidation(ref IntPtr pdDoc, IntPtr asPathName, ModelBuildingConfig modelBuildingConfig = null) {
            try {
                IntPtr cosDoc = PDLayer.PDDocGetCosDoc(pdDoc);
                if (Validator.HasAllPermissions(pdDoc)) {
                    Validator.ValidateAndFixDocument(pdDoc, IntPtr.Zero, cosDoc, IntPtr.Zero, modelBuildingConfig);
                    // IsTagged is forced true after a successful fix.
                    Validator.IsTagged = true;
                } else {
                    HandleValidationException(new ModelException(CyviDor.Properties.Resources.EXCEPTION_UNMODIFIABLE));
                    return false;
                }
            } catch (Exception ex) {
                HandleValidationException(ex);
                return false;
            }
            // The validator closes the document, which is why the caller reopens it.
            Validator.CloseDocument(asPathName);
            return true;
        }

        /// <summary>
        /// The cause is identified by exact message match against the resource strings. Errors
        /// keeps only the message, without a stack trace.
        /// </summary>
        private void HandleValidationException(Exception ex) {
            Validator.Errors = ex.Message;
            IntegrityValidator.ResetErrorLog(Validator);

            // Unmodifiable means protected. Untagged clears all three flags. Any other message
            // marks the document corrupt.
            if (ex.Message == CyviDor.Properties.Resources.EXCEPTION_UNMODIFIABLE) {
                Validator.IsProtected = true;
                Validator.IsTagged = false;
                Validator.IsCorrupt = false;
            } else if (ex.Message == CyviDor.Properties.Resources.EXCEPTION_UNTAGGED) {
                Validator.IsProtected = false;
                Validator.IsTagged = false;
                Validator.IsCorrupt = false;
            } else {
                Validator.IsProtected = false;
                Validator.IsTagged = false;
                Validator.IsCorrupt = true;
            }
        }
    }
}
