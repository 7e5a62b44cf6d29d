/*
 * Exposes static entry points that a native Acrobat plugin calls through stdcall exports, and
 * bridges them to managed tools and to a service object hosted in a second AppDomain. Init,
 * IndirectInit and AIRemediation build that domain in the shared field ad2, create the service in
 * it and keep its IService view in mbrt. SelectionChanged and PageViewChanged forward host events
 * to mbrt, and Unload tears down ad2. The document exports take the active document, run one tool
 * on it and then offer a save dialog that writes the result with PDDocSaveEx. On failure, every
 * export logs through mbrt when it is set and otherwise shows a message box, and each returns a
 * fixed value rather than an error code.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using RGiesecke.DllExport;

namespace GarsaNex.LanteTro.PDF.Loader
{
    /// <summary>
    /// All exported entry points are static except IndirectInit. They share the static fields ad2
    /// and mbrt, which link the domain-building exports, the event exports and Unload.
    /// </summary>
    public class UnmanagedExports
    {
        //Name of the product
        const string PRODUCT = "CommonLook PDF";

        //Name of the main module dll
        const string PRODCUTUIDLL = "GarsaNex.LanteTro.PDF.UI";

        //Name of the Remediation module dll
        const string PRODUCTREMDLL = "AIRemediation";

        //main module instance
        static CyviDor.Model.IService mbrt = null;

        //app domain
        static System.AppDomain ad2 = null;

        //Adding an event to catch any exceptions in the C++ unmanaged code
        [DllImport("kernel32")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern Int32 SetUnhandledExceptionFilter(Callback cb);

        //Singleton for Unmanaged exports
        public static readonly UnmanagedExports _Loader = new UnmanagedExports();
        /// <summary>
        /// The constructor is private, and its only caller is the _Loader field initializer, so the
        /// two current-domain handlers are attached once when the type's static fields are
        /// initialized.
        /// </summary>
        private UnmanagedExports()
        {   
            // This lets a dependency that is missing from the normal probing path be found by file
            // name in the folder that holds this assembly (see CurrentDomain_AssemblyResolve).
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            // This handler only logs the crash message. It does not stop the runtime from
            // terminating the process.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        /// <summary>
        /// This is the shape of a native top-level exception filter: it receives a pointer to the
        /// exception information and returns a disposition code to the OS.
        /// </summary>
        private delegate UInt32 Callback(System.IntPtr ptrToExceptionInfo);

        /// <summary>
        /// Main initializer of the PDF tools application.
        /// This will create a system.AppDomain, Instantiate main class and function
        /// </summary>
        /// <param name="pluginExtension">Plugin extension created and manages by the Acrobat SDK with the lowlevel API</param>
        /// <returns></returns>
        [DllExport("Init", CallingConvention.StdCall)]
        private static int Init(IntPtr pluginExtension, bool isProtectMode)
        {
            // Init is the main entry point. It may warn about protected mode, installs a native
            // exception filter, builds ad2 rooted in the PRODUCT subfolder, creates the service
            // there and hands it the plugin extension pointer.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Begin");
            //Don't even go further if user specified to, could result in crash
            if (isProtectMode)
            {
                // The warning appears only when the host reports protected mode.
                string message = "Adobe Acrobat's Protected mode has been detected, as a result, certain features will be limited. For more information, please visit the ";
                string caption = "Commonlook PDF";
                var icon = MessageBoxIcon.Warning;
                // CustomMessageBox returns a WinForms DialogResult. Only Cancel aborts, returning
                // 0 before any domain is created; any other result continues loading.
                var result = CustomMessageBox.Show(message, caption, CustomMessageBox.MessageBoxIcon.Warning);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return 0;
                }
            }
            try
            {
                //catch any unmanaged exceptions 
                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Setting unhandled exception filter");
                // The filter logs and returns 1, which is EXCEPTION_EXECUTE_HANDLER for
                // SetUnhandledExceptionFilter. The OS then ends the process without its default
                // error dialog.
                SetUnhandledExceptionFilter(delegate (System.IntPtr ptrToExceptionInfo)
                {
                    var exCode = "0x" + Marshal.GetExceptionCode().ToString("x2");
                    LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Exception thrown!");
                    return 1;
                });

                //Create the appDomain
                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Unhandled exception filter set, creating an AppDomainSetup");
                // The new domain's ApplicationBase and PrivateBinPath both point at the PRODUCT
                // folder under this domain's base, so assemblies created in ad2 are probed there.
                // For example, a base of C:\Plugins\ gives C:\Plugins\ followed by the PRODUCT
                // name.
                AppDomainSetup domainSetup = new AppDomainSetup();
                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Setting ApplicationBase to " + System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, PRODUCT));
                domainSetup.ApplicationBase = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, PRODUCT);

                //Create the privatepath
                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Setting PrivatePath to " + System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, PRODUCT));
                domainSetup.PrivateBinPath = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, PRODUCT);
                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Creating Domain");
                // The new domain is given a copy of the current domain's security evidence, and
                // the same setup is used for both paths.
                ad2 = AppDomain.CreateDomain("ad2", new System.Security.Policy.Evidence(AppDomain.CurrentDomain.Evidence), domainSetup);

                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Domain created value is " + (ad2 == null ? "null" : " not null"));

                //Instanitate the main object
                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Create instance: " + PRODCUTUIDLL + " " + PRODCUTUIDLL + " .Loader");
                // CreateInstanceAndUnwrap loads the assembly named PRODCUTUIDLL inside ad2 and
                // creates its type PRODCUTUIDLL + ".Loader". The result is used only through
                // IService.
                mbrt = (CyviDor.Model.IService)ad2.CreateInstanceAndUnwrap(PRODCUTUIDLL, PRODCUTUIDLL + ".Loader");
                //Load the startup
                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Done.. Loading..");
                
                // Load receives the raw plugin extension pointer. If it throws, mbrt is already
                // set, so the catch logs through the service instead of showing a message box.
                mbrt.Load(pluginExtension);
             }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block runs whether Load succeeded or threw. After Init returns, mbrt
                // is null while ad2 stays alive until Unload.
                if (mbrt != null)
                    GC.SuppressFinalize(mbrt);
                mbrt = null;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Finish");
            // Init returns 0 on every path, whether it succeeded, failed or the user cancelled, so
            // the host cannot tell these outcomes apart from the return value.
            return 0;
        }

        /// <summary>
        /// Occurs when the Acrobat Document is closing.
        /// </summary>
        /// <param name="pluginExtension">Downloaded Acrobat Sdk</param>
        /// <returns></returns>
        [DllExport("DeleteAndValidateIntegrity", CallingConvention.StdCall)]
        private static int DeleteAndValidateIntegrity(IntPtr pluginExtension)
        {
            // This export passes the extension pointer straight to IntegrityValidator in the
            // current domain. It uses mbrt only to decide how an error is reported.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "DeleteAndValidateIntegrity", "Begin");
            try
            {
                AppDomainSetup domainSetup = new AppDomainSetup();
                domainSetup.ApplicationBase = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, PRODUCT);
                domainSetup.PrivateBinPath = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, PRODUCT);
               
                // Any exception from the validator is caught below, and the export still logs
                // Finish and returns 0.
                CyviDor.Acrobat.StructureValidator.IntegrityValidator.DeleteAndValidateIntegrity(pluginExtension);
            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "DeleteAndValidateIntegrity", "Finish");
            return 0;
        }

        /// <summary>
        /// Validates the integrity of the PDF
        /// </summary>
        /// <param name="pluginExtension">Downloaded Acrobat Sdk</param>
        /// <returns></returns>
        [DllExport("ValidateIntegrity", CallingConvention.StdCall)]
        private static int ValidateIntegrity(IntPtr pluginExtension)
        {
            // ValidateIntegrity follows the same pattern as DeleteAndValidateIntegrity: a single
            // validator call in the current domain, error routing through mbrt or a message box,
            // and a constant 0.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "ValidateIntegrity", "Begin");
            try
            {
                CyviDor.Acrobat.StructureValidator.IntegrityValidator.ValidateIntegrity(pluginExtension);
            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "ValidateIntegrity", "Finish");
            return 0;
        }

        [DllExport("InsertSpaces", CallingConvention.StdCall)]
        private static int InsertSpaces(IntPtr pluginExtension)
        {
            // The sequence is: take the front document, read its file path as display text, insert
            // spaces with SpaceInserter, show any collected errors, then let the user pick a save
            // path and save pdDoc there.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "InsertSpaces", "Begin");
            try
            {
                // The tools and the save both work on the PD-level document behind the front
                // document view.
                IntPtr avActiveDoc = CyviDor.Acrobat.Sdk.Functions.AVLayer.AVAppGetActiveDoc();
                IntPtr pdDoc = CyviDor.Acrobat.Sdk.Functions.AVLayer.AVDocGetPDDoc(avActiveDoc);
                
                IntPtr file = CyviDor.Acrobat.Sdk.Functions.PDLayer.PDDocGetFile(pdDoc);
                // If the document has no ASFile, the export returns 0 without running the tool or
                // showing a dialog.
                if (file == IntPtr.Zero)
                {
                    return 0;
                }

                // ASFileAcquirePathName yields a path object that must be released. It is released
                // once its display text has been copied out.
                IntPtr fileNamePtr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileAcquirePathName(file);
                if (fileNamePtr == IntPtr.Zero)
                {
                    return 0;
                }

                // A new ASText is filled from the path name and read as UTF-16. PtrToStringUni
                // copies it into a managed string, so filename stays valid after the path and the
                // ASText are freed on the next lines.
                IntPtr path = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextNew();
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysDisplayASTextFromPath(IntPtr.Zero, fileNamePtr, path);
                IntPtr ptr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextGetUnicode(path);
                string filename = Marshal.PtrToStringUni(ptr);
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysReleasePath(IntPtr.Zero, fileNamePtr);
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextDestroy(path);
                // The tool is run on pdDoc directly. Problems are collected in its _errors buffer,
                // which is read after the run.
                ExternalTools.SpaceInserter spaceInserter = new ExternalTools.SpaceInserter(true /*saveFile*/);
                spaceInserter.InsertSpacesAtEndOfLines(pdDoc);

                // When errors were collected, they are shown with an error icon, but the flow
                // still continues to the save dialog.
                string errors = spaceInserter._errors.ToString();
                if(!String.IsNullOrWhiteSpace(errors))
                    System.Windows.Forms.MessageBox.Show(errors, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);


                // The dialog opens with the current file's path as the suggested name. filename is
                // then cleared, so any result other than OK leaves it empty and skips the save.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.FileName = filename;
                saveFileDialog.Filter = "PDF files|*.pdf";
                filename = string.Empty;
                
                    DialogResult result = saveFileDialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                        filename = saveFileDialog.FileName;

                    if (!String.IsNullOrWhiteSpace(filename))
                    {
                        IntPtr fileSystemDefault = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASGetDefaultUnicodeFileSys();
                        // The chosen path is converted into a path object on the default Unicode
                        // file system, using the WinUnicodePath atom so the dialog's UTF-16 string
                        // is read as a Windows Unicode path.
                        fileNamePtr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysCreatePathName(fileSystemDefault, CyviDor.Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("WinUnicodePath"), filename, IntPtr.Zero);
                        // A return of 0 from PDDocSaveEx is treated as failure and shown to the
                        // user. A successful save produces no message.
                        if (CyviDor.Acrobat.Sdk.Functions.PDLayer.PDDocSaveEx(pdDoc, 37, fileNamePtr, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Failed to save document.", PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "InsertSpaces", "Finish");
            // The export returns 0 whether the tool ran, the save was skipped or an exception was
            // caught.
            return 0;
        }

        [DllExport("EmbedFonts", CallingConvention.StdCall)]
        private static int EmbedFonts(IntPtr pluginExtension)
        {
            // EmbedFonts follows the same flow as InsertSpaces, with FontEmbedder as the tool. The
            // only difference is that collected errors are shown with a warning icon.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "EmbedFonts", "Begin");
            try
            {
                IntPtr avActiveDoc = CyviDor.Acrobat.Sdk.Functions.AVLayer.AVAppGetActiveDoc();
                IntPtr pdDoc = CyviDor.Acrobat.Sdk.Functions.AVLayer.AVDocGetPDDoc(avActiveDoc);
                
                IntPtr file = CyviDor.Acrobat.Sdk.Functions.PDLayer.PDDocGetFile(pdDoc);
                if (file == IntPtr.Zero)
                {
                    return 0;
                }

                IntPtr fileNamePtr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileAcquirePathName(file);
                if (fileNamePtr == IntPtr.Zero)
                {
                    return 0;
                }

                IntPtr path = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextNew();
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysDisplayASTextFromPath(IntPtr.Zero, fileNamePtr, path);
                IntPtr ptr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextGetUnicode(path);
                string filename = Marshal.PtrToStringUni(ptr);
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysReleasePath(IntPtr.Zero, fileNamePtr);
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextDestroy(path);
                // FontEmbedder takes no constructor arguments and works on pdDoc in place.
                // Messages are gathered in _errors rather than thrown.
                ExternalTools.FontEmbedder fontEmbedder = new ExternalTools.FontEmbedder();
                fontEmbedder.EmbedFonts(pdDoc);

                string errors = fontEmbedder._errors.ToString();
                if (!String.IsNullOrWhiteSpace(errors))
                    System.Windows.Forms.MessageBox.Show(errors, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.FileName = filename;
                saveFileDialog.Filter = "PDF files|*.pdf";
                filename = string.Empty;

                // As in InsertSpaces, only an OK result keeps a path, so cancelling leaves the
                // document unsaved under a new name.
                DialogResult result = saveFileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                    filename = saveFileDialog.FileName;

                if (!String.IsNullOrWhiteSpace(filename))
                {
                    IntPtr fileSystemDefault = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASGetDefaultUnicodeFileSys();
                    fileNamePtr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysCreatePathName(fileSystemDefault, CyviDor.Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("WinUnicodePath"), filename, IntPtr.Zero);
                    // Save failure is reported the same way as in InsertSpaces, with the same
                    // flags value passed unchanged.
                    if (CyviDor.Acrobat.Sdk.Functions.PDLayer.PDDocSaveEx(pdDoc, 37, fileNamePtr, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Failed to save document.", PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "EmbedFonts", "Finish");
            return 0;
        }

        #region FlattenDocument
        [DllExport("FlattenDocument", CallingConvention.StdCall)]
        private static int FlattenDocument(IntPtr pluginExtension)
        {
            // FlattenDocument follows the same flow as InsertSpaces, with DocumentFlattener as the
            // tool. That tool reports success as a bool and returns messages through a ref string.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "FlattenDocument", "Begin");
            try
            {
                IntPtr avActiveDoc = CyviDor.Acrobat.Sdk.Functions.AVLayer.AVAppGetActiveDoc();
                IntPtr pdDoc = CyviDor.Acrobat.Sdk.Functions.AVLayer.AVDocGetPDDoc(avActiveDoc);

                IntPtr file = CyviDor.Acrobat.Sdk.Functions.PDLayer.PDDocGetFile(pdDoc);
                if (file == IntPtr.Zero)
                {
                    return 0;
                }

                IntPtr fileNamePtr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileAcquirePathName(file);
                if (fileNamePtr == IntPtr.Zero)
                {
                    return 0;
                }

                IntPtr path = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextNew();
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysDisplayASTextFromPath(IntPtr.Zero, fileNamePtr, path);
                IntPtr ptr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextGetUnicode(path);
                string filename = Marshal.PtrToStringUni(ptr);
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysReleasePath(IntPtr.Zero, fileNamePtr);
                CyviDor.Acrobat.Sdk.Functions.ASLayer.ASTextDestroy(path);
                ExternalTools.DocumentFlattener flattener = new ExternalTools.DocumentFlattener();
                string errorMessages = string.Empty;
                // Both flattening options are passed as false. errorMessages starts empty, and the
                // flattener may fill it through the ref parameter.
                bool success = flattener.FlattenDocument(pdDoc, false /*flattenNonNavigationLinks*/, false/*flattenStructureElementsWithLinks*/, ref errorMessages);
                // Messages are shown only when flattening fails and the text is not blank. The
                // save dialog follows in every case, including failure.
                if (success == false)
                {
                    if (!String.IsNullOrWhiteSpace(errorMessages))
                        System.Windows.Forms.MessageBox.Show(errorMessages, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.FileName = filename;
                saveFileDialog.Filter = "PDF files|*.pdf";
                filename = string.Empty;

                // An empty or whitespace path after the dialog skips the save step entirely.
                DialogResult result = saveFileDialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                    filename = saveFileDialog.FileName;

                if (!String.IsNullOrWhiteSpace(filename))
                {
                    IntPtr fileSystemDefault = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASGetDefaultUnicodeFileSys();
                    fileNamePtr = CyviDor.Acrobat.Sdk.Functions.ASLayer.ASFileSysCreatePathName(fileSystemDefault, CyviDor.Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("WinUnicodePath"), filename, IntPtr.Zero);
                    // A return of 0 from PDDocSaveEx is reported as a failed save, as in the other
                    // document exports.
                    if (CyviDor.Acrobat.Sdk.Functions.PDLayer.PDDocSaveEx(pdDoc, 37, fileNamePtr, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Failed to save document.", PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "FlattenDocument", "Finish");
            return 0;
        }
        #endregion
        #region Unload
        [DllExport("Unload", CallingConvention.StdCall)]
        private static int Unload()
        {
            // Unload discards ad2 together with everything loaded in it, resets both shared fields
            // and then forces a full collection.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Unload", "Begin");
            try
            {
                // If ad2 is already null, no domain is unloaded, and the fields are still reset.
                if (ad2 != null)
                    AppDomain.Unload(ad2);
                // If AppDomain.Unload throws, these resets are skipped, and the catch block still
                // sees the previous mbrt.
                ad2 = null;
                mbrt = null;
                //clean memory
                System.GC.Collect();
                // Waiting for finalizers after the collection lets the finalizers it queued finish
                // before the COM cleanup on the next line.
                System.GC.WaitForPendingFinalizers();
                // This releases runtime callable wrappers that are no longer used in the current
                // context.
                Marshal.CleanupUnusedObjectsInCurrentContext();
                
            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Unload", "Finish");
            return 0;
        }
        #endregion

        #region SelectionChanged
        [DllExport("SelectionChanged", CallingConvention.StdCall)]
        public static int SelectionChanged(IntPtr avPageView, int selectionPageNum, CyviDor.Acrobat.Sdk.Structs.ASFixedRect asFixedRect)
        {
            // SelectionChanged forwards the page view, page number and selection rectangle to the
            // service unchanged. When mbrt is null, it only logs and returns 0.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "SelectionChanged", "Begin");
            try
            {
                // A null mbrt means no service is available to forward to. This is the case after
                // Unload, and before any export has left the field set.
                if (mbrt != null)
                {
                    mbrt.SelectionChanged(avPageView, selectionPageNum, asFixedRect);
                }
            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "SelectionChanged", "Finish");

            return 0;

        }
        #endregion

        #region PageViewChanged
        [DllExport("PageViewChanged", CallingConvention.StdCall)]
        private static int PageViewChanged(int changeFlags)
        {
            // PageViewChanged passes changeFlags to the service unchanged when mbrt is set.
            // Otherwise the call has no effect beyond logging.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "PageViewChanged", "Begin");
            try
            {
                if (mbrt != null)
                {
                    mbrt.PageViewChanged(changeFlags);
                }
            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "PageViewChanged", "Finish");
            return 0;
        }
        #endregion

        #region CheckforUpdates
        /// <summary>
        /// Checks for Updates
        /// This is a loader for the main code to check for updates. Used for Manual check for updates
        /// </summary>
        /// <param name="pluginExtension">Plugin Extension for Acrobat 9SDK's AVPlugins and Low Level AVPlugins</param>
        /// <returns>integer 1 (Cannot return a non number due to unmanaged code)</returns>
        [DllExport("CheckUpdates", CallingConvention.StdCall)]
        public static int CheckUpdates(IntPtr pluginExtension)
        {
            // This installs the same logging filter as Init. SetUnhandledExceptionFilter keeps a
            // single top-level filter, so this call replaces whichever filter was set before.
            SetUnhandledExceptionFilter(delegate (System.IntPtr ptrToExceptionInfo)
            {
                var exCode = "0x" + Marshal.GetExceptionCode().ToString("x2");
                LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "CheckUpdates", "Exception thrown!");
                return 1;
            });

            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "CheckUpdates", "Begin");

            // setAppDomainSetup runs before the update window is created, on the calling thread.
            setAppDomainSetup();

            //Create a memory slot for the window
            GarsaNex.LanteTro.CLUpdateChecker.CheckUpdatesProgressBar window = null;

            try
            {

                // The progress window is created and shown modally on its own thread. The variable
                // window is captured so the catch below can see it.
                System.Threading.Thread t = new Thread(new ThreadStart(delegate ()
                {
                    //Window created
                    window = new GarsaNex.LanteTro.CLUpdateChecker.CheckUpdatesProgressBar(true);
                    window.ShowDialog();
                }));

                // The new thread must be STA before Start, because windows and their modal dialogs
                // require a single-threaded apartment.
                t.SetApartmentState(ApartmentState.STA);

                //Start thread
                t.Start();

                //Wait for thread to finish
                t.Join();


            }
            catch (Exception ex)
            {
                //A message box pop up appears with the error message in it
                System.Windows.Forms.MessageBox.Show(ex.Message, "CommonLook Update Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exceptions thrown inside the thread delegate do not reach this catch. It only
                // sees failures from creating, starting or joining the thread.
                if (window != null)
                    window.Close();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "CheckUpdates", "Finish");
            // The export returns 1 on every path, success or failure.
            return 1;
        }
        #endregion

        #region AutomaticCheckforUpdates
        /// <summary>
        /// Checks for Updates
        /// This is a loader for the main code to check for updates. Used for Automatic check for updates
        /// </summary>
        /// <param name="pluginExtension">Plugin Extension for Acrobat 9SDK's AVPlugins and Low Level AVPlugins</param>
        /// <returns>integer 1 (Cannot return a non number due to unmanaged code)</returns>
        [DllExport("AutomaticCheckUpdates", CallingConvention.StdCall)]
        public static int AutomaticCheckUpdates(IntPtr pluginExtension)
        {
            // Unlike CheckUpdates, this export installs no exception filter and does not wait for
            // the worker thread.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "AutomaticCheckUpdates", "Begin");

            setAppDomainSetup();

            //Create a memory slot for the window
            GarsaNex.LanteTro.CLUpdateChecker.CheckUpdatesProgressBar window = null;

            try
            {

                // The worker thread only constructs the progress window, passing false, and does
                // not call ShowDialog. Any constructor failure is handled on that thread.
                System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(delegate ()
                {
                    try
                    {
                        //Window created
                        window = new GarsaNex.LanteTro.CLUpdateChecker.CheckUpdatesProgressBar(false);
                    }
                    catch (Exception ex)
                    {
                        //A message box pop up appears with the error message in it
                        System.Windows.Forms.MessageBox.Show(ex.Message, "CommonLook Update Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // window is still null if the constructor threw, so Close runs only if
                        // window was already assigned by an earlier call.
                        if (window != null)
                            window.Close();
                    }
                }));
                //Start thread
                t.IsBackground = true;
                // The thread is marked background so it does not keep the process alive, and it is
                // set to STA for the window it creates.
                t.SetApartmentState(ApartmentState.STA);
                // This turns off the runtime's automatic cleanup of runtime callable wrappers for
                // this thread.
                t.DisableComObjectEagerCleanup();
                // Start returns at once. The export logs Finish and returns 1 while the thread may
                // still be running.
                t.Start();
            }
            catch (Exception ex)
            {
                //A message box pop up appears with the error message in it
                System.Windows.Forms.MessageBox.Show(ex.Message, "CommonLook Update Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (window != null)
                    window.Close();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "AutomaticCheckUpdates", "Finish");
            // The export returns 1 as in CheckUpdates, independent of whether the window was
            // created.
            return 1;
        }
        #endregion
        #region Init Indirect
        [DllExport("IndirectInit", CallingConvention.StdCall)]
        public int IndirectInit(IntPtr pluginExtension)
        {
            // IndirectInit differs from Init in three ways: ad2 uses the current base itself
            // rather than the PRODUCT subfolder, the assembly resolver is also attached to ad2,
            // and mbrt is kept after Load so the forwarding exports can reach it.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "IndirectInit", "Begin");
            try
            {
                AppDomainSetup domainSetup = new AppDomainSetup();
                domainSetup.ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                domainSetup.PrivateBinPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

                ad2 = AppDomain.CreateDomain("ad2", new System.Security.Policy.Evidence(AppDomain.CurrentDomain.Evidence), domainSetup);
                // The same folder-based resolver used for the current domain is added to ad2's
                // AssemblyResolve event.
                ad2.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                mbrt = (CyviDor.Model.IService)ad2.CreateInstanceAndUnwrap(PRODCUTUIDLL, PRODCUTUIDLL + ".Loader");
                // No finally block clears mbrt here, so a successful Load leaves the service
                // available to SelectionChanged and PageViewChanged.
                mbrt.Load(pluginExtension);
            }
            catch (Exception ex)
            {
                //Checks to see if mbrt is null
                //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                if (mbrt != null)
                    mbrt.LogError(ex, true);
                else
                    System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "IndirectInit", "Finish");
            return 0;
        }
        #endregion

        #region AIRemediation

        #region AIRemediation
        [DllExport("AIRemediation", CallingConvention.StdCall)]
        public static int AIRemediation(IntPtr pluginExtension)
        {
            // AIRemediation first shows a modal remediation window. Only when its shared view
            // model reports a converted document does it build ad2 and load the service, leaving
            // mbrt set.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", PRODUCTREMDLL, "Begin");
            try
            {
                AppDomainSetup domainSetup = new AppDomainSetup();
                domainSetup.ApplicationBase = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, PRODUCT);
                domainSetup.PrivateBinPath = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, PRODUCT);

                // global:: is needed because, inside this class, the simple name AIRemediation
                // refers to this method rather than to the namespace of the same name.
                global::AIRemediation.AIRemediateWindow window = null;
                bool? result = false;
                try
                {
                    window = new global::AIRemediation.AIRemediateWindow();

                    // The window is made topmost before ShowDialog, so it appears above the host
                    // while it blocks this call.
                    window.Topmost = true;
                    result = window.ShowDialog();

                    // The check reads the window type's static GetInstance view model, not the
                    // local window. If no conversion took place, the export ends with 0 and no
                    // domain is created.
                    if (!global::AIRemediation.AIRemediateWindow.GetInstance.ViewModel.documentConverted)
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", PRODUCTREMDLL, "Finish");
                        return 0;
                    }
                }
                catch (Exception ex)
                {
                    // A failure while creating or showing the window is shown with its own
                    // caption, closes the window if it exists and returns 0 before the domain
                    // step.
                    System.Windows.Forms.MessageBox.Show(ex.Message, "CommonLook AI", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (window != null)
                        window.Close();
                    LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", PRODUCTREMDLL, "Finish");
                    return 0;
                }

                try
                {
                    // This step reuses the domainSetup built before the window, with the same
                    // PRODUCT folder paths as Init. It replaces whatever ad2 previously held.
                    ad2 = AppDomain.CreateDomain("ad2", new System.Security.Policy.Evidence(AppDomain.CurrentDomain.Evidence), domainSetup);
                    mbrt = (CyviDor.Model.IService)ad2.CreateInstanceAndUnwrap(PRODCUTUIDLL, PRODCUTUIDLL + ".Loader");
                    // Load receives the same extension pointer that was passed to this export.
                    mbrt.Load(pluginExtension);
                }
                catch (Exception ex)
                {
                    //Checks to see if mbrt is null
                    //If it is, then a message box will appear displaying the error, otherwise the error will be logged
                    if (mbrt != null)
                        mbrt.LogError(ex, true);
                    else
                        System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                // The outer catch only receives exceptions raised outside the two inner try
                // blocks, and it always reports them in a message box.
                System.Windows.Forms.MessageBox.Show(ex.Message, PRODUCT, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", PRODUCTREMDLL, "Finish");

            return 0;
        }
        #endregion

        #endregion

        //Set the app domain base for option files
        public static void setAppDomainSetup()
        {

            // Both update exports call this method before creating the update window. It combines
            // the current base with a fixed update folder name.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "setAppDomainSetup", "Begin");

            AppDomain.CurrentDomain.SetupInformation.ApplicationBase = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "CommonLook Update Manager");

            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "setAppDomainSetup", "Finish");
        }

        public static void SetAppDomaininSetupForAI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "SetAppDomaininSetupForAI", "Begin");
            AppDomain.CurrentDomain.SetupInformation.ApplicationBase = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "CommonLook AIRemediate");
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "SetAppDomaininSetupForAI", "Finish");
        }

        #region Resolving DLL errors

        static string _pluginSubFolder;
        /// <summary>
        /// The property is recomputed on every read as the directory of the file this assembly was
        /// loaded from. The backing field only stores the most recent result.
        /// </summary>
        private static string PluginSubFolder
        {
            get
            {
                _pluginSubFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                return _pluginSubFolder;
            }
        }

        public static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            // Every unhandled exception in the current domain is logged under the Init label,
            // whichever export was running.
            LoggerLibrary.ActionLogger.GetInstance.Log("Loader", "UnmanagedExports", "Init", "Crashing:" + (e.ExceptionObject as Exception).Message);
        }


        /// <summary>
        /// The resolver maps a requested assembly to a file of the same simple name in
        /// PluginSubFolder, searching only that folder and not its subfolders.
        /// </summary>
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var dllName = args.Name.Split(',').FirstOrDefault() + ".dll";
            // Each resolve request lists the folder again, so files added after startup can still
            // be found.
            var fileList = new DirectoryInfo(PluginSubFolder).GetFiles().ToList();

            // Names are compared with ==, which is exact and case-sensitive, so a file named
            // foo.bar.DLL would not match "Foo.Bar.dll".
            var file=fileList.FirstOrDefault(i => i.Name == dllName);
            if (file != null)
            {
                // Assembly.LoadFrom loads the file by its full path into the load-from context.
                return System.Reflection.Assembly.LoadFrom(file.FullName);
            }
            // Returning null lets the runtime report the original load failure to the code that
            // requested the assembly.
            return null;
        }

        #endregion
    }
}
