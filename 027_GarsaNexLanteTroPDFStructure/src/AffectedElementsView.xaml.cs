/*
 * Keeps a list box of affected elements in step with the tag tree's multiple selection service,
 * and is exported into the "AffectedElementsRegion" region as a new instance per import. MEF
 * injects the view model, and that hooks RefreshInputBindings to the view model's PropertyChanged.
 * User selection flows from the list into the tree through LbLista_SelectionChanged, while
 * "Selected", "UnSelected" and "KeyBindings" notifications flow back into the list or the
 * control's input bindings. Each direction unhooks the opposite handler while it changes
 * selection, so one change is not echoed back by the other.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Interaction logic for AffectedElementsView.xaml
    /// </summary>
    [ViewExport(RegionName = "AffectedElementsRegion"), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AffectedElementsView : UserControl
    {
        public AffectedElementsView()
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "AffectedElementsView", "Begin");

            InitializeComponent();
            // Each construction overwrites the static reference, so GetInstance points to the most
            // recently built view.
            AffectedElementsView.GetInstance = this;
            this.lbLista.SelectionChanged += LbLista_SelectionChanged;

            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "AffectedElementsView", "Finish");
        }

        public static AffectedElementsView GetInstance { get; private set; }

        [Import]
        private AffectedElementsViewModel ViewModel
        {
            set
            {
                this.DataContext = value;

                // Removing the handler before adding it keeps a single subscription if the same
                // view model is assigned again.
                if (this.DataContext != null && this.DataContext is AffectedElementsViewModel)
                {
                    (this.DataContext as AffectedElementsViewModel).PropertyChanged -= RefreshInputBindings;
                    (this.DataContext as AffectedElementsViewModel).PropertyChanged += RefreshInputBindings;
                }
            }
        }

        private void LbLista_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "lbLista_SelectionChanged", "Begin");

            try
            {
                // This code is for handling item selection when the user clicks on the list box item and/or by pressing the arrow keys, 
                // and other selection scenarios.
                var viewModel = DataContext as AffectedElementsViewModel;
                var root = TagsRootViewModel.CurrentTagRoot;
                // Nothing happens without a current tag root or view model, with an empty list
                // selection, or while StopHighlight is set, so clearing the list alone never
                // clears the tree.
                if (root != null && viewModel != null && lbLista.SelectedItems.Count > 0 && !viewModel.StopHighlight)
                {
                    var doc = DocumentFactory.GetDocument();
                    // List selections only reach the tree when the document's selection filter
                    // includes Artifacts or Elements; otherwise the else branch undoes them.
                    if (doc != null && doc.SelectionFilterHelper != null
                        && (doc.SelectionFilterHelper.CurrentSelectionType.IncludeValue(SelectionType.Artifacts)
                         || doc.SelectionFilterHelper.CurrentSelectionType.IncludeValue(SelectionType.Elements)))
                    {
                        var sm = lbLista.SelectedItems.Cast<IStructureViewModel>().ToList();

                        // Unhooked while the tree selection is cleared and items are re-marked, so
                        // notifications raised meanwhile cannot reach RefreshInputBindings and
                        // alter lbLista mid-update.
                        viewModel.PropertyChanged -= RefreshInputBindings;
                        ((ITreeModel)root).EndBatchAndClearSelectedNodes(true);

                        // Ctrl+A with either Ctrl key replaces sm with every item in the list; for
                        // example, with 10 items and 3 selected, sm becomes all 10.
                        if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.A) ||
                        Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.A))
                        {
                            sm.Clear();
                            sm = lbLista.Items.Cast<IStructureViewModel>().ToList();

                            sm.ForEach(v =>
                            {
                                v.IsUserSelected = false;
                                v.IsSelected = true;
                            });
                        }
                        else
                        {
                            sm.ForEach(v =>
                            {
                                v.IsUserSelected = false;
                                v.IsSelected = true;
                            });
                        }

                        viewModel.PropertyChanged += RefreshInputBindings;

                        // The service is rebuilt when it differs from the list: with 2 items
                        // selected in the list and 3 in the service, the counts differ, so the
                        // service is cleared and SelelctedStructures receives sm.
                        if (root.MultipleSelectionService.SelectedItems.Count != lbLista.SelectedItems.Count ||
                           !root.MultipleSelectionService.SelectedItems.TrueForAll(v => sm.Contains(v)))
                        {
                            viewModel.PropertyChanged -= RefreshInputBindings;
                            root.MultipleSelectionService.Clear();
                            viewModel.PropertyChanged += RefreshInputBindings;
                            viewModel.SelelctedStructures(sm);
                        }
                        else
                        {
                            // When the service already matches, only a selection-changed notice is
                            // raised.
                            root.MultipleSelectionService.IsParentChildSeletionMode = false; // In ListBox selection mode we want to override the Parent-Child selection mode.
                            root.RaiseSelectionChanged(true, true, true);
                        }
                    }
                    else
                    {
                        // Unhooked so that UnselectAll does not re-enter this method.
                        lbLista.SelectionChanged -= LbLista_SelectionChanged;
                        lbLista.UnselectAll();
                        root.MultipleSelectionService.Clear();
                        lbLista.SelectionChanged += LbLista_SelectionChanged;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged as a warning and swallowed, and the Finish entry is
                // still written.
                LogManager.WriteMessage(exception.Message, System.Diagnostics.EventLogEntryType.Warning, false, true);
            }

            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "lbLista_SelectionChanged", "Finish");
        }

        private void RefreshInputBindings(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "RefreshInputBindings", "Begin");

            // Dispatcher.Invoke runs the lambda synchronously on the UI thread, so notifications
            // raised from other threads can touch InputBindings and lbLista, and Finish is logged
            // only after the lambda completes.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                var viewModel = this.DataContext as AffectedElementsViewModel;
                if (viewModel != null)
                {
                    if (e.PropertyName == "KeyBindings")
                    {
                        // All existing input bindings are replaced; a null KeyBindings leaves the
                        // control with none.
                        this.InputBindings.Clear();
                        var bindings = viewModel.KeyBindings;
                        if (bindings != null)
                            this.InputBindings.AddRange(bindings.ToList());
                    }
                    else if (e.PropertyName == "Selected")
                    {
                        var root = TagsRootViewModel.CurrentTagRoot;

                        var sm = lbLista.SelectedItems.Cast<IStructureViewModel>().ToList();

                        // The list is rebuilt only when some service item is missing from the list
                        // selection; an empty service selection passes TrueForAll, so the list is
                        // left as it is.
                        if (root != null && !root.MultipleSelectionService.SelectedItems.TrueForAll(v => sm.Contains(v)))
                        {
                            lbLista.SelectionChanged -= LbLista_SelectionChanged;
                            lbLista.UnselectAll();

                            TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().ForEach(v =>
                            {
                                // Service items that are not in this list are skipped, so the list
                                // shows only its own share of the tree selection.
                                if (lbLista.Items.Contains(v))
                                    lbLista.SelectedItems.Add(v);
                            });

                            // SelectedItem is the first selected item. Its container may not exist
                            // yet, so focus is set only when a ListBoxItem is returned.
                            lbLista.ScrollIntoView(lbLista.SelectedItem);
                            if (lbLista.ItemContainerGenerator.ContainerFromItem(lbLista.SelectedItem) is ListBoxItem item)
                            {
                                item.Focus();
                            }

                            lbLista.SelectionChanged += LbLista_SelectionChanged;
                        }
                    }
                    else if (e.PropertyName == "UnSelected")
                    {
                        // Clears the list without running LbLista_SelectionChanged, so the tree
                        // selection is not touched.
                        lbLista.SelectionChanged -= LbLista_SelectionChanged;
                        lbLista.UnselectAll();
                        lbLista.SelectionChanged += LbLista_SelectionChanged;
                    }
                }
            }));

            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "RefreshInputBindings", "Finish");
        }

        /// <summary>
        /// Moves keyboard focus to the inner list box rather than to the user control itself.
        /// </summary>
        public void FocusOnControl()
        {
            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "FocusOnControl", "Begin");

            this.lbLista.Focus();

            ActionLogger.GetInstance.Log("Structure", "AffectedElementsView", "FocusOnControl", "Finish");
        }
    }
}
