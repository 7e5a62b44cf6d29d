/*
 * Implements the shell view model's command handlers for saving, closing, the find/replace and
 * tag-search panels, license upgrade, page-number focus, tag recall, span generation, update
 * checks and XML export of tags. Each handler writes Begin and Finish entries to the action
 * logger. The handlers reach the rest of the editor through shared statics: DocumentFactory for
 * the document, license and Prism event aggregator, and Shell2.GetInstance for the main window.
 * Saving is gated on Document.IsBussy, and the shell window is disabled while changes are applied.
 * XML export asks for a target path first, then GenerateXMLTagReport and ExtractTags turn the tag
 * list into elements and font-grouped spans.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using CyviDor.Model;
using CyviDor.Model.Impl;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Structure;
using PropertyTools;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using static GarsaNex.LanteTro.PDF.Structure.FindReplaceDialog;
using Divelements.SandDock;
using Divelements.SandDock.Serialization;
using MonitoredUndo;
using System.CodeDom;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Threading;

namespace GarsaNex.LanteTro.PDF.UI
{
    public partial class ShellViewModel : NotificationObject, IEditorOperations, ISupportsUndo
    {
        /// <summary>
        /// Save changes
        /// </summary>
        private void QuickSaveChanges()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "QuickSaveChanges", "Begin");
            // Document.IsBussy works as a reentrancy guard here. A save requested while one is
            // already running, or with no document, only logs and returns.
            if (Document != null && !Document.IsBussy)
            {
                Document.IsBussy = true;
                Shell2.GetInstance.IsEnabled = false;
                UiServices.SetBusyState();
                // When ApplyChanges(false) returns false, the shell window is closed and the
                // method returns at once. The command refresh, the events and the IsBussy reset
                // below are skipped.
                if (!Document.ApplyChanges(false))
                {
                    Shell2.GetInstance.Close();

                    LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "QuickSaveChanges", "Finish");
                    return;
                }

                // Makes bound buttons re-evaluate CanExecute after the save.
                // InvalidateRequerySuggested also covers bindings that rely on CommandManager
                // requery.
                SaveCommand.RaiseCanExecuteChanged();
                QuickSaveCommand.RaiseCanExecuteChanged();
                CommandManager.InvalidateRequerySuggested();
                Shell2.GetInstance.IsEnabled = true;

                if (Document != null)
                {
                    // Publishes an empty PDFElement list. The "TagRegion" string event below is
                    // published only after IsBussy has been cleared.
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().
                        Publish(new List<PDFElement>());
                }

                Document.IsBussy = false;
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<string>>()
                    .Publish("TagRegion");
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "QuickSaveChanges", "Finish");
        }
        /// <summary>
        /// Is it saved?
        /// </summary>
        /// <returns></returns>
        public bool IsSave()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "IsSave", "Begin");
            // Returns Document.HasChanges, so true means the document has pending changes. With no
            // document the result is false.
            bool isSave = false;
            if (Document != null)
            {
                isSave = Document.HasChanges;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "IsSave", "Finish");
            return isSave;
        }

        /// <summary>
        /// Its CanExecute is re-queried from QuickSaveChanges after a successful apply.
        /// </summary>
        public DelegateCommand QuickSaveCommand { get; private set; }

        /// <summary>
        /// Save and Close
        /// </summary>
        private void SaveAndClose()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "SaveAndClose", "Begin");
            // Runs only with a document, a shell instance and no save in progress. The result of
            // ApplyChanges(true) is not checked, so the shell closes whether or not the apply
            // succeeded.
            if (Document != null && Shell2.GetInstance != null && !Document.IsBussy)
            {
                Document.IsBussy = false;
                Shell2.GetInstance.IsEnabled = false;
                UiServices.SetBusyState();
                Document.ApplyChanges(true);
                Shell2.GetInstance.Close();
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "SaveAndClose", "Finish");
        }

        public DelegateCommand<object> ToggleButtonChecked { get; private set; }
       

        /// <summary>
        /// Load Find Replace Panel
        /// </summary>
        public DelegateCommand<object> LoadFindReplaceCommand { get; private set; }
        /// <summary>
        /// The region argument picks the tab. "F" selects the Find tab and focuses txtFind, and "H"
        /// selects the Replace tab and focuses txtFind2. Any other value, including null or a
        /// non-string, only loads the panel.
        /// </summary>
        private void OnLoadFindReplacePanel(object region)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnLoadFindReplacePanel", "Begin");
            var dockableWindow = LoadWindow("FindReplaceRegion", true);
            if (dockableWindow != null)
            {
                // Expects the dockable window's Child to be a ContentControl hosting a
                // FindReplaceDialog. Any other layout makes these casts throw
                // InvalidCastException.
                var cc = (ContentControl)dockableWindow.Child;
                var findReplaceDialog = (FindReplaceDialog)cc.Content;
                var parameter = region as string;
                if (parameter == "F")
                {
                    // If region = F (Find Tab), Set focus the Find Textbox
                    if (findReplaceDialog.FindName("tabFind") is TabItem tabFind)
                    {
                        tabFind.IsSelected = true;
                        if (tabFind.FindName("txtFind") is Control ctlFind)
                        {
                            // UpdateLayout makes the newly selected tab's content render and lay
                            // out before Focus is called. Without it the text box may not be ready
                            // to take focus yet.
                            tabFind.UpdateLayout();
                            ctlFind.Focus();
                        }
                    }
                }

                if (parameter == "H")
                {
                    // If parameter = H (Replace Tab), Set focus the Search Textbox
                    if (findReplaceDialog.FindName("tabReplace") is TabItem tabReplace)
                    {
                        tabReplace.IsSelected = true;
                        // On the Replace tab the search box is named txtFind2, so the two tabs'
                        // boxes are told apart by name.
                        if (tabReplace.FindName("txtFind2") is Control ctlFind)
                        {
                            tabReplace.UpdateLayout();
                            ctlFind.Focus();
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnLoadFindReplacePanel", "Finish");
        }

        /// <summary>
        /// Load Find in Tags panel
        /// </summary>
        public DelegateCommand LoadSearchTagsCommand { get; private set; }
        private void OnLoadSearchTagsPanel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnLoadSearchTagsPanel", "Begin");
            var dockableWindow = LoadWindow("SearchTagRegion", true);
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnLoadSearchTagsPanel", "Finish");
        }

        /// <summary>
        /// Upgrade License
        /// </summary>
        public DelegateCommand UpgradeLicenseCommand { get; private set; }
        public bool UpgradeLicenseEnabled { get; set; }
        /// <summary>
        /// Resets the license through the license manager and raises change notifications for both
        /// visibility properties. When no manager exists, nothing happens.
        /// </summary>
        private void UpgradeLicense()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "UpgradeLicense", "Begin");
            try
            {
                if (DocumentFactory.PDFLicenseManager != null)
                {
                    DocumentFactory.PDFLicenseManager.ResetLicense();
                    RaisePropertyChanged(() => UpgradeLicenseVisibility);
                    RaisePropertyChanged(() => KeepTryingVisibility);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the reset is logged, and UpgradeLicenseEnabled is set to
                // false with a notification so bound controls can react.
                LogManager.WriteMessage(ex, true);
                UpgradeLicenseEnabled = false;
                RaisePropertyChanged(() => UpgradeLicenseEnabled);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "UpgradeLicense", "Finish");
        }
        /// <summary>
        /// Besides answering CanExecute, this sets AccessKeyforUpgradeLicense to "P" when an
        /// upgrade is available and to empty otherwise. It raises the change on every query.
        /// </summary>
        private bool CanUpgradeLicense()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanUpgradeLicense", "Begin");
            if (DocumentFactory.IsUpgradeLicense)
                AccessKeyforUpgradeLicense = "P";
            else AccessKeyforUpgradeLicense = string.Empty;
            RaisePropertyChanged(() => AccessKeyforUpgradeLicense);
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanUpgradeLicense", "Finish");
            return DocumentFactory.IsUpgradeLicense;
        }
        public string AccessKeyforUpgradeLicense { get; set; }
        /// <summary>
        /// Mirrors DocumentFactory.IsUpgradeLicense directly. Its change notification is raised
        /// only from UpgradeLicense.
        /// </summary>
        public bool UpgradeLicenseVisibility
        {
            get { return DocumentFactory.IsUpgradeLicense; }
        }

        public DelegateCommand PageNumberFocusCommand { get; private set; }
        private void FocusOnPageNumber()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "FocusOnPageNumber", "Begin");
            // Setting false and then true makes the bound value change even when it was already
            // true. A focus binding therefore reacts every time the command runs.
            IsPageNumberFocused = false;
            IsPageNumberFocused = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "FocusOnPageNumber", "Finish");

        }
        public bool IsPageNumberFocused
        {
            get { return _isPageNumberFocused; }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the value is
                // unchanged.
                _isPageNumberFocused = value;
                this.RaisePropertyChanged(() => IsPageNumberFocused);
            }
        }

        /// <summary>
        /// Recall Tag
        /// </summary>
        public DelegateCommand RecallCommand { get; private set; }
        private void RecallTag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "RecallTag", "Begin");
            // The filter is null when no document is open.
            FilterHelper filter = DocumentFactory.GetDocument()?.SelectionFilterHelper;
            var element = ModelElementSelectionHandler.GetActiveInstance();
            HashSet<IModelElement> contentSelection = new HashSet<IModelElement>();
            HashSet<IModelElement> lstTagged = new HashSet<IModelElement>();
            // Collects the model elements behind the previously tagged view models. The HashSet
            // keeps an element once when several view models share it.
            _previousListStructuerViewModels.ForEach(t => lstTagged.Add(t.StructureElement.ModelElement));
            // Asks the active selection handler to select and highlight the recalled elements,
            // with an empty content selection and the document's selection filter.
            element.SelectedAndHighlightElements(contentSelection, lstTagged, filter);
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "RecallTag", "Finish");
        }
        private bool CanRecallTag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanRecallTag", "Begin");
            // The command is enabled only when the previous tag list exists and holds at least one
            // entry.
            var canRecall = _previousListStructuerViewModels != null && _previousListStructuerViewModels.Count > 0;
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanRecallTag", "Finish");
            return canRecall;
        }

        /// <summary>
        /// Generate Spans Command
        /// </summary>
        public DelegateCommand GenerateSpansCommand { get; private set; }
        private void GenerateSpans()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GenerateSpans", "Begin");
            TagsRootViewModel tagViewModel = TagsRootViewModel.CurrentTagRoot;
            var contents = FindAndReplaceManager.GetNestedLogicalTextElements(tagViewModel, true);
            List<IStructureViewModel> generatedSpans = new List<IStructureViewModel>();
            var cts = new CancellationTokenSource();
            bool bIndividualParents = DocumentFactory.GetDocument().EnableIndividualParents;
            bool _isTextRun = false;
            IStructureViewModel currentViewModel = null;
            Dictionary<int, List<IDragSource>> dict = new Dictionary<int, List<IDragSource>>();
            bool isSpanText = true;

            // Wraps grouping, tag creation and drops in one undo batch so they undo as one step.
            // The bounding-box update and the event after the using block fall outside the batch.
            using (new UndoBatch(Document, Operations.GenerateSpans, false))
            {
                foreach (var content in contents)
                {
                    // Encoding.ASCII replaces every non-ASCII character with '?' (63). That byte
                    // fails the test below, so text with accented or other non-ASCII characters
                    // never counts as span text.
                    byte[] textBytes = Encoding.ASCII.GetBytes(content.LogicalText);
                    foreach (byte textByte in textBytes)
                    {
                        // Accepts only digits 48–57, A–Z 65–90, a–z 97–122, space 32 and hyphen
                        // 45. For example, "AB-12" passes, while "A.B" stops at '.' (46). For
                        // empty LogicalText the loop body never runs, so isSpanText keeps the
                        // value left by the previous content.
                        isSpanText = (textByte >= 48 && textByte <= 57) || (textByte >= 65 && textByte <= 90) ||
                                     (textByte >= 97 && textByte <= 122) || textByte == 32 || textByte == 45;
                        if (!isSpanText)
                            break;
                    }
                    if (isSpanText)
                    {
                        // Qualifying text runs are grouped. The first TextRunViewModel after a
                        // break starts a group keyed by its structure element ID and is selected.
                        // Later qualifying runs are appended to that group. For runs "Ab", "12",
                        // "x.y", "Cd", group Ab holds [12], "x.y" ends it, and group Cd starts
                        // empty.
                        if (!_isTextRun)
                        {
                            if (content.LogicalViewModel is TextRunViewModel)
                            {
                                currentViewModel = content.LogicalViewModel;
                                currentViewModel.IsSelected = true;
                                if (!dict.Keys.Contains(currentViewModel.StructureElement.ID))
                                    dict.Add(currentViewModel.StructureElement.ID, new List<IDragSource>());
                                _isTextRun = true;
                            }
                        }
                        else
                        {
                            if (content.LogicalViewModel is TextRunViewModel)
                                dict.LastOrDefault().Value.Add((IDragSource)content.LogicalViewModel);
                        }
                    }
                    else _isTextRun = false;
                }
                // Publishes a CreateTagAsParent operation with ElementType.P while
                // EnableIndividualParents is forced to true on the document. The flag is not
                // restored afterwards.
                var operation = new Operation(Operations.CreateTagAsParent);
                operation.CommandParameter = ElementType.P;
                bIndividualParents = true;
                DocumentFactory.GetDocument().EnableIndividualParents = bIndividualParents;
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Operation>>().Publish(operation);
                // Works on a ToList snapshot of the selection taken after the operation, so drops
                // that change the tree do not disturb the enumeration. Each item's first
                // grandchild is matched to a group by ID, and that group's runs are dropped into
                // the grandchild's parent with DropPosition.Add.
                foreach (var item in tagViewModel.MultipleSelectionService.SelectedItems.ToList())
                {
                    foreach (var i in dict)
                    {
                        IStructureViewModel vm = item.Children?.FirstOrDefault()?.Children?.FirstOrDefault();
                        if (vm.StructureElement.ID == i.Key)
                        {
                            // Drops run one at a time on the calling thread.
                            // Locking on the parent keeps them from running at the same time.
                            lock (vm.Parent)
                            {
                                ((IDropTarget)vm.Parent).Drop(i.Value, DropPosition.Add, false);
                            }
                        }
                        if (cts.IsCancellationRequested) { break; }
                    }
                    if (cts.IsCancellationRequested) { break; }
                }
            }
            // The spans reported are the items selected after the drops. Distinct removes repeats
            // before publishing.
            generatedSpans.AddRange(tagViewModel.MultipleSelectionService.SelectedItems.ToList());
            if (generatedSpans.Count > 0)
            {
                IModelHandler modelHandler = ModelHandler.GetInstance(ModelElementFactoryType.Lazy);
                PDFDocument pdfDocument = DocumentFactory.GetDocument();
                // The split text run bounding boxes are recomputed only when the model handler,
                // the document and its ChangesManager all exist.
                if (modelHandler != null && pdfDocument != null && pdfDocument.ChangesManager != null)
                {
                    modelHandler.UpdateSplitTextRunPartsBBoxes(pdfDocument.ModelDocument.GetModel(), pdfDocument.ChangesManager.GetSplitTextRunChanges());
                }
                if (DocumentFactory.TheEventAggregator != null)
                {
                    DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(generatedSpans.Distinct().ToList());
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GenerateSpans", "Finish");
        }
        /// <summary>
        /// Always enabled. The same holds for CanCheckUpdates and CanGenerateXML below.
        /// </summary>
        private bool CanGenerateSpans()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGenerateSpans", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGenerateSpans", "Finish");
            return true;
        }

        /// <summary>
        /// Check for update from the updatemanageer
        /// </summary>
        public DelegateCommand CheckUpdatesNowCommand { get; private set; }
        private bool CanCheckUpdates()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanCheckUpdates", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanCheckUpdates", "Finish");
            return true;
        }
        /// <summary>
        /// Starts the update manager executable from the application base directory with the
        /// argument "true". If the file is missing, nothing is started and no message is shown.
        /// </summary>
        private void CheckUpdatesNow()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CheckUpdatesNow", "Begin");
            string updateManagerPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            // Makes sure the base path ends with a backslash so that joining it with the file name
            // gives a valid path.
            if (!updateManagerPath.EndsWith("\\")) updateManagerPath += "\\";
            Process proc = new Process();
            string path = updateManagerPath + "GarsaNex.LanteTro.CLUpdateManager.exe";
            if (File.Exists(path))
            {
                proc.StartInfo.FileName = path;
                proc.StartInfo.Arguments = "true";
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                proc.Start();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CheckUpdatesNow", "Finish");
        }

        /// <summary>
        /// Generate Xml For Tags List
        /// </summary>
        public DelegateCommand GenerateXMLTagCommand { get; private set; }
        private void GenerateXMLTag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GenerateXMLTag", "Begin");
            // Export runs only when the current tag list has at least one entry; otherwise only
            // the log lines are written.
            if (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0)
            {
                var sf = new System.Windows.Forms.SaveFileDialog();
                string sPDFFilePath = string.Empty;
                var pdfDoc = DocumentFactory.GetDocument();
                if (pdfDoc != null && pdfDoc.ModelDocument != null)
                {
                    var model = pdfDoc.ModelDocument.GetModel();
                    if (model != null) sPDFFilePath = model.GetAcrobatFilePath();
                }
                FileInfo fi = new FileInfo(sPDFFilePath);
                // The default name takes the PDF file name and replaces its extension with ".xml".
                // For example, "C:\Docs\report.pdf" gives "report.xml" with initial directory
                // "C:\Docs". A blank result falls back to "Results.xml".
                string fileName = fi.Name.Remove(fi.Name.Length - fi.Extension.Length) + ".xml";
                sf.FileName = string.IsNullOrWhiteSpace(fileName) ? "Results.xml" : fileName;
                sf.Filter = "xml files|*.xml";
                sf.InitialDirectory = fi.DirectoryName;

                var result = sf.ShowDialog();
                string sXMLFilePath = string.Empty;
                // If the dialog is cancelled the path stays empty and the method returns without
                // writing anything.
                if (result == System.Windows.Forms.DialogResult.OK)
                    sXMLFilePath = sf.FileName;

                if (string.IsNullOrWhiteSpace(sXMLFilePath))
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GenerateXMLTag", "Finish");
                    return;
                }
                UiServices.SetBusyState();
                GenerateXMLTagReport(sXMLFilePath);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GenerateXMLTag", "Finish");
        }
        /// <summary>
        /// Builds one root element. For each tag, it first checks for a parent table or list and
        /// then for a child one. A plain tag becomes a "P" element with font-grouped spans, and the
        /// loop goes on. The first table or list found is written as a whole element tree, and the
        /// loop stops there. It returns true after saving, and exceptions from Save propagate.
        /// </summary>
        private bool GenerateXMLTagReport(string fileName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GenerateXMLTagReport", "Begin");
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode rootNode = xmlDocument.CreateElement("CommonLookDynamicDoc");
            xmlDocument.AppendChild(rootNode);
            // Takes a snapshot of the document fonts so ExtractTags can look up each run's font by
            // ID.
            var fonts = Document.Fonts.ToList();
            foreach (var item in _lstStructuerViewModels)
            {
                var listtableelement = CheckParentTableList(item);

                if (listtableelement == null)
                    listtableelement = CheckChildrenTableList(item);

                if (listtableelement == null)
                {
                    //Write in case if ITEM is a Paragraph Tag;
                    XmlElement pElement = CreateXMLTagElement(xmlDocument, item, "P");
                    rootNode.AppendChild(pElement);
                    ExtractTags(xmlDocument, pElement, fonts, item);
                    continue;
                }
                else
                {
                    //Write if item is not a Paragraph Tag
                    CreateXMLParentElement(xmlDocument, listtableelement, rootNode as XmlElement, fonts);
                    break;
                }
            }
            xmlDocument.Save(fileName);
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GenerateXMLTagReport", "Finish");
            return true;
        }
        /// <summary>
        /// Merges consecutive text runs that share a FontID into one span. lastcount holds the
        /// previous run's FontID, with 0 meaning no run yet, so a font ID of 0 looks the same as
        /// the start state.
        /// </summary>
        private void ExtractTags(XmlDocument xmlDoc, XmlNode rootNode, List<FontElement> fonts, IStructureViewModel structuralElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ExtractTags", "Begin");
            var eleList = StructureViewModel.GetBasicElementsOfStructureElement(structuralElement);
            int lastcount = 0;
            string logicalText = string.Empty;
            TextRunElement textRunSelectedElement = null;
            FontElement fontSelectedElement = null;
            int textRunElements = eleList.Where(t => t is TextRunElement).Count();
            foreach (var item in eleList)
            {
                if (item is TextRunElement)
                {
                    TextRunElement textRun = item as TextRunElement;
                    // For runs A(font 5,"He"), B(5,"llo") and C(7,"!"), with C last, A starts the
                    // buffer "He" and B extends it to "Hello". C then writes span "Hello" with
                    // font 5 and afterwards span "!" with font 7.
                    if (lastcount == 0)
                    {
                        fontSelectedElement = fonts.FirstOrDefault(t => t.ID == textRun.FontID);
                        logicalText = textRun.Text;
                        textRunSelectedElement = textRun;
                    }

                    if (lastcount == textRun.FontID)
                        logicalText += textRun.Text;

                    // A span is written when the font changes after the first run, or at the last
                    // element. A single run "Hi" is written as one span, because it is the last
                    // element.
                    if (lastcount != textRun.FontID && lastcount != 0 || item == eleList.LastOrDefault())
                    {
                        XmlElement spanElement = CreateXMLElement(xmlDoc, textRunSelectedElement, fontSelectedElement);
                        spanElement.InnerText = logicalText;
                        rootNode.AppendChild(spanElement);
                        logicalText = textRun.Text;
                        textRunSelectedElement = textRun;
                        // When the font changes on the last element, the span for the previous
                        // buffer is written above. This writes the last run as its own span so it
                        // is not lost.
                        if (lastcount != textRun.FontID && lastcount != 0 && item == eleList.LastOrDefault())
                        {
                            XmlElement lastSpanElement = CreateXMLElement(xmlDoc, textRun, fonts.FirstOrDefault(t => t.ID == textRun.FontID));
                            lastSpanElement.InnerText = logicalText;
                            rootNode.AppendChild(lastSpanElement);
                        }
                    }
                    fontSelectedElement = fonts.FirstOrDefault(t => t.ID == textRun.FontID);
                    lastcount = textRun.FontID;
                }
                else
                {
                    // A non-text element writes a span with the text collected so far. The buffer
                    // and lastcount are left as they are.
                    if (textRunSelectedElement != null && fontSelectedElement != null)
                    {
                        XmlElement spanElement = CreateXMLElement(xmlDoc, textRunSelectedElement, fontSelectedElement);
                        spanElement.InnerText = logicalText;
                        rootNode.AppendChild(spanElement);
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ExtractTags", "Finish");
        }
        public DelegateCommand GenerateXMLCommand { get; private set; }
        private bool CanGenerateXML()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGenerateXML", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGenerateXML", "Finish");
            return true;
        }
    }
}
