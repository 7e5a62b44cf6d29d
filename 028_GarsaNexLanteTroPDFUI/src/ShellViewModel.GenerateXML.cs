/*
 * Exports the selected structure tree to an XML file, and shows, hides and focuses the editor's
 * docking panels. For export, GenerateXML asks for a target file through a save dialog.
 * GenerateXMLReport then builds an XmlDocument whose content PopulateResults fills, using the
 * shared selection list _lstStructuerViewModels. The window half routes a region name through
 * LoadWindow, OnLoad or OnUnLoad. Each first publishes the selected elements to the properties
 * panel and then asks Shell2 for the docking window. The metadata commands, the title properties
 * and the settings property feed the same properties panel and bindings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;

using CyviDor.Model;
using LoggerLibrary;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;

using Timer = System.Threading.Timer;
using System.Xml;
using System.Windows.Media;
using System.IO;

namespace GarsaNex.LanteTro.PDF.UI
{
    public partial class ShellViewModel : NotificationObject, IEditorOperations, ISupportsUndo
    {
        #region Generate XML File Command Implementation
        /// <summary>
        /// Generates the results.xml file based on users input file name
        /// </summary>
        private void GenerateXML()
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "GenerateXML", "Begin");

            // Export only runs when at least one structure element is selected; with an empty or
            // null selection the method just logs Begin and Finish.
            if (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0)
            {
                //Saving the xml file
                System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
                // Stays empty when no document or model is open, so the dialog's suggested name
                // and folder come only from the open PDF's path.
                string acrobatFileName = string.Empty;

                //Get PDF file path from an open PDF
                PDFDocument doc = DocumentFactory.GetDocument();
                if (doc != null && doc.ModelDocument != null)
                {
                    IModel pdfModel = doc.ModelDocument.GetModel();
                    if (pdfModel != null) acrobatFileName = pdfModel.GetAcrobatFilePath();
                }

                // The suggested XML name is the PDF file name with its extension replaced, e.g.
                // "report.pdf" becomes "report.xml", and the dialog opens in that PDF's folder.
                FileInfo acrobatFile = new FileInfo(acrobatFileName);
                string xmlFile = acrobatFile.Name.Remove(acrobatFile.Name.Length - acrobatFile.Extension.Length) + ".xml";
                saveFileDlg.FileName = string.IsNullOrWhiteSpace(xmlFile) ? "Results.xml" : xmlFile;
                saveFileDlg.Filter = "xml files|*.xml";
                saveFileDlg.InitialDirectory = acrobatFile.DirectoryName;
                var dialogResult = saveFileDlg.ShowDialog();
                string resultFileName = string.Empty;
                // Any dialog result other than OK leaves resultFileName empty, which the next
                // check treats as a cancel.
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                    resultFileName =saveFileDlg.FileName;

                // On cancel the method logs Finish and returns here, so the busy indicator is
                // never set and no file is written.
                if (string.IsNullOrWhiteSpace(resultFileName))
                {
                    ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "GenerateXML", "Finish");
                    return;
                }

                // The busy state is set before the potentially long tree walk and file write that
                // follow.
                UiServices.SetBusyState();
                /*Main code calling will generate the full XML */
                GenerateXMLReport(resultFileName);
                
            }
            

            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "GenerateXML", "Finish");
        }


        /// <summary>
        /// Generates report file and saves in required location
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool GenerateXMLReport(string fileName)
        {
            //Create the xml but passing handle of results file
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "GenerateXMLReport", "Begin");
            // The document starts with a single root element; PopulateResults appends every
            // exported node beneath it, and Save then writes the whole tree to the chosen path.
            // The method returns true whenever it reaches the end.
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode rootNode = xmlDoc.CreateElement("CommonLookDynamicDoc");
            xmlDoc.AppendChild(rootNode);
            PopulateResults(xmlDoc, rootNode);
            //Save the XmlDocument to create an XML file in the file system.
            xmlDoc.Save(fileName);

            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "GenerateXMLReport", "Finish");
            return true;
        }

        /// <summary>
        /// Populates the xml in the input handle
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="rootNode"></param>
        private void PopulateResults(XmlDocument xmlDoc, XmlNode rootNode)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "PopulateResults", "Begin");
            // The font list is materialized once here and handed down to every ExtractTags and
            // CreateXMLParentElement call instead of being re-enumerated per element.
            List<FontElement> fonts = Document.Fonts.ToList();
            // For each selected element, a table or list is searched first among the element and
            // its ancestors, then among its descendants.
            foreach (IStructureViewModel structuralElement in _lstStructuerViewModels)
            {
                StructureElementViewModel parentRoleMapELement = CheckParentTableList(structuralElement);

                if (parentRoleMapELement == null)
                    parentRoleMapELement = CheckChildrenTableList(structuralElement);

                // When no table or list is found, the selected element's tags are extracted
                // directly under the root node, and the loop moves on to the next selection.
                if (parentRoleMapELement == null)
                {
                    ExtractTags(xmlDoc, rootNode, fonts, structuralElement);
                }
                else
                {
                    // Once a table or list is found, its whole subtree is exported and the loop
                    // stops, so selections after it are not processed.
                    CreateXMLParentElement(xmlDoc, parentRoleMapELement, rootNode as XmlElement, fonts);
                    break;
                }

            }
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "PopulateResults", "Finish");
        }

        /// <summary>
        /// Checks for parent of the <see cref="structuralElement"/> if the role mapping is Table or list
        /// </summary>
        /// <param name="structuralElement">Element whose parent has to be cheched </param>
        /// <returns>Parent of the <see cref="structuralElement"/> or null</returns>
        private StructureElementViewModel CheckParentTableList(IStructureViewModel structuralElement)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckParentTableList", "Begin");
            // Walks upward. A role-mapped element whose RoleMappedToType is "Table" or "L" is
            // returned, the element itself included; any other element passes the search to its
            // parent. The result is null once an element without a parent is reached.
            if (structuralElement.StructureElement != null && structuralElement.StructureElement is RoleMappedElement)
            {
                StructureElementViewModel roleMapElement = structuralElement as StructureElementViewModel;
                if (roleMapElement.RoleMappedToType == "Table" || roleMapElement.RoleMappedToType == "L")
                {
                    ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckParentTableList", "Finish");
                    return roleMapElement;
                }
                else if (structuralElement.Parent != null)
                {
                    // A role-mapped element that is neither a table nor a list continues the
                    // search at its parent.
                    var foundTableorListElem = CheckParentTableList(roleMapElement.Parent);
                    ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckParentTableList", "Finish");
                    return foundTableorListElem;
                }
            }
            else
                if (structuralElement.Parent != null)
                {
                    // Elements that are not role-mapped are skipped over but still lead upward to
                    // their parent.
                    var foundTableorListElem = CheckParentTableList(structuralElement.Parent);
                    ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckParentTableList", "Finish");
                    return foundTableorListElem;
                }
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckParentTableList", "Finish");
            return null;
        }

        /// <summary>
        /// Checks recursively if children includes the required element(Table)
        /// </summary>
        /// <param name="structuralElement">Element whose child is to be cheched </param>
        /// <returns>Child of the structuralElement or null</returns>
        private StructureElementViewModel CheckChildrenTableList(IStructureViewModel structuralElement)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckChildrenTableList", "Begin");
            // Walks downward, depth first. Unlike the upward search, an element that is not
            // role-mapped stops the search at once and returns null instead of descending.
            if (structuralElement.StructureElement != null && structuralElement.StructureElement is RoleMappedElement)
            {
                var roleMapElement = structuralElement as StructureElementViewModel;
                if (roleMapElement.RoleMappedToType == "Table" || roleMapElement.RoleMappedToType == "L")
                {
                    ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckChildrenTableList", "Finish");
                    return roleMapElement;
                }
                else
                {
                    if (roleMapElement.Children.Count > 0)
                    {
                        // Children are only visited when at least one of them is role-mapped. The
                        // first table or list found in child order is returned.
                        if (roleMapElement.Children.Any(t => t.StructureElement is RoleMappedElement))
                            foreach (var childElem in roleMapElement.Children.ToList())
                            {
                                // The children are copied with ToList before iterating, so the
                                // loop runs over a snapshot of the collection.
                                var foundTableorListElem = CheckChildrenTableList(childElem);
                                if (foundTableorListElem != null)
                                {
                                    ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckChildrenTableList", "Finish");
                                    return foundTableorListElem;
                                }
                            }
                    }
                }
            }
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CheckChildrenTableList", "Finish");
            return null;
        }

        /// <summary>
        /// Creates the tag element from the structural element
        /// </summary>
        /// <param name="xmlDoc">Original xml document</param>
        /// <param name="structuralElement">Element to be processed</param>
        /// <param name="xmlElem">Output element</param>
        /// <param name="fonts"></param>
        private void CreateXMLParentElement(XmlDocument xmlDoc, IStructureViewModel structuralElement, XmlElement xmlElem, List<FontElement> fonts)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CreateXMLParentElement", "Begin");
            // Stays null for text and for any element that produces no XML node, so that element's
            // children attach to the incoming xmlElem instead of a new one.
            XmlElement elem = null;
            // Role-mapped elements, except those mapped to "Span", become an XML element named
            // after their ToolTip. A "Tag" attribute repeats that name.
            if (structuralElement.StructureElement != null && structuralElement.StructureElement is RoleMappedElement && ((StructureElementViewModel)structuralElement).RoleMappedToType != "Span")
            {
                elem = xmlDoc.CreateElement(structuralElement.ToolTip);
                var pdfattribute = xmlDoc.CreateAttribute("Tag");
                pdfattribute.Value = structuralElement.ToolTip;
                elem.Attributes.Append(pdfattribute);
                xmlElem.AppendChild(elem);
            }
            else if (structuralElement.StructureElement is TextElement)
            {   //Extract text
                // Text elements add no wrapper of their own; their tags are extracted straight
                // into the current parent node.
                ExtractTags(xmlDoc, xmlElem, fonts, structuralElement);
            }

            // Recursion nests each child under the element just created, if any. Otherwise the
            // child goes under the same parent, which flattens containers that produced no node.
            if (structuralElement.Children != null && structuralElement.Children.Count > 0)
            {
                foreach (var child in structuralElement.Children.ToList())
                {
                    if (elem == null)
                        CreateXMLParentElement(xmlDoc, child, xmlElem, fonts);
                    else
                        CreateXMLParentElement(xmlDoc, child, elem, fonts);
                }
            }
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CreateXMLParentElement", "Finish");
        }

        /// <summary>
        /// Create the node given the input xmlDocument and type
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private XmlElement CreateXMLTagElement(XmlDocument xmlDoc, IStructureViewModel model, string type)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CreateXMLTagElement", "Begin");
            // The element name comes from type and the "Tag" attribute from the model's Caption,
            // so the two can differ.
            XmlElement node = xmlDoc.CreateElement(type);
            var pdfattribute = xmlDoc.CreateAttribute("Tag");
            pdfattribute.Value = model.Caption;
            node.Attributes.Append(pdfattribute);
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CreateXMLTagElement", "Finish");
            return node;
        }

        /// <summary>
        /// Creates the xml element based on the input textRun element
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="textRun"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        private XmlElement CreateXMLElement(XmlDocument xmlDoc, TextRunElement textRun, FontElement font)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CreateXMLElement", "Begin");
            // Each text run becomes a "Span" node carrying its tag, font size, color, font name,
            // bold and italic flags, and position.
            XmlElement node = xmlDoc.CreateElement("Span");
            var pdfattribute = xmlDoc.CreateAttribute("Tag");
            // The tag is the model element type name of the run's grandparent.
            pdfattribute.Value = textRun.Parent.Parent.ModelElement.GetModelElementTypeName().ToString();
            node.Attributes.Append(pdfattribute);
            pdfattribute = xmlDoc.CreateAttribute("FontSize");
            pdfattribute.Value = font.Size.ToString();
            node.Attributes.Append(pdfattribute);
            pdfattribute = xmlDoc.CreateAttribute("Color");
            // The color string is split on commas. The part at index 0 is never read; parts 1 to 3
            // are the channels when there are four parts.
            var colorArr = font.Color.Split(',');
            double R = System.Convert.ToDouble(colorArr[1]);
            // With any part count other than four, G and B reuse the value at index 1, giving a
            // gray.
            double G = colorArr.Length == 4 ? System.Convert.ToDouble(colorArr[2]) : System.Convert.ToDouble(colorArr[1]);
            double B = colorArr.Length == 4 ? System.Convert.ToDouble(colorArr[3]) : System.Convert.ToDouble(colorArr[1]);
            // Each channel is scaled by 255, truncated to int and written as two hex digits,
            // joined by semicolons. For example, "x,1,0.5,0" gives FF;7F;00, and "x,0.2" gives
            // 33;33;33.
            var colorStr = string.Format("{0};{1};{2}", ((int)(R * 255)).ToString("X2"), ((int)(G * 255)).ToString("X2"), ((int)(B * 255)).ToString("X2"));
            pdfattribute.Value = colorStr;
            node.Attributes.Append(pdfattribute);
            pdfattribute = xmlDoc.CreateAttribute("Font");
            var fontName = font.Name;
            // Text up to and including the first '+' is dropped, e.g. "ABCDEF+Arial-BoldMT"
            // becomes "Arial-BoldMT".
            if (fontName.Contains('+'))
                fontName = fontName.Substring(fontName.IndexOf('+') + 1);

            // Text from the first '-' onward is dropped, so the example above ends as "Arial".
            if (fontName.Contains('-'))
                fontName = fontName.Substring(0, fontName.IndexOf('-'));

            pdfattribute.Value = fontName;
            node.Attributes.Append(pdfattribute);
            pdfattribute = xmlDoc.CreateAttribute("Bold");
            pdfattribute.Value = font.Bold.ToString();
            node.Attributes.Append(pdfattribute);
            pdfattribute = xmlDoc.CreateAttribute("Italic");
            pdfattribute.Value = font.Italic.ToString();
            node.Attributes.Append(pdfattribute);
            double inchLeft, inchTop;
            // Positions are written as inches from the run's location through GetTextRunTopLeft.
            GetTextRunTopLeft(textRun, out inchLeft, out inchTop);
            pdfattribute = xmlDoc.CreateAttribute("PositionX");
            pdfattribute.Value = inchLeft.ToString();
            node.Attributes.Append(pdfattribute);
            pdfattribute = xmlDoc.CreateAttribute("PositionY");
            pdfattribute.Value = inchTop.ToString();
            node.Attributes.Append(pdfattribute);
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "CreateXMLElement", "Finish");
            return node;
        }
        /// <summary>
        /// Get the TextRunTop and Left
        /// </summary>
        /// <param name="textRun"></param>
        /// <param name="inchLeft"></param>
        /// <param name="inchTop"></param>
        private void GetTextRunTopLeft(TextRunElement textRun, out double inchLeft, out double inchTop)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "GetTextRunTopLeft", "Begin");
            // Dividing the stored location by 65536 gives points.
            double pointLeft = (((double)textRun.LocationInformation.Left) / 65536);
            double pointTop = (((double)textRun.LocationInformation.Top) / 65536);
            // Points are divided by 72 for inches, e.g. a stored Left of 4718592 gives 72 points,
            // which is 1 inch.
            inchLeft = pointLeft / 72;
            inchTop = pointTop / 72;
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "GetTextRunTopLeft", "Finish");
        }
        #endregion

        #region Load Window Command Implementation
        /// <summary>
        /// Gets the item which will load/bring to fronts the required floating windows
        /// </summary>
        public DelegateCommand<object> LoadCommand { get; private set; }
        /// <summary>
        /// loads the windows from flowanchorable
        /// </summary>
        /// <param name="region"></param>
        private void LoadWindow(object region)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "LoadWindow", "Begin");
            if (region != null)
            {
                // The table tools region does not open a docking window. It runs the table editor
                // command, but only if that command can execute; otherwise the region goes through
                // the normal load path below.
                if (region.ToString() == $"TableTools{REGION}" && StructureElementViewModel.ShowTableEditiorCommand.CanExecute())
                {
                    StructureElementViewModel.ShowTableEditiorCommand.Execute();
                }
                else
                {
                    OnLoad(region);
                    // The panel name for focusing is the region name with the REGION suffix
                    // removed.
                    string panelName = region.ToString().Replace(REGION, string.Empty);
                    SetFocuse(panelName);
                }
            }
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "LoadWindow", "Finish");
        }
        /// <summary>
        /// Keeps properties window along with Stuctural properties,Untagged properties and Bookmarks properties
        /// </summary>
        /// <param name="region"></param>
        private void OnLoad(object region)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "OnLoad", "Begin");
            // For the properties region, the selection is published first so the panel shows the
            // current elements before it is brought forward.
            if (region.ToString() == $"Property{REGION}")
            {
                if (Document != null)
                {
                    List<PDFElement> lst = new List<PDFElement>();
                    if (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0)
                    {
                        // Only the first non-empty selection list is used, checked in this order:
                        // structure, untagged, bookmarks.
                        _lstStructuerViewModels.ForEach(v => lst.Add(v.StructureElement as PDFElement));
                    }
                    else if (_lstUntaggedViewModels != null && _lstUntaggedViewModels.Count > 0)
                    {
                        _lstUntaggedViewModels.ForEach(v => lst.Add(v.PDFElement));
                    }
                    else if (_lstBookmarkViewModels != null && _lstBookmarkViewModels.Count > 0)
                    {
                        _lstBookmarkViewModels.ForEach(v => lst.Add(v.Element));
                    }
                    // An empty list is still published when the panel is showing metadata, so the
                    // properties panel is refreshed even with no selection.
                    if (lst.Count > 0 || PropertiesTitle == SataLiteResources.UI.Metadata)
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Publish(lst);
                }
            }
            // Shows the window and brings it to view.
            LoadWindow(region, true);
            // Every region other than the properties region also gets a focus event carrying its
            // region name.
            if (!region.ToString().Contains($"Property{REGION}"))
                DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Publish(region.ToString());
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "OnLoad", "Finish");
        }
        /// <summary>
        /// Mirrors OnLoad for hiding a panel: it republishes the current selection for the
        /// properties region, then hides the docking window.
        /// </summary>
        private void OnUnLoad(object region)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "OnUnLoad", "Begin");
            if (region.ToString() == $"Property{REGION}")
            {
                if (Document != null)
                {
                    var lst = new List<PDFElement>();
                    if (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0)
                    {
                        _lstStructuerViewModels.ForEach(v => lst.Add(v.StructureElement as PDFElement));
                    }
                    else if (_lstUntaggedViewModels != null && _lstUntaggedViewModels.Count > 0)
                    {
                        _lstUntaggedViewModels.ForEach(v => lst.Add(v.PDFElement));
                    }
                    else if (_lstBookmarkViewModels != null && _lstBookmarkViewModels.Count > 0)
                    {
                        _lstBookmarkViewModels.ForEach(v => lst.Add(v.Element));
                    }
                    // Unlike OnLoad, nothing is published when the selection is empty, even in
                    // metadata mode.
                    if (lst.Count > 0)
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Publish(lst);
                }
            }
            // Passing false makes LoadWindow build a Hidden visibility for a plain region name.
            LoadWindow(region, false);
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "OnUnLoad", "Finish");
        }

        /// <summary>
        /// Shows or hides the docking window of the given region
        /// </summary>
        /// <param name="region">Region name or a tuple of region name, visibility and bring to view</param>
        /// <param name="bringToView"></param>
        /// <returns>The loaded window or null</returns>
        private Divelements.SandDock.DockableWindow LoadWindow(object region, bool bringToView)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "LoadWindow", "Begin");
            Tuple<string, Visibility, bool> regionInfo;
            // A caller may pass a ready tuple of name, visibility and bring-to-view flag. In that
            // case bringToView is ignored and the tuple is used as given.
            if (region.GetType().Equals(typeof(Tuple<string, Visibility, bool>)))
            {
                regionInfo = region as Tuple<string, Visibility, bool>;
            }
            else if (!bringToView)
            {
                // For a plain region name, bringToView selects Hidden or Visible and is carried in
                // the tuple's third item.
                regionInfo = new Tuple<string, Visibility, bool>(region.ToString(), Visibility.Hidden, bringToView);
            }
            else
            {
                regionInfo = new Tuple<string, Visibility, bool>(region.ToString(), Visibility.Visible, bringToView);
            }

            // The search-tag and find-replace panels are only available in advanced mode.
            // Otherwise an information message is logged and null is returned without touching the
            // window.
            if (!DocumentFactory.IsAdvanced && (regionInfo.Item1 == "SearchTagRegion" || regionInfo.Item1 == "FindReplaceRegion"))
            {
                LogManager.WriteMessage(SataLiteResources.Messages.ONLY_ADVANCED, EventLogEntryType.Information, true, false);
                ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "LoadWindow", "Finish");
                return null;
            }

            // Opening find-and-replace first publishes a new, default criteria object to the
            // find-and-replace panel.
            if (regionInfo.Item1 == "FindReplaceRegion")
            {
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<FindAndReplaceCriteria>>().Publish(new FindAndReplaceCriteria());
            }
            // The returned window may be null if Shell2 does not load one; callers here ignore the
            // result.
            Divelements.SandDock.DockableWindow window = Shell2.GetInstance.LoadWindow(regionInfo);
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "LoadWindow", "Finish");
            return window;
        }

        /// <summary>
        /// on tag change, remeber active one while saving accessibility issue
        /// </summary>
        /// <param name="active"></param>
        public void ReferechMenuOperationForActivedPanel(string active)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "ReferechMenuOperationForActivedPanel", "Begin");
            // Panel matching uses substring tests: a panel matches when its enum name contains the
            // active string. Skipped entirely when Header already contains that string.
            if (!Header.Contains(active))
            {
                // The tag, reading order, search-tag and properties panels all refresh the menu
                // operations from the structure selection.
                if (PanelNames.TagRegion.ToString().Contains(active) || PanelNames.ReadingOrder.ToString().Contains(active) ||
                    PanelNames.SearchTagRegion.ToString().Contains(active) || PanelNames.PropertyRegion.ToString().Contains(active))
                {
                    OnSelectionChanged(_lstStructuerViewModels);
                }
                else if (PanelNames.UntaggedRegion.ToString().Contains(active))
                {
                    OnSelectionChanged(_lstUntaggedViewModels);
                }
                else if (PanelNames.BookmarkRegion.ToString().Contains(active))
                {
                    OnSelectionChanged(_lstBookmarkViewModels);
                }
                else if (!PanelNames.Accessibility.ToString().Contains(active))
                {
                    // Any other panel except accessibility hides the menu operations.
                    OperationVisibility = false;
                }
            }
            // The active panel is the first enum value whose name contains the string. When none
            // match, FirstOrDefault yields the enum's default value.
            _activePanel = Enum.GetValues(typeof(PanelNames)).Cast<PanelNames>().FirstOrDefault(n => n.ToString().Contains(active));
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "ReferechMenuOperationForActivedPanel", "Finish");
        }

        /// <summary>
        /// Command for Modify Metadata
        /// </summary>
        public DelegateCommand ModifyMetaDataCommand { get; private set; }

        /// <summary>
        /// Shows the document metadata in the properties panel and focuses it
        /// </summary>
        private void ModifyMetaData()
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "ModifyMetaData", "Begin");
            // The busy state is set before checking for a document, so it is set even when nothing
            // is open.
            UiServices.SetBusyState();
            // The metadata is shown only after the current selection lists and selections are
            // cleared, so no stale elements remain in the panel.
            if (Document != null)
            {
                //Clear List
                ClearList(true);
                //Clear Selection if any
                SelectionHandler.ClearSelection();

                //show MetaData as Property
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>()
                    .Publish(new List<PDFElement>() { Document.MetaData });
                // This title is what lets OnLoad publish an empty list while metadata is shown.
                PropertiesTitle = SataLiteResources.UI.Metadata;
                SetFocuse(PanelNames.PropertyRegion.ToString());
            }
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "ModifyMetaData", "Finish");
        }
        #endregion
        /// <summary>
        /// Handles validation results keyed by model element. For each entry whose first listed
        /// element is metadata, the metadata is shown in the properties panel.
        /// </summary>
        private void OnValidate(Dictionary<IModelElement, List<IModelElement>> modelElementsLst)
        {
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "OnValidate", "Begin");
            // An open undo batch on the document is ended before any metadata panel changes are
            // made.
            if (Document != null && UndoService.Current[Document].IsInBatch)
                UndoService.Current[Document].EndChangeSetBatch();
            // Guards the panel-show event so it is published at most once per call, however many
            // metadata entries there are.
            bool visible = true;
            foreach (var lst in modelElementsLst)
            {
                // Entries with an empty list yield null here and are skipped, as are entries whose
                // first element is not metadata.
                var modelElement = lst.Value.FirstOrDefault();
                if (modelElement == null)
                    continue;
                if (modelElement.GetElementType() != ElementType.MetaData)
                {
                    continue;
                }
                // Publishes a tuple request to make the properties region visible without bringing
                // it to view.
                if (visible)
                {
                    //continue process and bring properties region
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>()
                        .Publish(new Tuple<string, Visibility, bool>($"Property{REGION}", Visibility.Visible, false));
                    visible = false;
                }
                // Runs once for each metadata entry, not just the first.
                ModifyMetaData();
            }
            ActionLogger.GetInstance.Log(Constants.CommonLook_Editor, "ShellViewModel", "OnValidate", "Finish");
        }

        /// <summary>
        /// current Tag File Name
        /// </summary>
        public string Title
        {
            get
            {
                // With no open document or model, the title is only this prefix; otherwise the
                // open PDF's file path is appended.
                string title = "CommonLook PDF - ";

                //Get PDF file path from an open PDF
                PDFDocument doc = Document;
                if (doc != null && doc.ModelDocument != null)
                {
                    IModel pdfModel = doc.ModelDocument.GetModel();
                    if (pdfModel != null) title += pdfModel.GetAcrobatFilePath();
                }

                return title;
            }
        }

        /// <summary>
        /// Sets the Properties Title ex: Structural properties,Untagged properties and Metadata
        /// </summary>
        public string PropertiesTitle
        {
            get
            {
                return _proprtiesTitle;
            }
            private set
            {
                // Change notification is raised only when the value actually changes, and only
                // this class can set it.
                if (_proprtiesTitle != value)
                {
                    _proprtiesTitle = value;
                    RaisePropertyChanged(() => PropertiesTitle);
                }
            }
        }

        /// <summary>
        /// Keyboard Command Binding Collection for Shell View, it is bind
        /// with View and All viewModel can add command binding to this collection
        /// </summary>
        public CommandBindingCollection CommandBindings
        {
            // A single collection returned by reference, so command bindings added by any view
            // model go into the collection the shell view uses.
            get { return _CommandBindings; }
        }

        /// <summary>
        /// Determines whether to consider elements containing only space characters to be empty elements
        /// </summary>
        public bool ConsiderElementsContainingOnlySpacesToBeEmpty
        {
            get { return _considerElementsContainingOnlySpacesToBeEmpty; }
            set
            {
                // Setting the same value does nothing. A new value is stored, saved to the user
                // settings as "True" or "False", and then announced.
                if (ConsiderElementsContainingOnlySpacesToBeEmpty != value)
                {
                    _considerElementsContainingOnlySpacesToBeEmpty = value;

                    //Save value to AppConfig
                    AppConfig.SetUserSettings(SettingsPropertyName.ConsiderElementsContainingOnlySpacesToBeEmpty.ToString(), value ? bool.TrueString : bool.FalseString);

                    RaisePropertyChanged(() => ConsiderElementsContainingOnlySpacesToBeEmpty);
                }
            }
        }
    }
}
