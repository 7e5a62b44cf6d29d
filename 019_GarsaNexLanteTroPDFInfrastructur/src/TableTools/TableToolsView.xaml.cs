/*
 * Code-behind for the table tools view, which the composition container creates anew for each
 * request and places into TableToolsRegion. The constructor wires the buttons to commands found by
 * reflection and records the view in the static GetInstance. It also reports visibility changes to
 * DocumentFactory and the event aggregator. The imported view model becomes the DataContext, and
 * its LinkedHeader collection drives the linked-header list. Reordering or deleting entries writes
 * header ID lists back to the Headers of the selected data cells.
 */
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel.Composition;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Infrastructure.TableTools
{
    [ViewExport(RegionName = "TableToolsRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TableToolsView
    {
        public TableToolsView()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "TableToolsView", "Begin");

            // The named buttons exist only after InitializeComponent; a type or static property
            // that is not found leaves that button's Command null instead of throwing.
            InitializeComponent();
            // The table commands are the Structure module's, which this assembly cannot reference;
            // they are found by name, as TableToolsViewModel finds that module's cell styles.
            foreach (var (button, type, command) in new[] { (InsertCell, "TableCellViewModel", "InsertCellCommand"), (InsertCellBefore, "TableCellViewModel", "InsertCellBeforeCommand"),
                (InsertCellAfter, "TableCellViewModel", "InsertCellAfterCommand"), (ConvertTHRow, "TableCellViewModel", "ConvertTHRowCommand"), (ConvertTHColumn, "TableCellViewModel", "ConvertTHColumnCommand"),
                (GenerateTD, "TableCellViewModel", "ConvertTDCommand"), (GenerateOneLevelheaders, "TableViewModel", "CreateOneLevelLinkedHeaderCommand"), (GenerateRecursiveheaders, "TableViewModel", "CreateRecursiveLinkedHeaderCommand") })
                button.Command = Type.GetType("GarsaNex.LanteTro.PDF.Structure." + type + ", GarsaNex.LanteTro.PDF.Structure")?.GetProperty(command)?.GetValue(null) as ICommand;
            // Fixes these two buttons' visibility regardless of their XAML values.
            GenerateRecursiveheaders.Visibility = Visibility.Visible;
            DeleteReduanantTHs.Visibility = Visibility.Collapsed;

            // Each new view overwrites this, so it refers to the most recently constructed one.
            GetInstance = this;
            // to handel the Control visibilty with event aggregator.
            IsVisibleChanged += TableToolsView_IsVisibleChanged;

            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "TableToolsView", "Finish");
        }

        void TableToolsView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Without an event aggregator the change is neither stored in ShowTableTools nor
            // published.
            if (DocumentFactory.TheEventAggregator != null)
            {
                DocumentFactory.ShowTableTools = IsVisible;
                DocumentFactory.TheEventAggregator.GetEvent<ChangeVisibleTableEditorCompositPresentation>().Publish(IsVisible);
            }
        }

        /// <summary>
        /// ViewModel in this instance is the TableToolsViewModel.
        /// </summary>
        [Import]
        TableToolsViewModel ViewModel
        {
            // Runs when the container satisfies the import; the view starts listening to the
            // model's LinkedHeader collection here.
            set
            {
                DataContext = value;
                if (value != null)
                {
                    value.LinkedHeader.CollectionChanged += LinkedHeader_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Return the last instatance of this class.
        /// </summary>
        public static TableToolsView GetInstance { get; private set; }

        /// <summary>
        /// True between a Remove notification and the Add expected right after it.
        /// </summary>
        bool _addRemove;
        /// <summary>
        /// A Remove followed by an Add runs UpdateCellLinkedHeader once; any other action,
        /// including a Move, Reset, a second Remove or an Add with no Remove before it, only clears
        /// the flag.
        /// </summary>
        void LinkedHeader_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "LinkedHeader_CollectionChanged", "Begin");
            // Here is a tricky.
            // The collectionChanged action will be invoked on the Remove first then add.
            // Adding the first time will break the reference. 
            // To overcome this we will check on the Remove if it is added back
            // I.e. if it is a move event, if the add event is invoked we will not change the cell head reverse.
            if (e.Action == NotifyCollectionChangedAction.Remove && !_addRemove)
            {
                _addRemove = true;
            }
            else if (e.Action == NotifyCollectionChangedAction.Add && _addRemove)
            {
                UpdateCellLinkedHeader();
                _addRemove = false;
            }
            else
            {
                _addRemove = false;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "LinkedHeader_CollectionChanged", "Finish");
        }

        /// <summary>
        /// The checked event for the editing of multiple cells and the data cells editing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "CheckBox_Checked", "Begin");
            CheckBox chk = sender as CheckBox;
            // Checked shows the linked-header panes with a 15 to 85 column split and a 40-star
            // header row; unchecked collapses them and resets both lengths to the default
            // GridLength, which is Auto, leaving ColData at its last width.
            if (chk != null && chk.IsChecked.Value == true)
            {
                LinkedHeaders.Visibility = Visibility.Visible;
                Header.Visibility = Visibility.Visible;
                VSpliter.Visibility = Visibility.Visible;
                HSpliter.Visibility = Visibility.Visible;
                HeaderText.Visibility = Visibility.Visible;
                ColLinkedHeader.Width = new GridLength(.15, GridUnitType.Star);
                ColData.Width = new GridLength(.85, GridUnitType.Star);
                RowHeader.Height = new GridLength(.40, GridUnitType.Star);
            }
            else
            {
                LinkedHeaders.Visibility = Visibility.Collapsed;
                Header.Visibility = Visibility.Collapsed;
                VSpliter.Visibility = Visibility.Collapsed;
                HSpliter.Visibility = Visibility.Collapsed;
                HeaderText.Visibility = Visibility.Collapsed;
                ColLinkedHeader.Width = new GridLength();
                RowHeader.Height = new GridLength();
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "CheckBox_Checked", "Finish");
        }

        #region List Box LinkedHeader. KeyDown Event handler

        void ListBox_KeyDown(object sender, KeyEventArgs e)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "ListBox_KeyDown", "Begin");
            TableToolsViewModel vm = DataContext as TableToolsViewModel;
            if (vm != null)
            {
                // Ctrl+Shift with Up or Down reorders the selected linked header, and Delete
                // removes the selection.
                if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    && (e.Key == Key.Up || e.Key == Key.Down))
                {
                    ListBoxItem item = lstLinkedHeader.ItemContainerGenerator.ContainerFromItem(lstLinkedHeader.SelectedItem) as ListBoxItem;

                    // The first entry cannot move up and the last cannot move down; in those cases
                    // the header list is still written back below.
                    int index = lstLinkedHeader.SelectedIndex;

                    // Up keys
                    if (e.Key == Key.Up && index - 1 >= 0)
                    {
                        // Move the item up in the collection
                        vm.LinkedHeader.Move(index, --index);
                    }
                    // Down Key
                    else if (e.Key == Key.Down && index + 1 < vm.LinkedHeader.Count)
                    {
                        // move the item down in the collection
                        vm.LinkedHeader.Move(index, ++index);
                    }
                    // ObservableCollection.Move raises a Move notification, which
                    // LinkedHeader_CollectionChanged ignores, so the new order is written to the
                    // cell here.
                    UpdateCellLinkedHeader();
                    e.Handled = true;
                }
                else if (e.Key == Key.Delete)
                {
                    DeletHeader(vm);
                    e.Handled = true;
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "ListBox_KeyDown", "Finish");
        }

        /// <summary>
        /// Removes each selected header from the list and its PDF ID from the Headers of every
        /// selected data cell, as one undo step, then reselects near the old position.
        /// </summary>
        internal void DeletHeader(TableToolsViewModel vm)
        {
            if (vm != null && lstLinkedHeader.SelectedItem != null)
            {
                int indexRedy = lstLinkedHeader.SelectedIndex;

                // This query is lazy, so it runs again for every header removed in the loop below.
                IEnumerable<TableCell> cells = vm.SelectedDataTable.Children.OfType<TableCell>().Where(h => h.TD.IsSelected);
                using (UndoBatch batch = new UndoBatch(DocumentFactory.GetDocument(), GarsaNex.LanteTro.PDF.SataLiteResources.TableTools.Header, false))
                {
                    // SelectedItems is copied first because removing entries from the collection
                    // changes the selection during the loop.
                    foreach (TableCell header in lstLinkedHeader.SelectedItems.Cast<TableCell>().ToList())
                    {
                        // This Remove only sets _addRemove in LinkedHeader_CollectionChanged, so
                        // the cells' Headers are edited directly below.
                        vm.LinkedHeader.Remove(header);

                        string HeadID = (header.TD.StructureElement.ModelElement as ITag).GetPdfID();

                        foreach (TableCell cell in cells)
                        {
                            // need to put a data structure element instaed of this cells
                            if (cell != null && cell.TD != null && cell.TD.StructureElement != null && cell.TD.StructureElement is TableCellElement)
                            {
                                TableCellElement td = cell.TD.StructureElement as TableCellElement;
                                if (td.Headers != null && td.Headers.Contains(HeadID))
                                {
                                    // A new list is assigned rather than edited in place, so the
                                    // Headers setter runs with the reduced list.
                                    List<string> hs = (td.Headers as List<string>).ToList();
                                    hs.Remove(HeadID);
                                    td.Headers = hs;
                                }
                            }
                        }
                        vm.HighlightCellAndDisableCorresponding(header, false);
                    }
                }
                // With three entries and the last one deleted, the count 2 is not above index 2,
                // so index 1 is selected.
                if (lstLinkedHeader.Items.Count > indexRedy)
                {
                    lstLinkedHeader.SelectedIndex = indexRedy;
                }
                else
                {
                    lstLinkedHeader.SelectedIndex = indexRedy - 1;
                }
            }
        }

        /// <summary>
        /// Rebuilds the ID list in the list box's current order and replaces Headers on the first
        /// selected data cell only, and only when that cell already has a Headers list.
        /// </summary>
        void UpdateCellLinkedHeader()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "UpdateCellLinkedHeader", "Begin");
            TableToolsViewModel vm = DataContext as TableToolsViewModel;
            if (vm != null)
            {
                List<string> HeadIDs = new List<string>();
                foreach (TableCell head in lstLinkedHeader.Items)
                {
                    HeadIDs.Add(((ITag)head.TD.StructureElement.ModelElement).GetPdfID());
                }

                TableCell cell = vm.SelectedDataTable.Children.OfType<TableCell>().Where(h => h.TD.IsSelected).FirstOrDefault();

                if (cell != null && cell.TD != null && cell.TD.StructureElement != null && cell.TD.StructureElement is TableCellElement)
                {
                    TableCellElement td = cell.TD.StructureElement as TableCellElement;

                    if (td.Headers != null)
                    {
                        td.Headers = HeadIDs;
                    }
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsView", "UpdateCellLinkedHeader", "Finish");
        }
        #endregion

        #region Control Action
        /// <summary>
        /// This function should invoke from external function situted in the main class.
        /// </summary>
        public void FocusOnControl()
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "FocusOnControl", "Begin");
            // Focus goes to the table grid inside the view.
            grdTable.Focus();
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "FocusOnControl", "Finish");
        }
        #endregion

        #region Distructor
        ~TableToolsView()
        {
            // The static instance is cleared only if the finalizer runs, and only when it still
            // refers to this view.
            IsVisibleChanged -= TableToolsView_IsVisibleChanged;
            if (ReferenceEquals(TableToolsView.GetInstance, this))
            {
                TableToolsView.GetInstance = null;
            }
        }
        #endregion
    }
}
