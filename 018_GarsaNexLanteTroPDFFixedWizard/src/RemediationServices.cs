/*
 * Applies accessibility edits to the open PDF document model for the fixed wizard: metadata flags,
 * tag text attributes, table headers, role maps, bookmarks, annotations, optional content configs
 * and spelling corrections. Most public methods follow one path. They ask the passed model element
 * for its view object with GetObject, type-test that object and its StructureElement, open a
 * MonitoredUndo UndoBatch on the element to be changed, change it and return true; a failed test
 * returns false. Document-wide methods fetch the current document from DocumentFactory.GetDocument
 * instead. Several methods only select a view and call a view-model command, or publish a Prism
 * event on DocumentFactory.TheEventAggregator, so their true result means the request was made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Remediation;
using System.IO;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Holds no fields. Each call reads the current document, the tag root and the event aggregator
    /// again from static entry points (DocumentFactory, TagsRootViewModel.CurrentTagRoot), and logs
    /// through ActionLogger.GetInstance. Results therefore depend on which document is active at
    /// the time of the call. Most document-wide methods return false when no document is open.
    /// </summary>
    public class RemediationServices : IRemediationServices
    {
        /// <summary>
        /// Sets the display doc title. 
        /// </summary>
        /// <returns>True if operation is success.</returns>
        public bool SetDisplayDocTitle()
        {
            // Sets the value and the HasDisplayDocTitle presence flag together inside one batch
            // anchored on document.MetaData, so a single undo reverts both. Returns false only
            // when DocumentFactory has no current document.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDisplayDocTitle", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null)
            {
                using (new MonitoredUndo.UndoBatch(document.MetaData, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetDisplayDocTitle))
                {
                    document.MetaData.DisplayDocTitle = true;
                    document.MetaData.HasDisplayDocTitle = true;
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDisplayDocTitle", "Finish");

            return success;
        }

        /// <summary>
        /// Untag single tag, while keeping any children of that tag
        /// </summary>
        /// <returns></returns>
        public bool UntagElement(CyviDor.Model.IModelElement element)
        {
            // Works only for a view object that is an IStructureViewModel whose StructureElement
            // is a PDFElement; any other view, or a null one, gives false. The removal is
            // delegated to the view's DeleteAndUntagMe, and the batch is anchored on the element
            // being removed. element must not be null, because GetObject is called on it before
            // any check.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "UntagElement", "Begin");

            bool success = false;

            object viewObject = element.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.PDFElement)
                    {
                        using (new MonitoredUndo.UndoBatch((structView.StructureElement as Infrastructure.PDFElement), GarsaNex.LanteTro.PDF.SataLiteResources.Operations.Untag))
                        {
                            structView.DeleteAndUntagMe();
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "UntagElement", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the alternate text for a given element
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="altText"></param>
        /// <returns></returns>
        public bool SetAltTextForElement(CyviDor.Model.ITag tag, string altText)
        {
            // This is the pattern the three text setters share: call GetObject on the tag, require
            // an IStructureViewModel whose StructureElement is a RoleMappedElement, then assign
            // inside an UndoBatch anchored on that element. The value is stored as given, so null
            // or empty text is written without a check. Clearing is done by RemoveAltTextFromTag,
            // which also resets HasAltText.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetAltTextForElement", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetAltTextForElement))
                        {
                            element.AltText = altText;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetAltTextForElement", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the actual text for a given element
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="actualText"></param>
        /// <returns></returns>
        public bool SetActualTextForElement(CyviDor.Model.ITag tag, string actualText)
        {
            // Same path as SetAltTextForElement, but it writes ActualText. HasActualText is not
            // assigned here, whereas RemoveActualTextFromTag clears both the text and the flag.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetActualTextForElement", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetActualTextForElement))
                        {
                            element.ActualText = actualText;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetActualTextForElement", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the expansion text for a given element
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="expansionText"></param>
        /// <returns></returns>
        public bool SetExpansionTextForElement(CyviDor.Model.ITag tag, string expansionText)
        {
            // Writes ExpansionText through the same RoleMappedElement path. A tag whose view or
            // element is of another type returns false and the element is left unchanged.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetExpansionTextForElement", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetExpansionTextForElement))
                        {
                            element.ExpansionText = expansionText;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetExpansionTextForElement", "Finish");

            return success;
        }

        /// <summary>
        /// Creates tag as parent of selected tag(s)
        /// </summary>
        /// <param name="child">child tag to be grouped</param>
        /// <param name="tagName">Name of the new tag to be created</param>
        /// <returns>True if operation is success, false if operation fail.</returns>
        public bool CreateTagAsParent(CyviDor.Model.IModelElement child, string tagName)
        {
            // Does not build the new tag itself. It makes this view the only selected item and
            // publishes an Operation on the Prism CompositePresentationEvent<Operation>, carrying
            // CreateTagAsParent with tagName as CommandParameter, so the work is left to whatever
            // subscribes to that event. Both the event aggregator and an active
            // ModelElementSelectionHandler must exist; selectHandler is fetched only for that
            // check.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CreateTagAsParent", "Begin");

            bool success = false;

            object viewObject = child.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;

                    Infrastructure.ModelElementSelectionHandler selectHandler = Infrastructure.ModelElementSelectionHandler.GetActiveInstance();
                    if (Infrastructure.Models.DocumentFactory.TheEventAggregator != null && selectHandler != null)
                    {
                        if (structView.StructureElement as Infrastructure.PDFElement != null)
                        {
                            using (new MonitoredUndo.UndoBatch(structView.StructureElement as Infrastructure.PDFElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.CreateTagAsParent))
                            {
                                // Clearing MultipleSelectionService before setting IsSelected
                                // leaves this view as the only selected item, so the selection the
                                // operation sees holds just this tag and not one left over from
                                // earlier actions.
                                structView.MultipleSelectionService.Clear();
                                structView.IsSelected = true;
                                Infrastructure.Operation op = new Infrastructure.Operation(GarsaNex.LanteTro.PDF.SataLiteResources.Operations.CreateTagAsParent);
                                op.CommandParameter = tagName;
                                // success is set right after Publish, so it records that the
                                // request was sent, not what the subscriber did with it.
                                Infrastructure.Models.DocumentFactory.TheEventAggregator.GetEvent<Microsoft.Practices.Prism.Events.CompositePresentationEvent<Infrastructure.Operation>>().Publish(op);
                                success = true;
                            }
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CreateTagAsParent", "Finish");

            return success;
        }

        /// <summary>
        /// Convert tag to new tag type
        /// </summary>
        /// <param name="tag">tag to be converted</param>
        /// <param name="tagName">name of new tag type</param>
        /// <returns>True if operation is success, false if operation fail.</returns>
        public bool ConvertTag(CyviDor.Model.ITag tag, string tagName)
        {
            // Retypes the tag by assigning tagName to the RoleMappedElement's Type property. The
            // name is not checked against known element types, so any string is stored as given.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ConvertTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetExpansionTextForElement))
                        {
                            element.Type = tagName;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ConvertTag", "Finish");

            return success;
        }

        /// <summary>
        /// Linearize table while preserving visual row and column order
        /// </summary>
        /// <param name="table">table to be linearized</param>
        /// <returns>True if table linearization is success, false if otherwise</returns>
        public bool LinearizeTableHorizontally(CyviDor.Model.ITag table)
        {
            // Requires the view object to be an ITableViewModel, not just a structure view,
            // because LinearizeHorizontally is a member of the table view. The element check only
            // confirms a RoleMappedElement to anchor the batch; the reordering of rows and columns
            // happens inside LinearizeHorizontally.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "LinearizeTableHorizontally", "Begin");

            bool success = false;

            object viewObject = table.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.ITableViewModel)
                {
                    Infrastructure.Interfaces.ITableViewModel structView = viewObject as Infrastructure.Interfaces.ITableViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        using (new MonitoredUndo.UndoBatch(structView.StructureElement as Infrastructure.RoleMappedElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.LinearizeHorizontally))
                        {
                            structView.LinearizeHorizontally();
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "LinearizeTableHorizontally", "Finish");

            return success;
        }

        /// <summary>
        /// Linearize table while only preserving visual column order
        /// </summary>
        /// <param name="table">table to be linearized</param>
        /// <returns>True if table linearization is success, false if otherwise</returns>
        public bool LinearizeTableVertically(CyviDor.Model.ITag table)
        {
            // Mirror of LinearizeTableHorizontally that calls LinearizeVertically, with the same
            // type requirements and the same batch anchor.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "LinearizeTableVertically", "Begin");

            bool success = false;

            object viewObject = table.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.ITableViewModel)
                {
                    Infrastructure.Interfaces.ITableViewModel structView = viewObject as Infrastructure.Interfaces.ITableViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        using (new MonitoredUndo.UndoBatch(structView.StructureElement as Infrastructure.RoleMappedElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.LinearizeVertically))
                        {
                            structView.LinearizeVertically();
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "LinearizeTableVertically", "Finish");

            return success;
        }

        /// <summary>
        /// Set Data Table Headers (Checkpoint)
        /// </summary>
        /// <param name="table">table whose headers are set</param>
        /// <param name="numColHeaderRows">number of column header rows</param>
        /// <param name="numRowHeaderColumns">number of row header columns</param>
        /// <returns>True if setting data table headers success, false if otherwise</returns>
        public bool SetDataTableHeaders(CyviDor.Model.ITag table, int numColHeaderRows, int numRowHeaderColumns)
        {
            // Marks the header cells of a table in two groups. The first numColHeaderRows rows
            // become column headers, and below them the first numRowHeaderColumns columns become
            // row headers. Each group is handled in two passes, first retyping cells to TH and
            // then setting Scope, each pass in its own UndoBatch opened inside the outer one.
            // Cells are looked up through Validation.TableUtilities built from the table tag, and
            // a reload event is published once all passes are done.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDataTableHeaders", "Begin");

            bool success = false;

            object viewObject = table.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.ITableViewModel)
                {
                    // TableUtilities supplies the grid used below: GetNumRows, GetNumCols, and
                    // GetCell by a string key of the form row,column.
                    Validation.TableUtilities tableUtil = new Validation.TableUtilities(table);
                    Infrastructure.Interfaces.ITableViewModel structView = viewObject as Infrastructure.Interfaces.ITableViewModel;


                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.TableElement)
                    {
                        Infrastructure.TableElement element = structView.StructureElement as Infrastructure.TableElement;
                        var undoService = MonitoredUndo.UndoService.Current[Infrastructure.Models.DocumentFactory.GetDocument()];
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetDataTableHeaders))
                        {
                            var numCols = tableUtil.GetNumCols();
                            var numRows = tableUtil.GetNumRows();

                            // The requested counts are capped at the table size so the loops stay
                            // on the grid. With 5 rows, numColHeaderRows 7 becomes 5, every row
                            // becomes a column header row, and no rows are left for row headers.
                            // Only the upper bound is capped.
                            numColHeaderRows = numColHeaderRows > numRows ? numRows : numColHeaderRows;
                            numRowHeaderColumns = numRowHeaderColumns > numCols ? numCols : numRowHeaderColumns;

                            var tags = new List<CyviDor.Model.ITag>();

                            // Get row header cells
                            for (int i = numColHeaderRows; i < numRows; i++)
                            {
                                // Rows start at numColHeaderRows, so the top-left corner cells are
                                // left to the column-header group. Example: with 5 rows, 4
                                // columns, 1 header row and 1 header column, the row headers are
                                // keys 1,0 2,0 3,0 4,0, and 0,0 is left for the column pass.
                                for (int j = 0; j < numRowHeaderColumns; j++)
                                {
                                    var cellIndex = $"{i},{j}";
                                    var cell = tableUtil.GetCell(cellIndex);
                                    // A key with no cell returns null and is skipped, so tags
                                    // holds only real cells. cell.Cell is the model tag that the
                                    // passes below retype.
                                    if (cell != null)
                                    {
                                        tags.Add(cell.Cell);
                                    }
                                }
                            }

                            using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetDataTableHeaders))
                            {
                                // Set role of row header cells to TH
                                tags.ForEach(cell =>
                                {
                                    // Each cell's view object is fetched here and fetched again in
                                    // the scope pass instead of being reused, so the second pass
                                    // sees whatever StructureElement the Type change left on the
                                    // cell.
                                    var cellObj = cell.GetObject();
                                    if (cellObj != null && structView is Infrastructure.Interfaces.IStructureViewModel)
                                    {
                                        var structViewCell = cellObj as Infrastructure.Interfaces.IStructureViewModel;
                                        // Only TableCellElement cells are retyped. Assigning
                                        // ElementType.TH.ToString() to Type is the step that makes
                                        // a cell a header.
                                        if (structViewCell.StructureElement != null && structViewCell.StructureElement is
                                                Infrastructure.TableCellElement)
                                        {
                                            (structViewCell.StructureElement as Infrastructure.TableCellElement)
                                                .Type = CyviDor.Model.ElementType.TH.ToString();
                                        }
                                    }
                                });
                            }

                            using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetDataTableHeaders))
                            {
                                // Set scope of row header cells
                                tags.ForEach(cell =>
                                {
                                    var cellObj = cell.GetObject();
                                    if (cellObj != null && structView is Infrastructure.Interfaces.IStructureViewModel)
                                    {
                                        var structViewCell = cellObj as Infrastructure.Interfaces.IStructureViewModel;
                                        // The scope pass filters on TableHeaderElement, so only
                                        // cells whose element is a TableHeaderElement at this
                                        // point get a Scope. Row headers get
                                        // TableHeaderScope.Row.ToString().
                                        if (structViewCell.StructureElement != null && structViewCell.StructureElement is
                                                Infrastructure.TableHeaderElement)
                                        {
                                            (structViewCell.StructureElement as Infrastructure.TableHeaderElement)
                                                .Scope = Infrastructure.TableHeaderScope.Row.ToString();
                                        }
                                    }
                                });
                            }

                            // Get column header cells
                            tags = new List<CyviDor.Model.ITag>();

                            // Column headers cover the full width, columns 0 to numCols - 1, of
                            // the first numColHeaderRows rows. With 4 columns and 1 header row
                            // that is 0,0 0,1 0,2 0,3, so the corner cell 0,0 ends up with Column
                            // scope.
                            for (int i = 0; i < numColHeaderRows; i++)
                            {
                                for (int j = 0; j < numCols; j++)
                                {
                                    var cellIndex = $"{i},{j}";
                                    var cell = tableUtil.GetCell(cellIndex);
                                    if (cell != null)
                                    {
                                        tags.Add(cell.Cell);
                                    }
                                }
                            }

                            using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetDataTableHeaders))
                            {
                                // Set role of column header cells to TH
                                tags.ForEach(cell =>
                                {
                                    var cellObj = cell.GetObject();
                                    if (cellObj != null && structView is Infrastructure.Interfaces.IStructureViewModel)
                                    {
                                        var structViewCell = cellObj as Infrastructure.Interfaces.IStructureViewModel;
                                        if (structViewCell.StructureElement != null && structViewCell.StructureElement is
                                                Infrastructure.TableCellElement)
                                        {
                                            (structViewCell.StructureElement as Infrastructure.TableCellElement)
                                                .Type = CyviDor.Model.ElementType.TH.ToString();
                                        }
                                    }
                                });
                            }
                            // Same fresh read of each cell's view as in the row scope pass. Cells
                            // whose element is now a TableHeaderElement get
                            // TableHeaderScope.Column.ToString().
                            using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetDataTableHeaders))
                            {
                                // Set scope of column header cells
                                tags.ForEach(cell =>
                                {
                                    var cellObj = cell.GetObject();
                                    if (cellObj != null && structView is Infrastructure.Interfaces.IStructureViewModel)
                                    {
                                        var structViewCell = cellObj as Infrastructure.Interfaces.IStructureViewModel;
                                        if (structViewCell.StructureElement != null && structViewCell.StructureElement is
                                                Infrastructure.TableHeaderElement)
                                        {
                                            (structViewCell.StructureElement as Infrastructure.TableHeaderElement).Scope =
                                                Infrastructure.TableHeaderScope.Column.ToString();
                                        }
                                    }
                                });
                            }

                            // ReloadTableCompositePresentationEvent is published with true once,
                            // after all four passes have run. success does not depend on it: it is
                            // true even when no event aggregator exists or no cell matched.
                            if (Infrastructure.Models.DocumentFactory.TheEventAggregator != null)
                            {
                                Infrastructure.Models.DocumentFactory.TheEventAggregator
                                    .GetEvent<Infrastructure.ReloadTableCompositePresentationEvent>().Publish(true);
                            }
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDataTableHeaders", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the page tab order by Element Structure.
        /// </summary>
        /// <param name="page">Page</param>
        /// <returns>True if operation is success ;otherwise false.</returns>
        public bool SetTabOrderForPageToStructure(CyviDor.Model.IPage page)
        {
            // Finds the page element in document.UntaggedRoot.Pages whose PageNumber equals
            // page.GetNumber() + 1, so a page whose GetNumber() is 0 matches PageNumber 1. If no
            // page matches, the method returns false. Otherwise Tabs is set to PageTabOrder.S
            // inside a batch anchored on that page element.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTabOrderForPageToStructure", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.UntaggedRoot != null && document.UntaggedRoot.Pages != null)
            {
                int activePageNumber = page.GetNumber() + 1;

                Infrastructure.PageElement currentActivePage = document.UntaggedRoot.Pages.FirstOrDefault(p => p.PageNumber == activePageNumber);
                if (currentActivePage != null)
                {
                    using (new MonitoredUndo.UndoBatch(currentActivePage, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetTabOrderForPageToStructure))
                    {
                        currentActivePage.Tabs = Infrastructure.PageTabOrder.S;
                        success = true;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTabOrderForPageToStructure", "Finish");

            return success;
        }

        /// <summary>
        /// Tag an untagged annotation in-place on the root
        /// </summary>
        /// <param name="annotation"></param>
        /// <returns></returns>
        public bool TagUntaggedAnnotationInPlace(CyviDor.Model.IAnnotation annotation)
        {
            // Tagging is requested, not performed here. The AnnotationElement behind an untagged
            // view is wrapped as the only item of one TagAnnotations entry keyed by the
            // annotation's page number, and that list is published on
            // TagAnnotationsCompositePresentationEvent. The method needs an open document, an
            // IUntaggedViewModel view and an event aggregator; true means the event was published.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "TagUntaggedAnnotationInPlace", "Begin");

            bool success = false;

            if (Infrastructure.Models.DocumentFactory.GetDocument() != null)
            {
                object viewObject = annotation.GetObject();

                if (viewObject != null)
                {
                    if (viewObject is Infrastructure.Interfaces.IUntaggedViewModel)
                    {
                        Infrastructure.Interfaces.IUntaggedViewModel untaggedView = viewObject as Infrastructure.Interfaces.IUntaggedViewModel;
                        if (untaggedView.PDFElement != null && untaggedView.PDFElement is Infrastructure.AnnotationElement)
                        {
                            Infrastructure.AnnotationElement element = untaggedView.PDFElement as Infrastructure.AnnotationElement;
                            if (element != null && Infrastructure.Models.DocumentFactory.TheEventAggregator != null)
                            {
                                using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.TagUntaggedAnnotationInPlace))
                                {
                                    // The event payload is a list of per-page groups. Here it
                                    // holds one group with one element, the same shape
                                    // TagAnnotation builds from its grouping by page.
                                    List<Infrastructure.BasicElement> annotations = new List<Infrastructure.BasicElement>();
                                    annotations.Add(element);
                                    int pageNumber = annotation.GetPageNumber();
                                    List<Infrastructure.Behaviors.TagAnnotations> elementsToTag = new List<Infrastructure.Behaviors.TagAnnotations>();
                                    elementsToTag.Add(new Infrastructure.Behaviors.TagAnnotations(pageNumber, annotations));
                                    Infrastructure.Models.DocumentFactory.TheEventAggregator.GetEvent<Infrastructure.Behaviors.TagAnnotationsCompositePresentationEvent>().Publish(elementsToTag);
                                    success = true;
                                }
                            }
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "TagUntaggedAnnotationInPlace", "Finish");

            return success;
        }

        /// <summary>
        /// Set Tool Tip For FormField
        /// </summary>
        /// <param name="annotation"></param>
        /// <param name="toolTip"></param>
        /// <returns></returns>
        public bool SetToolTipForFormField(CyviDor.Model.IAnnotation annotation, string toolTip)
        {
            // Accepts the annotation from either panel. An untagged view yields its PDFElement
            // when that is any AnnotationElement; a structure view yields its StructureElement
            // only if it is already a WidgetAnnotationElement.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetToolTipForFormField", "Begin");

            bool success = false;

            Infrastructure.AnnotationElement annotationElement = null;
            object viewObject = annotation.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IUntaggedViewModel)
                {
                    Infrastructure.Interfaces.IUntaggedViewModel untaggedView = viewObject as Infrastructure.Interfaces.IUntaggedViewModel;
                    if (untaggedView.PDFElement != null && untaggedView.PDFElement is Infrastructure.AnnotationElement)
                    {
                        annotationElement = untaggedView.PDFElement as Infrastructure.AnnotationElement;
                    }
                }
                else if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.WidgetAnnotationElement)
                    {
                        annotationElement = structView.StructureElement as Infrastructure.WidgetAnnotationElement;
                    }
                }

                // This check is what filters the untagged path, which so far has only required an
                // AnnotationElement; for the structure path it repeats the earlier test. A
                // non-widget annotation returns false and no Tooltip is written.
                if (annotationElement != null && annotationElement is Infrastructure.WidgetAnnotationElement)
                {
                    (annotationElement as Infrastructure.WidgetAnnotationElement).Tooltip = toolTip;
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetToolTipForFormField", "Finish");

            return success;
        }

        /// <summary>
        /// Removes the alt text from the tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool RemoveAltTextFromTag(CyviDor.Model.ITag tag)
        {
            // Clears the text and sets HasAltText to false in one batch, so undo restores the text
            // and the flag together. RemoveActualTextFromTag and RemoveExpansionTextFromTag follow
            // the same two-field pattern.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveAltTextFromTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.RemoveAltTextFromTag))
                        {
                            element.AltText = string.Empty;
                            element.HasAltText = false;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveAltTextFromTag", "Finish");

            return success;
        }

        /// <summary>
        /// Removes the actual text from the tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool RemoveActualTextFromTag(CyviDor.Model.ITag tag)
        {
            // Same two-field clear as RemoveAltTextFromTag, applied to ActualText and
            // HasActualText.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveActualTextFromTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.RemoveActualTextFromTag))
                        {
                            element.ActualText = string.Empty;
                            element.HasActualText = false;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveActualTextFromTag", "Finish");

            return success;
        }

        /// <summary>
        /// Removes the expansion text from tag.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public bool RemoveExpansionTextFromTag(CyviDor.Model.ITag tag)
        {
            // Clears ExpansionText and HasExpansionText together. A tag whose element is not a
            // RoleMappedElement returns false.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveExpansionTextFromTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.RemoveExpansionTextFromTag))
                        {
                            element.ExpansionText = string.Empty;
                            element.HasExpansionText = false;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveExpansionTextFromTag", "Finish");

            return success;
        }

        /// <summary>
        /// Resets the linked headers for cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns></returns>
        public bool ResetLinkedHeadersForCell(CyviDor.Model.ITag cell)
        {
            // Sets the cell's Headers to null, not to an empty list; SetLinkedHeadersForCell with
            // null gives the same result. Only a TableCellElement qualifies, so passing the table
            // tag or a row tag returns false.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ResetLinkedHeadersForCell", "Begin");

            bool success = false;

            object viewObject = cell.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.TableCellElement)
                    {
                        Infrastructure.TableCellElement element = structView.StructureElement as Infrastructure.TableCellElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.ResetLinkedHeadersForCell))
                        {
                            element.Headers = null;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ResetLinkedHeadersForCell", "Finish");

            return success;
        }

        /// <summary>
        /// Assign Linked Headers From Scope
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="isOneLevel">if set to <c> true</c> [is one level].</param>
        /// <returns></returns>
        public bool AssignLinkedHeadersFromScope(CyviDor.Model.ITag table, bool isOneLevel = true)
        {
            // Makes the table view the only selected item and then calls
            // CreateLinkedHeader(isOneLevel) on it, so the header links derived from scopes are
            // computed by the table view model. isOneLevel defaults to true and is passed through
            // unchanged. The view must be an ITableViewModel whose element is a TableElement; any
            // other view returns false.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "AssignLinkedHeadersFromScope", "Begin");

            bool success = false;

            object viewObject = table.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.ITableViewModel)
                {
                    Infrastructure.Interfaces.ITableViewModel structView = viewObject as Infrastructure.Interfaces.ITableViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.TableElement)
                    {
                        using (new MonitoredUndo.UndoBatch(structView.StructureElement as Infrastructure.TableElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.AssignLinkedHeadersFromScope))
                        {
                            structView.MultipleSelectionService.Clear();
                            structView.IsSelected = true;
                            structView.CreateLinkedHeader(isOneLevel);
                            success = true;
                        }
                    }
                }
            }


            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "AssignLinkedHeadersFromScope", "Finish");

            return success;
        }

        /// <summary>
        /// Regenerates the bookmarks for the document.
        /// </summary>
        /// <returns></returns>
        public bool RegenerateBookmarks()
        {
            // Needs both a document and its BookMarkRoot. The rebuild is
            // BookMarkRoot.RegenerateBookmark, run inside a batch anchored on the whole document
            // and not on a single element.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RegenerateBookmarks", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.BookMarkRoot != null)
            {
                using (new MonitoredUndo.UndoBatch(document, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.RegenerateBookmarks))
                {
                    document.BookMarkRoot.RegenerateBookmark();
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RegenerateBookmarks", "Finish");

            return success;
        }

        /// <summary>
        /// Deletes the bookmark.
        /// </summary>
        /// <param name="bookmark">The bookmark.</param>
        /// <returns></returns>
        public bool DeleteBookmark(CyviDor.Model.IBookmark bookmark)
        {
            // Unlike the tag methods, this one checks its argument for null first. The bookmark
            // view becomes the only selected item before Delete runs, so the selection Delete sees
            // holds just this bookmark.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "DeleteBookmark", "Begin");

            bool success = false;

            if (bookmark != null)
            {
                object viewObject = bookmark.GetObject();

                if (viewObject != null)
                {
                    if (viewObject is Infrastructure.Interfaces.IBookmarkViewModel)
                    {
                        Infrastructure.Interfaces.IBookmarkViewModel bookmarkView = viewObject as Infrastructure.Interfaces.IBookmarkViewModel;
                        if (bookmarkView.Element != null)
                        {
                            using (new MonitoredUndo.UndoBatch(bookmarkView.Element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.DeleteBookmark))
                            {
                                bookmarkView.MultipleSelectionService.Clear();
                                bookmarkView.IsSelected = true;
                                bookmarkView.Delete();
                                success = true;
                            }
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "DeleteBookmark", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the contents attribute for a link annotation
        /// </summary>
        /// <param name="annot"></param>
        /// <param name="contents"></param>
        /// <returns></returns>
        public bool SetContentsAttributeForLinkAnnotation(CyviDor.Model.IAnnotation annot, string contents)
        {
            // Resolves an AnnotationElement from an untagged view's PDFElement or from a structure
            // view's StructureElement, then writes Contents. Any AnnotationElement subtype is
            // accepted, not only link annotations.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetContentsAttributeForLinkAnnotation", "Begin");

            bool success = false;

            Infrastructure.AnnotationElement annotationElement = null;
            object viewObject = annot.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IUntaggedViewModel)
                {
                    Infrastructure.Interfaces.IUntaggedViewModel untaggedView = viewObject as Infrastructure.Interfaces.IUntaggedViewModel;
                    if (untaggedView.PDFElement != null && untaggedView.PDFElement is Infrastructure.AnnotationElement)
                    {
                        annotationElement = untaggedView.PDFElement as Infrastructure.AnnotationElement;
                    }
                }
                else if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.AnnotationElement)
                    {
                        annotationElement = structView.StructureElement as Infrastructure.AnnotationElement;
                    }
                }

                if (annotationElement != null)
                {
                    using (new MonitoredUndo.UndoBatch(annotationElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetContentsAttributeForLinkAnnotation))
                    {
                        annotationElement.Contents = contents;
                        success = true;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetContentsAttributeForLinkAnnotation", "Finish");

            return success;
        }

        /// <summary>
        /// Merges the parent of tag with itself
        /// </summary>
        /// <param name="tag">tag whose parent will be flattened</param>
        /// <returns></returns>
        public bool LevelUpChildrenOfTag(CyviDor.Model.ITag tag)
        {
            // Selects the tag's children, not the tag itself, and then calls LevelUp on the tag's
            // view, so the selection LevelUp sees holds the children. Children must be non-null.
            // Each child must be an IStructureViewModel, because the foreach casts every child to
            // that interface and a child of another type throws InvalidCastException.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "LevelUpChildrenOfTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement &&
                        structView.Children != null)
                    {
                        using (new MonitoredUndo.UndoBatch(structView.StructureElement as Infrastructure.RoleMappedElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.LevelUpChildrenOfTag))
                        {
                            structView.MultipleSelectionService.Clear();
                            foreach (Infrastructure.Interfaces.IStructureViewModel view in structView.Children)
                            {
                                view.IsSelected = true;
                            }
                            structView.LevelUp();
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "LevelUpChildrenOfTag", "Finish");

            return success;
        }

        /// <summary>
        /// Merges the parent of tag with itself
        /// </summary>
        /// <param name="element">tag whose parent will be flattened</param>
        /// <returns></returns>
        public bool LevelUpElement(CyviDor.Model.IModelElement element)
        {
            // Same call as LevelUpChildrenOfTag, but the element itself is the only selected item,
            // and it only needs to be a PDFElement rather than a RoleMappedElement.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "LevelUpElement", "Begin");

            bool success = false;

            object viewObject = element.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.PDFElement)
                    {
                        using (new MonitoredUndo.UndoBatch(structView.StructureElement as Infrastructure.PDFElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.LevelUpElement))
                        {
                            structView.MultipleSelectionService.Clear();
                            structView.IsSelected = true;
                            structView.LevelUp();
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "LevelUpElement", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the document language.
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public bool SetDocumentLanguage(string lang)
        {
            // Writes lang to MetaData.Language without checking its form, so an empty or null
            // value is stored as given. The batch is anchored on MetaData, as in the other
            // metadata setters that open a batch.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentLanguage", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null)
            {
                using (new MonitoredUndo.UndoBatch(document.MetaData, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetDocumentLanguage))
                {
                    document.MetaData.Language = lang;
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentLanguage", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the document country.
        /// </summary>
        /// <param name="country"></param>
        /// <returns></returns>
        public bool SetDocumentCountry(string country)
        {
            // Same as SetDocumentLanguage, for MetaData.Country.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentCountry", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null)
            {
                using (new MonitoredUndo.UndoBatch(document.MetaData, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetDocumentCountry))
                {
                    document.MetaData.Country = country;
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentCountry", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the tag language.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public bool SetTagLanguage(CyviDor.Model.ITag tag, string lang)
        {
            // Tag-level counterpart of SetDocumentLanguage: it sets Language on the tag's
            // RoleMappedElement and leaves the document-level value unchanged.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTagLanguage", "Begin");

            bool success = false;
            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetTagLanguage))
                        {
                            element.Language = lang;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTagLanguage", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the tag country.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="country"></param>
        /// <returns></returns>
        public bool SetTagCountry(CyviDor.Model.ITag tag, string country)
        {
            // Country counterpart of SetTagLanguage, on the same RoleMappedElement path.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTagCountry", "Begin");

            bool success = false;
            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetTagCountry))
                        {
                            element.Country = country;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTagCountry", "Finish");

            return success;
        }

        /// <summary>
        /// Sets List of Linked Headers (header elements) for cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns></returns>
        public bool SetLinkedHeadersForCell(CyviDor.Model.ITag cell, List<string> linkedHeaders)
        {
            // Assigns linkedHeaders to the TableCellElement's Headers as given; passing null has
            // the same effect as ResetLinkedHeadersForCell. The strings are not checked against
            // any header element in the table.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetLinkedHeadersForCell", "Begin");

            bool success = false;

            object viewObject = cell.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.TableCellElement)
                    {
                        Infrastructure.TableCellElement element = structView.StructureElement as Infrastructure.TableCellElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetLinkedHeadersForCell))
                        {
                            element.Headers = linkedHeaders;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetLinkedHeadersForCell", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the document to NO-SUSPECTS
        /// </summary>
        /// <returns></returns>
        public bool SetNoSuspects()
        {
            // Sets MetaData.Suspects to false inside a batch on MetaData. Returns false only when
            // no document is open.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetNoSuspects", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null)
            {
                using (new MonitoredUndo.UndoBatch(document.MetaData, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetNoSuspects))
                {
                    document.MetaData.Suspects = false;
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetNoSuspects", "Finish");

            return success;
        }


        /// <summary>
        /// Generates List ITEMs from the children of this List LBODY
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool GenerateListFromTag(CyviDor.Model.ITag tag)
        {
            // Delegates to the view's GenerateFromTag, passing the view itself and ElementType.L,
            // and returns whatever that call returns. Any undo batching is left to
            // GenerateFromTag.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "GenerateListFromTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null)
                    {
                        success = structView.GenerateFromTag(structView, CyviDor.Model.ElementType.L);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "GenerateListFromTag", "Finish");

            return success;
        }

        /// <summary>
        /// Generates Table TRs/THs/TDs from the children of Table
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool GenerateTableFromTag(CyviDor.Model.ITag tag)
        {
            // Same delegation as GenerateListFromTag, with ElementType.Table.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "GenerateTableFromTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null)
                    {
                        success = structView.GenerateFromTag(structView, CyviDor.Model.ElementType.Table);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "GenerateTableFromTag", "Finish");

            return success;
        }

        /// <summary>
        /// Generates the TOC/TOCI/Link structure
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool GenerateTOCFromTag(CyviDor.Model.ITag tag)
        {
            // Same delegation as GenerateListFromTag, with ElementType.TOC.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "GenerateTOCFromTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null)
                    {
                        success = structView.GenerateFromTag(structView, CyviDor.Model.ElementType.TOC);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "GenerateTOCFromTag", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the list numbering.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="listNumbering">The list numbering.</param>
        /// <returns></returns>
        public bool SetListNumbering(CyviDor.Model.ITag list, string listNumbering)
        {
            // Only a ListElement qualifies. The numbering string is stored without validation.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetListNumbering", "Begin");

            bool success = false;

            object viewObject = list.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.ListElement)
                    {
                        Infrastructure.ListElement element = structView.StructureElement as Infrastructure.ListElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetListNumbering))
                        {
                            element.ListNumbering = listNumbering;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetListNumbering", "Finish");

            return success;
        }

        /// <summary>
        /// Removes the role map entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns></returns>
        public bool RemoveRoleMapEntry(CyviDor.Model.IEntry entry)
        {
            // A null entry or a missing document returns false. Otherwise both steps below run in
            // one batch anchored on the RoleMap.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveRoleMapEntry", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && entry != null)
            {
                // The RoleMap is built from the entry, not looked up in document.RoleMaps. Delete
                // is called on this new object, and Remove is then given the same object.
                Infrastructure.RoleMap roleMap = new Infrastructure.RoleMap(entry);
                using (new MonitoredUndo.UndoBatch(roleMap, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.RemoveRoleMaps))
                {
                    roleMap.Delete();
                    document.RoleMaps.Remove(roleMap);
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveRoleMapEntry", "Finish");

            return success;
        }

        /// <summary>
        /// Create a new role map
        /// </summary>
        /// <param name="customTag"></param>
        /// <param name="mappedTo"></param>
        /// <returns></returns>
        public bool CreateRoleMapEntry(string customTag, string mappedTo)
        {
            // Adds a From/To pair to document.RoleMaps inside a batch anchored on the new RoleMap.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CreateRoleMapEntry", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            // Rejects null, empty or whitespace names, and any customTag already used as From. The
            // duplicate test uses string !=, which is ordinal and case-sensitive: with an existing
            // From of "Note", a new "Note" is refused but "note" is added. mappedTo is not
            // compared with other entries.
            if (document != null && !string.IsNullOrWhiteSpace(customTag) && !string.IsNullOrWhiteSpace(mappedTo)
                && document.RoleMaps.All(b => b.From != customTag))
            {
                var roleMap = new Infrastructure.RoleMap()
                {
                    From = customTag,
                    To = mappedTo
                };

                using (new MonitoredUndo.UndoBatch(roleMap, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetListNumbering))
                {
                    document.RoleMaps.Add(roleMap);

                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CreateRoleMapEntry", "Finish");

            return success;
        }


        /// <summary>
        /// Sets the scope of TH Cell.
        /// </summary>
        /// <param name="headerCell">The header cell.</param>
        /// <param name="scope">The scope.</param>
        /// <returns></returns>
        public bool SetHeaderCellScope(CyviDor.Model.ITag headerCell, string scope)
        {
            // Only a TableHeaderElement qualifies, so a data cell must first become a header, as
            // ConvertToHeadersWithScope does. The scope string is stored as given;
            // SetDataTableHeaders writes TableHeaderScope.Row.ToString() and
            // TableHeaderScope.Column.ToString() to the same property.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetHeaderCellScope", "Begin");

            bool success = false;

            object viewObject = headerCell.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.TableHeaderElement)
                    {
                        Infrastructure.TableHeaderElement element = structView.StructureElement as Infrastructure.TableHeaderElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetHeaderCellScope))
                        {
                            element.Scope = scope;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetHeaderCellScope", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the summary of TABLE.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="summary">The summary.</param>
        /// <returns></returns>
        public bool SetTableSummary(CyviDor.Model.ITag table, string summary)
        {
            // Writes Summary on the TableElement behind the table's structure view. A tag that is
            // not a table returns false.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTableSummary", "Begin");

            bool success = false;

            object viewObject = table.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.TableElement)
                    {
                        Infrastructure.TableElement element = structView.StructureElement as Infrastructure.TableElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetTableSummary))
                        {
                            element.Summary = summary;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTableSummary", "Finish");

            return success;
        }

        /// <summary>
        /// Flattens the children of pseudo structure tags.
        /// </summary>
        /// <returns></returns>
        public bool FlattenTags()
        {
            // Works on the whole tag tree through the document's root view model, which must be an
            // ITagRootViewModel. The flattening itself is done by ITagRootViewModel.FlattenTags.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "FlattenTags", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.Structure.ViewModel is Infrastructure.Interfaces.ITagRootViewModel)
            {
                Infrastructure.Interfaces.ITagRootViewModel structView = document.Structure.ViewModel as Infrastructure.Interfaces.ITagRootViewModel;
                if (structView != null)
                {
                    structView.FlattenTags();
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "FlattenTags", "Finish");

            return success;
        }


        /// <summary>
        /// Creates the document tag.
        /// </summary>
        /// <returns></returns>
        public bool CreateDocumentTag()
        {
            // Asks the root view model CanCreateDocumentTag first and returns false when it
            // refuses, leaving the tree unchanged.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CreateDocumentTag", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.Structure.ViewModel is Infrastructure.Interfaces.ITagRootViewModel)
            {
                Infrastructure.Interfaces.ITagRootViewModel structView = document.Structure.ViewModel as Infrastructure.Interfaces.ITagRootViewModel;
                if (structView != null && structView.CanCreateDocumentTag())
                {
                    structView.CreateDocumentTag();
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CreateDocumentTag", "Finish");

            return success;
        }

        /// <summary>
        /// Tag Similar
        /// </summary>
        /// <param name="heading">The heading.</param>
        /// <returns></returns>
        public bool TagSimilar(CyviDor.Model.ITag heading)
        {
            // Requires an ITagViewModel view and returns that view's TagSimilar result directly.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "TagSimilar", "Begin");

            bool success = false;

            object viewObject = heading.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.ITagViewModel)
                {
                    success = (viewObject as Infrastructure.Interfaces.ITagViewModel).TagSimilar();
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "TagSimilar", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the document title.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public bool SetDocumentTitle(string title)
        {
            // This method and the Author, Keywords and Subject setters after it require both the
            // document and its MetaData, and assign the value as given.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentTitle", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.MetaData != null)
            {
                document.MetaData.Title = title;
                success = true;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentTitle", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the document author.
        /// </summary>
        /// <param name="author"></param>
        /// <returns></returns>
        public bool SetDocumentAuthor(string author)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentAuthor", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.MetaData != null)
            {
                document.MetaData.Author = author;
                success = true;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentAuthor", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the document keywords.
        /// </summary>
        /// <param name="keywords"></param>
        /// <returns></returns>
        public bool SetDocumentKeywords(string keywords)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentKeywords", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.MetaData != null)
            {
                document.MetaData.Keywords = keywords;
                success = true;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentKeywords", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the document subject.
        /// </summary>
        /// <param name="subject"></param>
        /// <returns></returns>
        public bool SetDocumentSubject(string subject)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentSubject", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.MetaData != null)
            {
                document.MetaData.Subject = subject;
                success = true;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetDocumentSubject", "Finish");

            return success;
        }

        /// <summary>
        /// Edit the RoleMap
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="mappedTo"></param>
        /// <returns></returns>
        public bool EditRoleMap(CyviDor.Model.IEntry entry, string mappedTo)
        {
            // Finds the first RoleMaps entry whose From equals entry.GetCustomTag() and sets its
            // To. While the uniqueness check in CreateRoleMapEntry has held, there is only one
            // such entry. entry must not be null, because GetCustomTag is called on it inside the
            // predicate. A tag with no existing mapping returns false and nothing is added.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "EditRoleMap", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.RoleMaps != null &&
                document.RoleMaps.Any(r => r.From == entry.GetCustomTag()))
            {
                var roleMap = document.RoleMaps.FirstOrDefault(r => r.From == entry.GetCustomTag());
                if (roleMap != null)
                {
                    using (new MonitoredUndo.UndoBatch(roleMap, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.EditRoleMap))
                    {
                        roleMap.To = mappedTo;
                        success = true;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "EditRoleMap", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the PDFUA compliant.
        /// </summary>
        /// <param name="flag">if set to <c>true</c> [flag].</param>
        /// <returns></returns>
        public bool SetPDFUACompliant(bool flag)
        {
            // Stores flag in MetaData.PdfUACompliant, so the same method both sets and clears the
            // value.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetPDFUACompliant", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null)
            {
                using (new MonitoredUndo.UndoBatch(document.MetaData, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetPDFUACompliant))
                {
                    document.MetaData.PdfUACompliant = flag;
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetPDFUACompliant", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the bounding box and width/height of tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="bbox">The bbox.</param>
        /// <returns></returns>
        public bool SetBoundingBoxForTag(CyviDor.Model.ITag tag, string bbox)
        {
            // Accepts either a null or empty bbox, which clears it as RemoveBoundingBoxForTag
            // does, or a string of exactly four pieces. The pieces are not parsed, so non-numeric
            // text passes. Any other value returns false, and the element is left unchanged even
            // though the batch is opened.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetBoundingBoxForTag", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.SizedElement)
                    {
                        Infrastructure.SizedElement element = structView.StructureElement as Infrastructure.SizedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetBoundingBox))
                        {
                            // The split uses ModelUtil.CommaSeparator, and RemoveEmptyEntries
                            // drops empty pieces. A doubled separator between four values
                            // therefore still counts as four, while three or five values fail. An
                            // empty or null bbox skips the count.
                            if (string.IsNullOrEmpty(bbox) || bbox.Split(CyviDor.Model.ModelUtil.CommaSeparator, StringSplitOptions.RemoveEmptyEntries).Length == 4)
                            {
                                element.BoundingBox = bbox;
                                success = true;
                            }
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetBoundingBoxForTag", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the placement attribute for tag.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="placement"></param>
        /// <returns></returns>
        public bool SetPlacementAttributeForElement(CyviDor.Model.ITag tag, string placement)
        {
            // Placement is stored on the SizedElement as given. This is the same element type that
            // carries BoundingBox, so this method accepts the same tags as the bounding box
            // methods.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetPlacementAttributeForElement", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.SizedElement)
                    {
                        Infrastructure.SizedElement element = structView.StructureElement as Infrastructure.SizedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetPlacement))
                        {
                            element.Placement = placement;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetPlacementAttributeForElement", "Finish");

            return success;
        }

        /// <summary>
        /// Removes the bounding box for tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool RemoveBoundingBoxForTag(CyviDor.Model.ITag tag)
        {
            // Writes string.Empty, the value SetBoundingBoxForTag also accepts as a clear.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveBoundingBoxForTag", "Begin");

            bool success = false;
            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.SizedElement)
                    {
                        Infrastructure.SizedElement element = structView.StructureElement as Infrastructure.SizedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.RemoveBoundingBox))
                        {
                            element.BoundingBox = string.Empty;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveBoundingBoxForTag", "Finish");

            return success;
        }


        /// <summary>
        /// Sets the print field attributes.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="role">The role.</param>
        /// <param name="sChecked">The s checked.</param>
        /// <returns></returns>
        public bool SetPrintFieldAttributes(CyviDor.Model.ITag tag, string role, string sChecked)
        {
            // Role and Checked are written together in one batch on the FormElement. sChecked is a
            // string and is stored without checking its value.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetPrintFieldAttributes", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.FormElement)
                    {
                        Infrastructure.FormElement element = structView.StructureElement as Infrastructure.FormElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetPrintFieldAttributes))
                        {
                            element.Role = role;
                            element.Checked = sChecked;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetPrintFieldAttributes", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the print field description.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="description">The description.</param>
        /// <returns></returns>
        public bool SetPrintFieldDescription(CyviDor.Model.ITag tag, string description)
        {
            // Writes Description on the same FormElement path as SetPrintFieldAttributes.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetPrintFieldDescription", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.FormElement)
                    {
                        Infrastructure.FormElement element = structView.StructureElement as Infrastructure.FormElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetPrintFieldAttributes))
                        {
                            element.Description = description;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetPrintFieldDescription", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the destination of LinkAnnotation
        /// </summary>
        /// <param name="link">The link.</param>
        /// <param name="url">The target.</param>
        /// <returns></returns>
        public bool SetAnnotationTarget(CyviDor.Model.IAnnotation link, object url)
        {
            // The runtime type of url chooses which target slot of the LinkAnnotationElement is
            // written: string goes to Target, NamedActionElement to NamedActionTarget,
            // NamedDestinationElement to NamedDestinationTarget, DestinationElement to
            // DestinationTarget, and ScriptElement to ScriptTarget. The annotation is resolved
            // from an untagged or a structure view; anything other than a LinkAnnotationElement
            // returns false.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetAnnotationTarget", "Begin");

            bool success = false;

            Infrastructure.AnnotationElement annotationElement = null;
            object viewObject = link.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IUntaggedViewModel)
                {
                    Infrastructure.Interfaces.IUntaggedViewModel untaggedView = viewObject as Infrastructure.Interfaces.IUntaggedViewModel;
                    if (untaggedView.PDFElement != null && untaggedView.PDFElement is Infrastructure.AnnotationElement)
                    {
                        annotationElement = untaggedView.PDFElement as Infrastructure.AnnotationElement;
                    }
                }
                else if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.AnnotationElement)
                    {
                        annotationElement = structView.StructureElement as Infrastructure.AnnotationElement;
                    }
                }

                if (annotationElement != null && annotationElement is Infrastructure.LinkAnnotationElement)
                {
                    // isEqual prevents an assignment, and its undo entry, when the slot for url's
                    // type already holds that value; the method then returns false. Strings
                    // compare by value, so Target "a" and url "a" count as equal. The element
                    // types use ==, which compares references unless those types overload it.
                    bool isEqual = false;

                    if (url is string && (annotationElement as Infrastructure.LinkAnnotationElement).Target == url as string
                        || (url is Infrastructure.Models.NamedActionElement &&
                        (annotationElement as Infrastructure.LinkAnnotationElement).NamedActionTarget == url as Infrastructure.Models.NamedActionElement)
                        || (url is Infrastructure.NamedDestinationElement &&
                        (annotationElement as Infrastructure.LinkAnnotationElement).NamedDestinationTarget == url as Infrastructure.NamedDestinationElement)
                        || (url is Infrastructure.Models.DestinationElement &&
                        (annotationElement as Infrastructure.LinkAnnotationElement).DestinationTarget == url as Infrastructure.Models.DestinationElement)
                        || (url is Infrastructure.Models.ScriptElement &&
                        (annotationElement as Infrastructure.LinkAnnotationElement).ScriptTarget == url as Infrastructure.Models.ScriptElement))
                    {
                        //If the new link target is the same as the old link target 
                        isEqual = true;
                    }

                    if (!isEqual)
                    {
                        using (new MonitoredUndo.UndoBatch(annotationElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetAnnotationTarget))
                        {
                            // Only the slot that matches url's type is written; the other target
                            // slots keep their values.
                            if (url is string)
                            {
                                (annotationElement as Infrastructure.LinkAnnotationElement).Target = url as string;
                            }
                            else if (url is Infrastructure.Models.NamedActionElement)
                            {
                                (annotationElement as Infrastructure.LinkAnnotationElement).NamedActionTarget = url as Infrastructure.Models.NamedActionElement;
                            }
                            else if (url is Infrastructure.NamedDestinationElement)
                            {
                                (annotationElement as Infrastructure.LinkAnnotationElement).NamedDestinationTarget = url as Infrastructure.NamedDestinationElement;
                            }
                            else if (url is Infrastructure.Models.DestinationElement)
                            {
                                (annotationElement as Infrastructure.LinkAnnotationElement).DestinationTarget = url as Infrastructure.Models.DestinationElement;
                            }
                            else if (url is Infrastructure.Models.ScriptElement)
                            {
                                (annotationElement as Infrastructure.LinkAnnotationElement).ScriptTarget = url as Infrastructure.Models.ScriptElement;
                            }

                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetAnnotationTarget", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the tag identifier.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="sID">The s identifier.</param>
        /// <returns></returns>
        public bool SetTagID(CyviDor.Model.ITag tag, string sID)
        {
            // The cast uses as, so a null view and a non-structure view both leave structView null
            // and return false; the is test on StructureElement also rejects a null element. PdfID
            // is written on the RoleMappedElement, whereas ClearTagID goes through the model tag's
            // SetPdfID.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTagID", "Begin");

            bool success = false;

            if (tag != null)
            {
                object viewObject = tag.GetObject();
                Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;

                if (structView != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                {
                    Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                    using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetTagID))
                    {
                        element.PdfID = sID;
                        success = true;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetTagID", "Finish");

            return success;
        }

        /// <summary>
        /// Clears the tag identifier.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool ClearTagID(CyviDor.Model.ITag tag)
        {
            // Clears by calling SetPdfID(string.Empty) on the model tag itself, not on a view
            // element, so the undo batch is anchored on the current document. Only a null tag
            // returns false.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ClearTagID", "Begin");

            bool success = false;

            if (tag != null)
            {
                using (new MonitoredUndo.UndoBatch(Infrastructure.Models.DocumentFactory.GetDocument(), GarsaNex.LanteTro.PDF.SataLiteResources.Operations.ClearTagID))
                {
                    tag.SetPdfID(string.Empty);
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ClearTagID", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the bookmark target.
        /// </summary>
        /// <param name="bookmark">The bookmark.</param>
        /// <param name="target">The target.</param>
        /// <returns></returns>
        public bool SetBookmarkTarget(CyviDor.Model.IBookmark bookmark, string target)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetBookmarkTarget", "Begin");

            bool success = false;
            Infrastructure.Interfaces.IBookmarkViewModel bookmarkView = bookmark.GetObject() as Infrastructure.Interfaces.IBookmarkViewModel;

            if (bookmarkView != null && bookmarkView.Element != null)
            {
                using (new MonitoredUndo.UndoBatch(bookmarkView.Element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetBookmarkTarget))
                {
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetBookmarkTarget", "Finish");

            return success;
        }

        /// <summary>
        /// Replaces the actual with alternate text for element.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool ReplaceActualWithAltTextForElement(CyviDor.Model.ITag tag)
        {
            // Moves the alt text into ActualText and then clears AltText and HasAltText. The copy
            // must come first, because clearing first would copy an empty string. Example: AltText
            // "Fig 1" and ActualText "x" end as ActualText "Fig 1" with AltText empty.
            // HasActualText is not assigned here.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ReplaceActualWithAltTextForElement", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.ReplaceActualWithAltTextForElement))
                        {
                            element.ActualText = element.AltText;
                            element.AltText = string.Empty;
                            element.HasAltText = false;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ReplaceActualWithAltTextForElement", "Finish");

            return success;
        }

        /// <summary>
        /// Replaces the alt with actual text for element.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool ReplaceAltWithActualTextForElement(CyviDor.Model.ITag tag)
        {
            // Reverse move: ActualText goes into AltText, then ActualText and HasActualText are
            // cleared. The order matters for the same reason as in
            // ReplaceActualWithAltTextForElement.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ReplaceAltWithActualTextForElement", "Begin");

            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IStructureViewModel)
                {
                    Infrastructure.Interfaces.IStructureViewModel structView = viewObject as Infrastructure.Interfaces.IStructureViewModel;
                    if (structView.StructureElement != null && structView.StructureElement is Infrastructure.RoleMappedElement)
                    {
                        Infrastructure.RoleMappedElement element = structView.StructureElement as Infrastructure.RoleMappedElement;
                        using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.ReplaceAltWithActualTextForElement))
                        {
                            element.AltText = element.ActualText;
                            element.ActualText = string.Empty;
                            element.HasActualText = false;
                            success = true;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ReplaceAltWithActualTextForElement", "Finish");

            return success;
        }

        /// <summary>
        /// Creates the caption for figure.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public bool CreateCaptionForFigure(CyviDor.Model.ITag tag)
        {
            // Needs an IFigureViewModel view and calls its CreateCaption. true means the call was
            // made, since no result from CreateCaption is read.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CreateCaptionForFigure", "Begin");
            bool success = false;

            object viewObject = tag.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.Interfaces.IFigureViewModel)
                {
                    (viewObject as Infrastructure.Interfaces.IFigureViewModel).CreateCaption();
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CreateCaptionForFigure", "Finish");

            return success;
        }

        /// <summary>
        /// Merges the semantic value figures.
        /// </summary>
        /// <param name="tags">The tags.</param>
        /// <returns></returns>
        public bool MergeSemanticValueFigures(List<CyviDor.Model.ITag> tags)
        {
            // The first tag's view drives the merge. The selection is cleared, every listed tag
            // whose view is an ITagViewModel is selected, and Merge is called on the first view.
            // Tags with other view types are left out of the selection without notice. An empty
            // list gives false; tags itself must not be null, because FirstOrDefault is called on
            // it.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "MergeSemanticValueFigures", "Begin");

            bool success = false;

            CyviDor.Model.ITag firstTag = tags.FirstOrDefault();
            if (firstTag != null)
            {
                object viewObject = firstTag.GetObject();

                if (viewObject != null)
                {
                    if (viewObject is Infrastructure.Interfaces.ITagViewModel)
                    {
                        Infrastructure.Interfaces.ITagViewModel tagView = viewObject as Infrastructure.Interfaces.ITagViewModel;
                        if (tagView.StructureElement != null && tagView.StructureElement is Infrastructure.RoleMappedElement)
                        {
                            using (new MonitoredUndo.UndoBatch(tagView.StructureElement as Infrastructure.RoleMappedElement, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.ReplaceAltWithActualTextForElement))
                            {
                                tagView.MultipleSelectionService.Clear();
                                tags.ForEach(t =>
                                {
                                    Infrastructure.Interfaces.ITagViewModel iStructView = (t.GetObject() as Infrastructure.Interfaces.ITagViewModel);
                                    if (iStructView != null)
                                    {
                                        iStructView.IsSelected = true;
                                    }
                                });

                                tagView.Merge();
                                success = true;
                            }
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "MergeSemanticValueFigures", "Finish");

            return success;
        }

        /// <summary>
        /// Converts to headers with scope.
        /// </summary>
        /// <param name="tags">The tags.</param>
        /// <param name="scope">The scope.</param>
        /// <returns></returns>
        public bool ConvertToHeadersWithScope(List<CyviDor.Model.ITag> tags, string scope)
        {
            // Each tag is handled in two steps. A tag whose element type is not TH is retyped by
            // setting its view's Caption to "TH", and then Scope is set if its element is now a
            // TableHeaderElement. All tags share one batch anchored on the document. success is
            // true whenever tags is non-null, even if nothing was converted; null entries and tags
            // without an ITagViewModel are skipped.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ConvertToHeadersWithScope", "Begin");

            bool success = false;

            if (tags != null)
            {
                using (new MonitoredUndo.UndoBatch(Infrastructure.Models.DocumentFactory.GetDocument(), GarsaNex.LanteTro.PDF.SataLiteResources.Operations.ConvertToHeadersWithScope))
                {
                    foreach (CyviDor.Model.ITag header in tags)
                    {
                        if (header != null)
                        {
                            Infrastructure.Interfaces.ITagViewModel tagView = header.GetObject() as Infrastructure.Interfaces.ITagViewModel;
                            if (tagView != null)
                            {
                                if (header.GetElementType() != CyviDor.Model.ElementType.TH)
                                {
                                    tagView.Caption = CyviDor.Model.ElementType.TH.ToString();
                                    // The view object is fetched again after the Caption change,
                                    // so the Scope step reads StructureElement from the view the
                                    // tag has after the retype.
                                    tagView = header.GetObject() as Infrastructure.Interfaces.ITagViewModel;
                                }

                                if (tagView.StructureElement is Infrastructure.TableHeaderElement)
                                {
                                    (tagView.StructureElement as Infrastructure.TableHeaderElement).Scope = scope;
                                }
                            }
                        }
                    }

                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ConvertToHeadersWithScope", "Finish");

            return success;
        }

        /// <summary>
        /// Sets the annotation tool tip.
        /// </summary>
        /// <param name="annot">The annot.</param>
        /// <param name="tooltip">The tooltip.</param>
        /// <returns></returns>
        public bool SetAnnotationToolTip(CyviDor.Model.IAnnotation annot, string tooltip)
        {
            // Unlike SetToolTipForFormField, this accepts only a structure view, so an annotation
            // still in the untagged panel returns false. The tooltip is written in a batch on the
            // WidgetAnnotationElement.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetAnnotationToolTip", "Begin");

            bool success = false;

            Infrastructure.Interfaces.IStructureViewModel structView = annot.GetObject() as Infrastructure.Interfaces.IStructureViewModel;

            if (structView != null && structView.StructureElement != null && structView.StructureElement is Infrastructure.WidgetAnnotationElement)
            {
                Infrastructure.WidgetAnnotationElement element = structView.StructureElement as Infrastructure.WidgetAnnotationElement;
                using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetAnnotationTooltip))
                {
                    element.Tooltip = tooltip;
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetAnnotationToolTip", "Finish");

            return success;
        }

        /// <summary>
        /// Removes the role maps.
        /// </summary>
        /// <returns></returns>
        public bool RemoveRoleMaps()
        {
            // The work is done by ITagRootViewModel.RemoveRoleMaps on the document's root view
            // model, whereas RemoveRoleMapEntry deletes a single entry directly through
            // document.RoleMaps.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveRoleMaps", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.Structure.ViewModel is Infrastructure.Interfaces.ITagRootViewModel)
            {
                Infrastructure.Interfaces.ITagRootViewModel structView = document.Structure.ViewModel as Infrastructure.Interfaces.ITagRootViewModel;
                if (structView != null)
                {
                    structView.RemoveRoleMaps();
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveRoleMaps", "Finish");

            return success;
        }

        /// <summary>
        /// For a given number of objectgs, find shared parents that subscribe to the ItagComparer
        /// Get unique objects and apply same level merging, returning a mergedTag if success
        /// </summary>
        /// <param name="elements">children</param>
        /// <returns>List of parent tags returned</returns>
        private List<CyviDor.Model.ITag> GetCommonParents(List<CyviDor.Model.ITag> elements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "GetCommonParents", "Begin");

            List<CyviDor.Model.ITag> tags = new List<CyviDor.Model.ITag>();

            if (elements.Count > 0)
            {
                CyviDor.Model.ITags tagRoot = elements.FirstOrDefault().GetModel().GetDoc().GetTags();

                if (elements.Count == 1)
                {
                    // Only a single element is passed, leave it alone.
                    tags.AddRange(elements);
                }
                else
                {
                    // Group object by the same parents
                    var itemsGroupedByCommonParents = elements.GroupBy(a => a.GetParent());

                    // Keep a list of the passed parents (those which have a child count equal to our set size)
                    var passed = itemsGroupedByCommonParents.Where(a => a.Key != tagRoot
                    && a.Count() == a.Key.GetChildrenCount())
                        .Select(a => a.Key).Cast<CyviDor.Model.ITag>().ToList();

                    // In the case that we have the same parent exactly, pass back the list of parents
                    if (passed != null)
                    {
                        // For all items that are NOT in our passed list, add them, then check their
                        // parents to return the merged tag
                        itemsGroupedByCommonParents.Where(a => !passed.Contains(a.Key)).ToList()
                            .ForEach(a =>
                            {
                                tags.AddRange(a.Select(b => b));
                            });

                        tags.AddRange(GetCommonParents(passed));
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "GetCommonParents", "Finish");

            return tags;
        }

        /// <summary>
        /// Sets the name of the optional content config.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public bool SetOCConfigName(CyviDor.Model.IOptionalContentConfig config, string name)
        {
            // Here GetObject returns the model element itself, an OptionalContentConfigElement,
            // not a view model, so there is no StructureElement step.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetOCConfigName", "Begin");

            bool success = false;

            object viewObject = config.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.OptionalContentConfigElement)
                {
                    Infrastructure.OptionalContentConfigElement element = viewObject as Infrastructure.OptionalContentConfigElement;
                    using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetOCConfigName))
                    {
                        element.Name = name;
                        success = true;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SetOCConfigName", "Finish");

            return success;
        }

        /// <summary>
        /// Removes the AS key from oc config.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <returns></returns>
        public bool RemoveASKeyFromOCConfig(CyviDor.Model.IOptionalContentConfig config)
        {
            // Same lookup as SetOCConfigName; it sets HasAutoState to false on the config.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveASKeyFromOCConfig", "Begin");

            bool success = false;

            object viewObject = config.GetObject();

            if (viewObject != null)
            {
                if (viewObject is Infrastructure.OptionalContentConfigElement)
                {
                    Infrastructure.OptionalContentConfigElement element = viewObject as Infrastructure.OptionalContentConfigElement;
                    using (new MonitoredUndo.UndoBatch(element, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.RemoveASKeyFromOCConfig))
                    {
                        element.HasAutoState = false;
                        success = true;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "RemoveASKeyFromOCConfig", "Finish");

            return success;
        }

        /// <summary>
        /// Cleanup's all untagged tags
        /// </summary>
        /// <returns></returns>
        public bool CleanupTags(bool skipEmptyTableCells = false)
        {
            // Selects the current tag root view and then runs its CleanupTags with
            // skipEmptyTableCells, all in one batch anchored on the document, so a single undo
            // reverts the cleanup. FullCleanup calls this with true, and SkipEmptyCellsCleanup
            // calls it with false, which is also the default here.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CleanupTags", "Begin");

            bool success = false;

            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            if (document != null && document.CurrentTagRootViewModel != null)
            {
                using (new MonitoredUndo.UndoBatch(document, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.Cleanup))
                {
                    document.CurrentTagRootViewModel.IsSelected = true;
                    document.CurrentTagRootViewModel.CleanupTags(skipEmptyTableCells);
                    success = true;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CleanupTags", "Finish");
            return success;
        }


        /// <summary>
        /// Full cleanup of tags, trims/removes invalid structure
        /// </summary>
        /// <returns></returns>
        public bool FullCleanup()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "FullCleanup", "Begin");

            // Passes true for skipEmptyTableCells and adds only its own log entries around
            // CleanupTags.
            bool success = CleanupTags(true);

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "FullCleanup", "Finish");

            return success;
        }

        /// <summary>
        /// Cleanup void tags and merges similar sibling siblings together
        /// </summary>
        /// <returns></returns>
        public bool SkipEmptyCellsCleanup()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SkipEmptyCellsCleanup", "Begin");

            // Passes false, the same as calling CleanupTags with no argument.
            bool success = CleanupTags(false);

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "SkipEmptyCellsCleanup", "Finish");

            return success;
        }

        /// <summary>
        /// Tags an Annotation by surfacing it in the Structure Panel
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool TagAnnotation(CyviDor.Model.IModelElement element)
        {
            // Collects at most one annotation: the element's StructureElement, when it is an
            // AnnotationElement. It groups that annotation by PageNumber into TagAnnotations
            // entries and publishes them on TagAnnotationsCompositePresentationEvent. An element
            // that is not an annotation gives an empty list, so nothing is published and false is
            // returned.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "TagAnnotation", "Begin");

            Infrastructure.Interfaces.IStructureViewModel structureView = element.GetObject() as Infrastructure.Interfaces.IStructureViewModel;
            List<Infrastructure.Behaviors.TagAnnotations> elementsToTag = new List<Infrastructure.Behaviors.TagAnnotations>();
            List<Infrastructure.BasicElement> annotations = new List<Infrastructure.BasicElement>();
            if (structureView != null && structureView.StructureElement is Infrastructure.AnnotationElement)
            {
                annotations.Add(structureView.StructureElement as Infrastructure.BasicElement);
            }
            // Loop through each page, adding our TagAnnotations if the page # matches
            List<IGrouping<int, Infrastructure.BasicElement>> annotationsGroupedByPageNumber =
                annotations.GroupBy(bb => bb.PageNumber).ToList();

            if (annotationsGroupedByPageNumber != null)
            {
                foreach (IGrouping<int, Infrastructure.BasicElement> annotGroup in annotationsGroupedByPageNumber)
                {
                    elementsToTag.Add(new Infrastructure.Behaviors.TagAnnotations(annotGroup.Key, annotGroup.ToList<Infrastructure.BasicElement>()));
                }
            }

            bool success = false;
            if (Infrastructure.Models.DocumentFactory.TheEventAggregator != null && elementsToTag.Count > 0)
            {
                // Send to the Marshalling service
                Infrastructure.Models.DocumentFactory.TheEventAggregator.GetEvent<Infrastructure.Behaviors.TagAnnotationsCompositePresentationEvent>().Publish(elementsToTag);
                success = true;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "TagAnnotation", "Finish");

            return success;
        }

        /// <summary>
        /// Adds the identified word to dictionary in order to not encounter the wrong format text's again.
        /// </summary>
        /// <param name="textObj">The text object.</param>
        /// <returns></returns>
        public bool AddWordToDictionary(Validation.TextIncorrectlyFormatted textObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "AddWordToDictionary", "Begin");

            bool success = false;

            // The language is lower-cased with the current culture to form the key, so "EN_US" and
            // "en_us" share one dictionary. A language with no entry in NhunspellDic returns false
            // and nothing is written. Otherwise the word goes into the in-memory NhunspellEngine
            // for that key and is appended to a per-language text file.
            if (Validation.ValidationUtilities.NhunspellDic.Contains(textObj.Language.ToLower()))
            {
                Validation.ValidationUtilities.NhunspellEngine[textObj.Language.ToLower()].Add(textObj.Word);
                string fileName = string.Format("DictionaryFile-{0}.txt", textObj.Language.ToLower());
                // The file is DictionaryFile-{key}.txt in the folder of the checkpoint
                // configuration file, so "en_us" writes DictionaryFile-en_us.txt.
                // File.AppendAllText creates the file on first use and adds the word plus a
                // newline on every call, so adding the same word twice writes it twice.
                File.AppendAllText(Path.Combine(Path.GetDirectoryName(Validation.ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath()), fileName), textObj.Word + Environment.NewLine);
                success = true;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "AddWordToDictionary", "Finish");

            return success;
        }

        /// <summary>
        /// Corrects the text format.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="textObj">The text object.</param>
        /// <returns></returns>
        public bool CorrectTextFormat(List<CyviDor.Model.IModelElement> elements, Validation.TextIncorrectlyFormatted textObj)
        {
            // Fixes one misformatted word across the given elements. In tags, the wrong word is
            // replaced inside their alt, actual or expansion text. Text runs are split so that the
            // word sits in runs of its own, and those runs are wrapped in a new Span whose
            // Language is textObj.Language and whose ActualText is the corrected word. Everything
            // runs inside one batch on the current tag root, with FilterHelper.EscapeFiltering
            // set.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CorrectTextFormat", "Begin");

            bool success = false;
            // word is a local copy passed by ref into CorrectRunTextFormat, which removes each
            // matched run's text from it. When nothing is left the loop stops, and later elements
            // are not touched.
            string word = textObj.Word;
            List<Infrastructure.Interfaces.IStructureViewModel> views = new List<Infrastructure.Interfaces.IStructureViewModel>();

            using (new MonitoredUndo.UndoBatch(Structure.TagsRootViewModel.CurrentTagRoot, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.CorrectWord))
            {
                Infrastructure.FilterHelper helper = Infrastructure.Models.DocumentFactory.GetDocument().SelectionFilterHelper;

                if (helper != null)
                {
                    // EscapeFiltering stays true while the runs are split, selected and wrapped,
                    // and is reset to false after the span work.
                    helper.EscapeFiltering = true;
                }

                foreach (CyviDor.Model.IModelElement elem in elements)
                {
                    if (elem is CyviDor.Model.ITag)
                    {
                        // success is overwritten for each element, so the returned value reflects
                        // the last element processed, not all of them.
                        success = CorrectTagTextFormat(word, textObj.CorrectWord, elem as CyviDor.Model.ITag);
                    }
                    else if (elem is CyviDor.Model.ITextRun)
                    {
                        // The first change set on the document's undo stack is relabelled
                        // SplitTextRun while the run is split, then set back to CorrectWord. The
                        // stack must hold a change set at this point, since the next line
                        // dereferences it.
                        MonitoredUndo.ChangeSet changesSet = MonitoredUndo.UndoService.Current[Infrastructure.Models.DocumentFactory.GetDocument()].UndoStack.FirstOrDefault();
                        changesSet.Description = GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SplitTextRun;
                        success = CorrectRunTextFormat(ref word, elem as CyviDor.Model.ITextRun, views);
                        changesSet.Description = GarsaNex.LanteTro.PDF.SataLiteResources.Operations.CorrectWord;
                        if (string.IsNullOrWhiteSpace(word))
                        {
                            break;
                        }
                    }
                }

                // The selection is reset to exactly the collected runs before CreateTagCommand
                // runs with ElementType.Span, so the span wraps only those runs.
                if (views.Count > 0)
                {
                    Structure.TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                    views.ForEach(v => v.IsSelected = true);
                    Structure.StructureElementAbstractViewModel.CreateTagCommand.Execute(CyviDor.Model.ElementType.Span);
                    // The new span is read back as the first selected item, so CreateTagCommand
                    // must leave the created span selected.
                    Infrastructure.Interfaces.IStructureViewModel spanView = Structure.TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                    (spanView.StructureElement as Infrastructure.RoleMappedElement).Language = textObj.Language;
                    (spanView.StructureElement as Infrastructure.RoleMappedElement).ActualText = textObj.CorrectWord;

                    // The parent is compared by its Caption text against
                    // ElementType.Span.ToString(), and LevelUp is applied to the new span when
                    // they match.
                    if (spanView.Parent.Caption == CyviDor.Model.ElementType.Span.ToString())
                    {
                        spanView.LevelUp();
                    }
                }

                if (helper != null)
                {
                    helper.EscapeFiltering = false;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CorrectTextFormat", "Finish");

            return success;
        }

        /// <summary>
        /// Corrects the tag text format.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <param name="correctWord">The correct word.</param>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        static private bool CorrectTagTextFormat(string word, string correctWord, CyviDor.Model.ITag tag)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CorrectTagTextFormat", "Begin");

            // Replaces only the first occurrence of word, and only in the first of alt, actual and
            // expansion text that contains it, checked in that order. Example: alt text "teh cat",
            // word "teh" and correct word "the" give "the cat", and the actual text is left alone
            // even if it also holds "teh". Returns true whenever the tag has a structure view,
            // whether or not any text matched.
            Infrastructure.Interfaces.IStructureViewModel structureView = tag.GetObject() as Infrastructure.Interfaces.IStructureViewModel;
            if (structureView == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CorrectTagTextFormat", "Finish");
                return false;
            }
            int startIndex;
            Infrastructure.RoleMappedElement element = structureView.StructureElement as Infrastructure.RoleMappedElement;
            if (tag.HasAltText() && tag.GetAltText().Contains(word))
            {
                startIndex = tag.GetAltText().IndexOf(word);
                // Remove followed by Insert at the same index swaps exactly word.Length
                // characters, so the correction may be longer or shorter than word.
                element.AltText = tag.GetAltText().Remove(startIndex, word.Length).Insert(startIndex, correctWord);
            }
            else if (tag.HasActualText() && tag.GetActualText().Contains(word))
            {
                startIndex = tag.GetActualText().IndexOf(word);
                element.ActualText = tag.GetActualText().Remove(startIndex, word.Length).Insert(startIndex, correctWord);
            }
            else if (tag.HasExpansionText() && tag.GetExpansionText().Contains(word))
            {
                startIndex = tag.GetExpansionText().IndexOf(word);
                element.ExpansionText = tag.GetExpansionText().Remove(startIndex, word.Length).Insert(startIndex, correctWord);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CorrectTagTextFormat", "Finish");

            return true;
        }

        /// <summary>
        /// Corrects the run text format.
        /// </summary>
        /// <param name="word">The word.</param>
        /// <param name="txtrun">The text run.</param>
        /// <param name="views">The views.</param>
        /// <returns></returns>
        private static bool CorrectRunTextFormat(ref string word, CyviDor.Model.ITextRun txtrun, List<Infrastructure.Interfaces.IStructureViewModel> views)
        {
            // Isolates the part of a splittable run that holds word, adds that run view to views
            // and removes the run's text from word. A run that is not splittable returns false and
            // leaves word as it was. Trace with word "wrold": run "see wrold here" has index 4;
            // the split keeps "wrold here", which is longer than 5 after trimming, so it is split
            // again at 5 and "wrold" is kept. word becomes empty and the caller stops.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CorrectRunTextFormat", "Begin");

            bool success = false;
            if (txtrun.IsSplittable())
            {
                Structure.TextRunViewModel view = txtrun.GetObject() as Structure.TextRunViewModel;
                success = true;
                int startIndex = view.LogicalText.IndexOf(word);

                // startIndex above 0 means the word starts inside the run, so the leading text is
                // split off and the second half is examined. If that half, trimmed, is no longer
                // than word, as when run "see wrold" gives "wrold", it is taken whole; otherwise
                // it is split again at word.Length.
                if (startIndex > 0) //Split run in two and correct the second half
                {
                    view = view.SplitTextRun(startIndex, true).LastOrDefault() as Structure.TextRunViewModel;

                    if (view.LogicalText.Trim().Length <= word.Length)
                    {
                        views.Add(view);
                    }
                    else
                    {
                        view = view.SplitTextRun(word.Length, true).FirstOrDefault() as Structure.TextRunViewModel;
                        views.Add(view);
                    }
                }
                else if (startIndex == 0 && view.LogicalText.TrimEnd().Length > word.Length) //Split run in two and correct only the first half of the run
                {
                    // Case where startIndex is 0 and the run is longer than word after trimming
                    // the end: run "wrold here" is split at 5 and "wrold" is kept. A run such as
                    // "wrold " whose trimmed length equals word is taken whole by the else branch.
                    view = view.SplitTextRun(word.Length, true).FirstOrDefault() as Structure.TextRunViewModel;
                    views.Add(view);
                }
                else //Correct the complete run view.i.e there is no obvious way of splitting run in two
                {
                    // Reached when the run is the word itself, or when IndexOf returns -1, as when
                    // a word spans runs. With word "wrold", run "wro" is taken whole and word
                    // becomes "ld"; the next run, "ld here", then matches at index 0 and is split
                    // at 2.
                    views.Add(view);
                }

                // Replace removes the kept run's text from word, so word shrinks by the part
                // already covered; the caller stops once it is blank.
                word = word.Replace(view.LogicalText, string.Empty);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "CorrectRunTextFormat", "Finish");

            return success;
        }

        /// <summary>
        /// Provides the text run language.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="textObj">The text object.</param>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        public bool ProvideTextRunLanguage(List<CyviDor.Model.IModelElement> elements, Validation.TextIncorrectlyFormatted textObj, string language)
        {
            // Same run splitting and span creation as CorrectTextFormat, but only text runs are
            // processed and tags in elements are ignored. The new span gets only Language, taken
            // from the language argument rather than textObj.Language; textObj supplies just the
            // word.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ProvideTextRunLanguage", "Begin");

            bool success = false;
            string word = textObj.Word;
            List<Infrastructure.Interfaces.IStructureViewModel> views = new List<Infrastructure.Interfaces.IStructureViewModel>();

            using (new MonitoredUndo.UndoBatch(Structure.TagsRootViewModel.CurrentTagRoot, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetTagLanguage))
            {
                Infrastructure.FilterHelper helper = Infrastructure.Models.DocumentFactory.GetDocument().SelectionFilterHelper;
                if (helper != null)
                {
                    helper.EscapeFiltering = true;
                }

                foreach (CyviDor.Model.IModelElement elem in elements)
                {
                    if (elem is CyviDor.Model.ITextRun)
                    {
                        // Same relabelling of the undo stack as in CorrectTextFormat, wrapped
                        // around the split.
                        MonitoredUndo.ChangeSet changesSet = MonitoredUndo.UndoService.Current[Infrastructure.Models.DocumentFactory.GetDocument()].UndoStack.FirstOrDefault();
                        changesSet.Description = GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SplitTextRun;
                        success = CorrectRunTextFormat(ref word, elem as CyviDor.Model.ITextRun, views);
                        changesSet.Description = GarsaNex.LanteTro.PDF.SataLiteResources.Operations.CorrectWord;
                        if (string.IsNullOrWhiteSpace(word))
                        {
                            break;
                        }
                    }
                }

                if (views.Count > 0)
                {
                    Structure.TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                    views.ForEach(v => v.IsSelected = true);
                    Structure.StructureElementAbstractViewModel.CreateTagCommand.Execute(CyviDor.Model.ElementType.Span);
                    Infrastructure.Interfaces.IStructureViewModel spanView = Structure.TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                    (spanView.StructureElement as Infrastructure.RoleMappedElement).Language = language;

                    if (spanView.Parent.Caption == CyviDor.Model.ElementType.Span.ToString())
                    {
                        spanView.LevelUp();
                    }
                }

                if (helper != null)
                {
                    helper.EscapeFiltering = false;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ProvideTextRunLanguage", "Finish");

            return success;
        }

        /// <summary>
        /// Provides the tag parent of text run language.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        public bool ProvideTagParentOfTextRunLanguage(List<CyviDor.Model.IModelElement> elements, string language)
        {
            // Sets language directly on the tags in elements. For text runs, the runs are grouped
            // by parent, and the parent of each group's key receives the language, two levels
            // above the runs and once per group. Example: two runs in one container form one
            // group, so that container's parent is set once. Each target's StructureElement is
            // assumed to be a RoleMappedElement. success is true once the batch opens.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ProvideTagParentOfTextRunLanguage", "Begin");

            bool success = false;
            IEnumerable<CyviDor.Model.IModelElement> tags = elements.Where(tag => tag is CyviDor.Model.ITag);
            IEnumerable<IGrouping<CyviDor.Model.IEnumerableModelElement, CyviDor.Model.IModelElement>> textRunGroups = elements.Where(txt => txt is CyviDor.Model.ITextRun)
                                                                                                                                                   .GroupBy(txt => txt.GetParent());

            using (new MonitoredUndo.UndoBatch(Structure.TagsRootViewModel.CurrentTagRoot, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetTagLanguage))
            {
                success = true;
                tags.ToList().ForEach(tag =>
                {
                    if (tag.GetObject() != null && tag.GetObject() is Infrastructure.Interfaces.IStructureViewModel)
                    {
                        (((tag.GetObject() as Infrastructure.Interfaces.IStructureViewModel).StructureElement) as Infrastructure.RoleMappedElement).Language = language;
                    }
                });

                textRunGroups.ToList().ForEach(tag =>
                {
                    if (tag.Key.GetParent() != null && (tag.Key.GetParent() as CyviDor.Model.IModelElement).GetObject() != null
                        && (tag.Key.GetParent() as CyviDor.Model.IModelElement).GetObject() is Infrastructure.Interfaces.IStructureViewModel)
                    {
                        (((tag.Key.GetParent() as CyviDor.Model.IModelElement).GetObject() as Infrastructure.Interfaces.IStructureViewModel)
                            .StructureElement as Infrastructure.RoleMappedElement).Language = language;
                    }
                });
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ProvideTagParentOfTextRunLanguage", "Finish");

            return success;
        }

        /// <summary>
        /// Sets MetaData.Marked to true inside a batch anchored on the current tag root rather than
        /// on MetaData. It returns true unconditionally and writes no log entries.
        /// </summary>
        public bool SetMarked()
        {
            Infrastructure.Models.PDFDocument document = Infrastructure.Models.DocumentFactory.GetDocument();

            using (new MonitoredUndo.UndoBatch(Structure.TagsRootViewModel.CurrentTagRoot, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.SetMarked))
            {
                document.MetaData.Marked = true;
            }

            return true;
        }

        /// <summary>
        /// Puts the beads of the bead's article thread in reading order: by page, then top to
        /// bottom, the order the article thread checks expect. The tags are the elements the
        /// result reported for the thread.
        /// </summary>
        /// <returns>True if the thread was rearranged.</returns>
        public bool ArrangArticleThreadBead(List<CyviDor.Model.ITag> tags, CyviDor.Model.IBead bead)
        {
            // Acts only when the bead's parent is an IInternalThread. Every IBead in the thread is
            // sorted by page number ascending and then by GetBBox().top descending, and the thread
            // is rebuilt in that order. Example: beads A on page 2 with top 500, B on page 1 with
            // top 100 and C on page 1 with top 600 end as C, B, A.
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ArrangArticleThreadBead", "Begin");

            bool success = false;

            if (bead != null && bead.GetParent() is CyviDor.Model.Impl.Common.IInternalThread thread)
            {
                // ToList fixes the order before the thread is changed, so the loop below does not
                // enumerate the thread while removing and appending beads. OfType keeps only IBead
                // children, so other children are not moved.
                List<CyviDor.Model.IBead> ordered = thread.Cast<CyviDor.Model.IModelElement>().OfType<CyviDor.Model.IBead>()
                    .OrderBy(b => b.GetPageNumber()).ThenByDescending(b => b.GetBBox().top).ToList();
                // Appending each bead in turn moves it to the end, leaving the thread in order.
                foreach (CyviDor.Model.IBead item in ordered)
                {
                    (thread as CyviDor.Model.Impl.Obj.EnumerableModelElement)?.RemoveChildElement(item);
                    // When the thread is not an EnumerableModelElement, the null-conditional call
                    // skips the removal and only AppendBead runs.
                    thread.AppendBead(item);
                }
                success = true;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "RemediationServices", "ArrangArticleThreadBead", "Finish");

            return success;
        }
    }
}
