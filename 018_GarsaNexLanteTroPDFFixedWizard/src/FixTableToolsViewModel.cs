/*
 * Wizard step that shows table editing tools for tables tagged in the document. The view is built
 * lazily on the first read of DisplayName: each fix GUI element's default value is resolved to a
 * table view model, reloaded into one new TableToolsViewModel, and its earlier first selection is
 * restored. Selection events carrying lists of PDF elements are turned into property objects for
 * the selected TH and TD cells, and their setters write straight to the elements. Operation
 * receives button parameters as strings and maps them to shared commands on
 * StructureElementAbstractViewModel and TableViewModel.
 */
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Infrastructure.TableTools;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;
using Remediation;
using System.Collections.Generic;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    internal class FixTableToolsViewModel : FixedWizardViewModelBase
    {
        private int _pageCounter;
        /// <summary>
        /// GUI elements whose non-null DefaultValue is a tag holding a table view model; an empty
        /// list means no tools view is built.
        /// </summary>
        private List<FixObjectGUIElement> _fixObjectGuiElements;
        /// <summary>
        /// Null until GetGuiParameters builds it, and stays null when there are no GUI elements.
        /// </summary>
        private TableToolsView tableToolsView;

        public FixTableToolsViewModel(List<FixObjectGUIElement> fixObjectGuiElements, FixElement element, int pageCounter)
            : base(element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "FixTableToolsViewModel", "Begin");
            _fixObjectGuiElements = fixObjectGuiElements;
            this._pageCounter = pageCounter;
            // Passing false makes Prism keep only a weak reference to the handler, so the
            // subscription does not keep this step alive. Any publish of this List<PDFElement>
            // event type updates SelectedItems.
            DocumentFactory.TheEventAggregator.GetEvent<Microsoft.Practices.Prism.Events.CompositePresentationEvent<List<PDFElement>>>().Subscribe(this.OnSelectedIlements, false);
            // The command takes the operation name as its parameter, which Operation converts to a
            // string.
            this.OperationComand = new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(Operation);
         
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "FixTableToolsViewModel", "Finish");
        }

        public Microsoft.Practices.Prism.Commands.DelegateCommand<object> OperationComand { get; private set; }

        /// <summary>
        /// Maps an operation name to one of the static tree or table commands. obj must not be
        /// null, since ToString is called on it. Names are matched case-sensitively, and an unknown
        /// name does nothing. The three if-chains are independent, but each name matches at most
        /// one branch, so at most one command runs.
        /// </summary>
        private void Operation(object obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "Operation", "Begin");
            string operation = obj.ToString();

            if (!string.IsNullOrWhiteSpace(operation))
            {
                if (operation.Equals("Up"))
                {
                    if (StructureElementAbstractViewModel.UpTagCommand.CanExecute())
                    {
                        StructureElementAbstractViewModel.UpTagCommand.Execute();
                    }
                }
                else if (operation.Equals("Down"))
                {
                    if (StructureElementAbstractViewModel.DownTagCommand.CanExecute())
                    {
                        StructureElementAbstractViewModel.DownTagCommand.Execute();
                    }
                }

                // Second chain: tag removal and the two cleanup variants.
                if (operation.Equals("Untagged"))
                {
                    if (StructureElementAbstractViewModel.DeleteCommand.CanExecute())
                    {
                        StructureElementAbstractViewModel.DeleteCommand.Execute();
                    }
                }
                else if (operation.Equals("CleanFull"))
                {
                    // CleanFull and CleanSkip run the same cleanup command, passing false and true
                    // as its parameter.
                    StructureElementAbstractViewModel.CleanupCommand.Execute(false);
                }
                else if (operation.Equals("CleanSkip"))
                {
                    StructureElementAbstractViewModel.CleanupCommand.Execute(true);
                }

                // Third chain: clipboard, level, merge, expand, collapse, creation and
                // linearization operations; cut and paste execute without a CanExecute check.
                if (operation.Equals("Cut"))
                {
                    StructureElementAbstractViewModel.CutCommand.Execute();
                }
                else if (operation.Equals("PasteAsSibling"))
                {
                    StructureElementAbstractViewModel.PasteAsSiblingCommand.Execute();
                }
                else if (operation.Equals("PasteAsChild"))
                {
                    StructureElementAbstractViewModel.PasteAsChildCommand.Execute();
                }
                else if (operation.Equals("LevelUP"))
                {
                    if (StructureElementAbstractViewModel.LevelUpCommand.CanExecute())
                    {
                        StructureElementAbstractViewModel.LevelUpCommand.Execute();
                    }
                }
                else if (operation.Equals("Merge"))
                {
                    if (StructureElementAbstractViewModel.MergeCommand.CanExecute())
                    {
                        StructureElementAbstractViewModel.MergeCommand.Execute();
                    }
                }
                else if (operation.Equals("Expand"))
                {
                    if (StructureElementAbstractViewModel.ExpandCommand.CanExecute())
                    {
                        StructureElementAbstractViewModel.ExpandCommand.Execute();
                    }
                }
                else if (operation.Equals("Collapse"))
                {
                    if (StructureElementAbstractViewModel.CollapseCommand.CanExecute())
                    {
                        StructureElementAbstractViewModel.CollapseCommand.Execute();
                    }
                }
                else if (operation.Equals("CreateAsParent"))
                {
                    // Both creation branches use the same command and differ only in the operation
                    // resource passed as the parameter to both CanExecute and Execute.
                    if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(PDF.SataLiteResources.Operations.CreateTagAsParent))
                    {
                        StructureElementAbstractViewModel.CreateTagCommand.Execute(PDF.SataLiteResources.Operations.CreateTagAsParent);
                    }
                }
                else if (operation.Equals("CreateAsChild"))
                {
                    if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(PDF.SataLiteResources.Operations.CreateTagAsChild))
                    {
                        StructureElementAbstractViewModel.CreateTagCommand.Execute(PDF.SataLiteResources.Operations.CreateTagAsChild);
                    }
                }
                else if (operation.Equals("LevelUpChildren"))
                {
                    if (StructureElementAbstractViewModel.LevelUpChildrenCommand.CanExecute())
                    {
                        StructureElementAbstractViewModel.LevelUpChildrenCommand.Execute();
                    }
                }
                else if (operation.Equals("LinearizeHorizontally"))
                {
                    // The linearize operations go to TableViewModel's commands instead of the
                    // structure tree's.
                    if (TableViewModel.HorizontallyCommand.CanExecute())
                    {
                        TableViewModel.HorizontallyCommand.Execute();
                    }
                }
                else if (operation.Equals("LinearizeVertically"))
                {
                    if (TableViewModel.VerticallyCommand.CanExecute())
                    {
                        TableViewModel.VerticallyCommand.Execute();
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "Operation", "Finish");
        }

        
        /// <summary>
        /// Builds one property object per selected TH or TD cell, in selection order, and skips
        /// other element types. For a selection of TH, P and TD, the list holds a
        /// TableHeaderProperties and a TableCellProperties. A null list leaves the previous
        /// selection in place, while an empty list clears it.
        /// </summary>
        public void OnSelectedIlements(List<PDFElement> elements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "OnSelectedIlements", "Begin");

            List<TableCellProperties> headerPropertyItem = new List<TableCellProperties>();
            if (elements != null)
            {
                foreach (PDFElement item in elements)
                {
                    // The TH test comes first, so header cells get the subclass that adds Scope.
                    if (item.ModelElement.GetElementType() == CyviDor.Model.ElementType.TH)
                    {
                        headerPropertyItem.Add(new TableHeaderProperties(item as TableHeaderElement));
                    }
                    else if (item.ModelElement.GetElementType() == CyviDor.Model.ElementType.TD)
                    {
                        headerPropertyItem.Add(new TableCellProperties(item as TableCellElement));
                    }
                }

                // A new list is assigned on each event, so the reference comparison in the setter
                // always raises the change notification.
                SelectedItems = headerPropertyItem;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "OnSelectedIlements", "Finish");
        }

        /// <summary>
        /// The first read of the title builds the table tools view, as a side effect; later reads
        /// keep it.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Without GUI elements no view is created, so this check and the build attempt
                // repeat on every read.
                if (tableToolsView == null)
                    GetGuiParameters();
                return UI.Step + " " + _pageCounter;
            }
        }

        private void GetGuiParameters()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "GetGuiParameters", "Begin");
            if (_fixObjectGuiElements.Count > 0)
            {
                tableToolsView = new TableToolsView();
                TableToolsViewModel tableViewModel = new TableToolsViewModel();
                tableToolsView.DataContext = tableViewModel;
                // Notifies before the tables load, so bindings pick up the new view as soon as it
                // exists.
                RaisePropertyChanged(() => TableToolsView);

                // Sets the shared DocumentFactory flag for showing table tools each time the view
                // is built.
                DocumentFactory.ShowTableTools = true;

                foreach (FixObjectGUIElement item in _fixObjectGuiElements)
                {
                    // Elements without a default value are skipped; for the rest, the value must
                    // be an ITag whose object is an ITableViewModel.
                    if (item.DefaultValue != null)
                    {
                        ITableViewModel tableViewmodel = (item.DefaultValue as CyviDor.Model.ITag).GetObject() as ITableViewModel;

                        // The first selected item is captured before reloading, because the
                        // selection is cleared right after the reload.
                        IStructureViewModel itemToSelect = tableViewmodel.MultipleSelectionService.SelectedItems.FirstOrDefault();

                        // Every element is reloaded into the same TableToolsViewModel, in list
                        // order.
                        tableViewModel.ReloadTable(tableViewmodel);

                        tableViewmodel.MultipleSelectionService.Clear();
                        // The first item is reselected only when one was selected before.
                        if (itemToSelect != null)
                        {
                            itemToSelect.IsSelected = itemToSelect.IsUserSelected = true;
                        }

                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "GetGuiParameters", "Finish");
        }

        public TableToolsView TableToolsView
        {
            get { return tableToolsView; }
        }

        #region Selected items

        /// <summary>
        /// Property objects for the currently selected cells; null until the first selection event
        /// arrives.
        /// </summary>
        private List<TableCellProperties> _SelectedItems;


        public List<TableCellProperties> SelectedItems
        {

            get { return _SelectedItems; }

            set
            {
                if (this._SelectedItems != value)
                {

                    _SelectedItems = value;
                    RaisePropertyChanged(() => SelectedItems);
                }
            }


        }



        #endregion


        #region FixedWizardViewModelBase
        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "IsValid", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsViewModel", "IsValid", "Finish");
            // No input is checked in this step, so it is always valid.
            return true;
        }
        #endregion

    }

    /// <summary>
    /// Property-grid wrapper for a TD cell. Each editable property reads and writes the wrapped
    /// element directly, and the SortIndex attributes order the grid as Type, then RowSpan, then
    /// ColumnSpan.
    /// </summary>
    public class TableCellProperties : Microsoft.Practices.Prism.ViewModel.NotificationObject
    {
        #region  Privete members
        private CyviDor.Model.ITableCellTagExtendedAttributes _modelElement;
        private GarsaNex.LanteTro.PDF.Infrastructure.TableCellElement _element;
        #endregion

        #region init
        public TableCellProperties(GarsaNex.LanteTro.PDF.Infrastructure.TableCellElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "TableCellProperties", "TableCellProperties", "Begin");
            _element = element;
            // Requires the element's model to be an ITag whose extended attributes implement
            // ITableCellTagExtendedAttributes; otherwise the cast throws.
            _modelElement = (CyviDor.Model.ITableCellTagExtendedAttributes)((CyviDor.Model.ITag)element.ModelElement).GetExtendedAttributes();
            Types = GetTypes();

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "TableCellProperties", "TableCellProperties", "Finish");
        }

        #endregion

        #region Table cell  properties
        /// <summary>
        /// Hidden from the grid; it only supplies the choices for the Type drop-down through
        /// ItemsSourceProperty.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.IList<string> Types { get; set; }

        [PropertyTools.DataAnnotations.SortIndexAttribute(1)]
        [System.ComponentModel.Category("Cell properties")]
        [PropertyTools.DataAnnotations.ItemsSourceProperty("Types")]
        public string Type
        {
            get
            {
                return _element.Type;
            }
            set
            {
                // Writes straight through to the element, then notifies the grid.
                _element.Type = value;
                RaisePropertyChanged(() => Type);
            }
        }

        /// <summary>
        /// Sort index 4 places ColumnSpan after RowSpan, which has 3; on header cells, Scope takes
        /// 2.
        /// </summary>
        [PropertyTools.DataAnnotations.SortIndexAttribute(4)]
        [System.ComponentModel.Category("Cell properties")]
        public int ColumnSpan
        {
            get
            {
                return _element.ColumnSpan;
            }
            set
            {
                _element.ColumnSpan = value;
                RaisePropertyChanged(() => ColumnSpan);
            }
        }

       

        [PropertyTools.DataAnnotations.SortIndexAttribute(3)]
        [System.ComponentModel.Category("Cell properties")]
        public int RowSpan
        {
            get
            {
                return _element.RowSpan;
            }
            set
            {
                _element.RowSpan = value;
                RaisePropertyChanged(() => RowSpan);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fixed choices for the Type drop-down, TH first and then TD.
        /// </summary>
        private System.Collections.Generic.IList<string> GetTypes()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "TableCellProperties", "GetTypes", "Begin");
            System.Collections.Generic.IList<string> items = new System.Collections.Generic.List<string>();
            items.Add("TH");
            items.Add("TD");

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "TableCellProperties", "GetTypes", "Finish");
            return items;
        }
        #endregion
    }


    /// <summary>
    /// Header-cell wrapper that adds a Scope drop-down between Type and RowSpan. The base
    /// constructor runs first, so Types is filled and Type, RowSpan and ColumnSpan edit the same
    /// element.
    /// </summary>
    public class TableHeaderProperties : TableCellProperties
    {
        #region Private members

        private CyviDor.Model.ITableHeaderCellTagExtendedAttributes _modelElement;
        /// <summary>
        /// Typed reference to the same element the base class wraps, needed for the Scope member of
        /// TableHeaderElement.
        /// </summary>
        private GarsaNex.LanteTro.PDF.Infrastructure.TableHeaderElement _element;
        #endregion

        #region init

        public TableHeaderProperties(GarsaNex.LanteTro.PDF.Infrastructure.TableHeaderElement element)
            : base(element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "TableHeaderProperties", "TableHeaderProperties", "Begin");
            _element = element;
            _modelElement = (CyviDor.Model.ITableHeaderCellTagExtendedAttributes)((CyviDor.Model.ITag)element.ModelElement).GetExtendedAttributes();
            // The Scope choices come from the TableHeaderScope enum through the resource helper.
            Scopes = PDF.SataLiteResources.Utilities.GetEnumResourceList(typeof(GarsaNex.LanteTro.PDF.Infrastructure.TableHeaderScope));
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "TableHeaderProperties", "TableHeaderProperties", "Finish");
        }

        #endregion

        #region  properties
        [System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.IList<string> Scopes { get; set; }

        [PropertyTools.DataAnnotations.SortIndexAttribute(2)]
        [System.ComponentModel.Category("Cell properties")]
        [PropertyTools.DataAnnotations.ItemsSourceProperty("Scopes")]
        public string Scope
        {
            get
            {
                return _element.Scope;
            }
            set
            {
                // Writes straight through to the header element, then notifies the grid.
                _element.Scope = value;
                RaisePropertyChanged(() => Scope);
            }
        }

        #endregion
    }
}
