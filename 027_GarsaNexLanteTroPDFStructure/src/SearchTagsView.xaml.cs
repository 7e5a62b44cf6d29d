/*
 * A WPF search panel for tags keeps the list box lbLista and the tag tree's
 * MultipleSelectionService (reached through TagsRootViewModel.CurrentTagRoot) showing the same
 * selection. The imported SearchTagsViewModel drives the list through PropertyChanged, which
 * RefreshInputBindings handles. The user's own picks flow the other way through
 * lbLista_SelectionChanged. Each direction detaches the other direction's handler while it writes,
 * so that one change does not bounce back and forth between the two. The remaining handlers manage
 * focus, button clicks and a numeric page box that is capped at the model's page count.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Interaction logic for SearchTagsView.xaml
    /// </summary>
    [ViewExport(RegionName = "SearchTagRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SearchTagsView : UserControl
    {
        /// <summary>
        /// Each construction overwrites the static GetInstance, so it points at the newest view.
        /// Removing the handler before adding it leaves exactly one subscription.
        /// </summary>
        public SearchTagsView()
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "SearchTagsView", "Begin");
            InitializeComponent();
            GetInstance = this;
            lbLista.SelectionChanged -= lbLista_SelectionChanged;
            lbLista.SelectionChanged += lbLista_SelectionChanged;
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "SearchTagsView", "Finish");
        }

        /// <summary>
        /// Write-only, and set both by composition and by btnReset_Click. Removing
        /// RefreshInputBindings before adding it stops a double subscription if the same model is
        /// assigned twice. btnReset_Click detaches the previous model itself before calling this
        /// setter.
        /// </summary>
        [Import]
        SearchTagsViewModel ViewModel
        {
            set
            {
                DataContext = value;

                if (DataContext != null && DataContext is SearchTagsViewModel)
                {
                    (DataContext as SearchTagsViewModel).PropertyChanged -= RefreshInputBindings;
                    (DataContext as SearchTagsViewModel).PropertyChanged += RefreshInputBindings;
                }
            }
        }

        /// <summary>
        /// Static reference that other code can use to reach the most recently created view, for
        /// example to call FocusOnControl.
        /// </summary>
        public static SearchTagsView GetInstance { get; private set; }

        public void FocusOnControl()
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "FocusOnControl", "Begin");
            txtAuto.Focus();
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "FocusOnControl", "Finish");
        }

        ///Key Binding
        private void RefreshInputBindings(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "RefreshInputBindings", "Begin");
            // Invoke runs the body synchronously on the UI thread, so notifications raised on
            // another thread can still touch lbLista. The raising thread waits until the body
            // finishes.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (DataContext is SearchTagsViewModel vm)
                {
                    // Replaces the list box's bindings with the model's current set. A null set
                    // leaves the list with no input bindings.
                    if (e.PropertyName == "KeyBindings")
                    {
                        lbLista.InputBindings.Clear();
                        var keyBindings = vm.KeyBindings;
                        if (keyBindings != null)
                            lbLista.InputBindings.AddRange(keyBindings.ToList());
                    }
                    else if (e.PropertyName == "Selected")
                    {
                        var rootItem = TagsRootViewModel.CurrentTagRoot;
                        List<IStructureViewModel> lst = lbLista.SelectedItems.Cast<IStructureViewModel>().ToList();
                        var container = lbLista.ItemContainerGenerator.ContainerFromItem(lbLista.SelectedItem) as ListBoxItem;
                        // Resyncs only when some item in the service is missing from the list
                        // selection. For example, if the service holds A and B and the list shows
                        // only A, B is missing, so the list is rebuilt. Extra list items that the
                        // service lacks do not trigger this.
                        if (rootItem != null && !rootItem.MultipleSelectionService.SelectedItems.TrueForAll(v => lst.Contains(v)))
                        {
                            // While detached, UnselectAll and the IsSelected writes below do not
                            // run lbLista_SelectionChanged and push the list back into the
                            // service.
                            lbLista.SelectionChanged -= lbLista_SelectionChanged;
                            lbLista.UnselectAll();
                            TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().ForEach(v =>
                            {
                                // Scrolling first gives an off-screen item in a virtualized list a
                                // container. When no container comes back, that item stays
                                // unselected.
                                lbLista.ScrollIntoView(v);
                                container = lbLista.ItemContainerGenerator.ContainerFromItem(v) as ListBoxItem;
                                if (container != null)
                                {
                                    container.IsSelected = true;
                                }
                            });

                            // container now holds the last service item's container, or the value
                            // found before the loop if the service is empty. Focus therefore lands
                            // on that item.
                            if (container != null)
                            {
                                container.Focus();
                            }
                            lbLista.SelectionChanged += lbLista_SelectionChanged;

                        }
                    }
                    else if (e.PropertyName == "UnSelected")
                    {
                        // Clears the list without letting lbLista_SelectionChanged clear the tree
                        // as well.
                        lbLista.SelectionChanged -= lbLista_SelectionChanged;
                        lbLista.UnselectAll();
                        lbLista.SelectionChanged += lbLista_SelectionChanged;
                    }
                }
            });
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "RefreshInputBindings", "Finish");
        }

        /// <summary>
        /// The search text box gets keyboard focus as soon as the panel is shown.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "UserControl_Loaded", "Begin");
            txtAuto.Focus();
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "UserControl_Loaded", "Finish");
        }

        private void lbLista_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "lbLista_SelectionChanged", "Begin");
            try
            {
                var vm = DataContext as SearchTagsViewModel;
                TagsRootViewModel rootItem = TagsRootViewModel.CurrentTagRoot;
                // Acts only when a tag root and a model exist, at least one row is selected, and
                // the model's StopHighlight is false. Clearing the list to zero rows changes
                // nothing here.
                if (rootItem != null && vm != null && lbLista.SelectedItems.Count > 0 && !vm.StopHighlight)
                {
                    var doc = DocumentFactory.GetDocument();
                    // Selection is accepted only when the document's filter includes Text or Tags.
                    // Otherwise the else branch undoes it.
                    if (doc != null && doc.SelectionFilterHelper != null
                        && (doc.SelectionFilterHelper.CurrentSelectionType.IncludeValue(SelectionType.Text) || doc.SelectionFilterHelper.CurrentSelectionType.IncludeValue(SelectionType.Tags)))
                    {
                        List<IStructureViewModel> list = lbLista.SelectedItems.Cast<IStructureViewModel>().ToList();
                        // While the tree selection is rewritten, notifications from the model do
                        // not reach RefreshInputBindings, which would otherwise reselect lbLista
                        // in the middle of this handler.
                        vm.PropertyChanged -= RefreshInputBindings;

                        ((ITreeModel)rootItem).EndBatchAndClearSelectedNodes(true);

                        // Either Ctrl key held together with A widens the selection to every item
                        // in the list, not just the rows the list box reports as selected.
                        if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.A)
                            || Keyboard.IsKeyDown(Key.RightCtrl) && Keyboard.IsKeyDown(Key.A))
                        {
                            list.Clear();
                            list = lbLista.Items.Cast<IStructureViewModel>().ToList();
                            // IsUserSelected is cleared before IsSelected is set on each item.
                            list.ForEach(v => { v.IsUserSelected = false; v.IsSelected = true; });
                        }
                        else
                            list.ForEach(v => { v.IsUserSelected = false; v.IsSelected = true; });

                        vm.PropertyChanged += RefreshInputBindings;
                        // Compares count and membership. For example, with 3 items in the service
                        // and the same 3 in the list, neither test fires and the else branch only
                        // re-raises the selection. With 2 in the service against 3 in the list,
                        // the service is cleared and rebuilt from the list.
                        if (rootItem.MultipleSelectionService.SelectedItems.Count != list.Count
                            || !rootItem.MultipleSelectionService.SelectedItems.TrueForAll(v => list.Contains(v)))
                        {
                            // The model is detached during Clear, so that any notification it
                            // raises does not re-enter RefreshInputBindings.
                            vm.PropertyChanged -= RefreshInputBindings;
                            rootItem.MultipleSelectionService.Clear();
                            vm.PropertyChanged += RefreshInputBindings;
                            vm.SelelctedStructures(list);
                        }
                        else
                        {
                            // Same set as the list: parent-child mode is switched off before the
                            // root raises its selection event.
                            rootItem.MultipleSelectionService.IsParentChildSeletionMode = false;
                            rootItem.RaiseSelectionChanged(true, true, true);
                        }
                    }
                    else
                    {
                        // The filter rejects tag selection, so both the list and the service are
                        // emptied without this handler running again.
                        lbLista.SelectionChanged -= lbLista_SelectionChanged;
                        lbLista.UnselectAll();
                        rootItem.MultipleSelectionService.Clear();
                        lbLista.SelectionChanged += lbLista_SelectionChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning and swallowed, so the Finish entry below is
                // still written.
                LogManager.WriteMessage(ex.Message, EventLogEntryType.Warning, false, true);
            }
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "lbLista_SelectionChanged", "Finish");
        }

        /// <summary>
        /// Handling the press and invoking the button through its automation peer raises Click on
        /// mouse down rather than on release.
        /// </summary>
        private void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "PreviewMouseLeftButtonDown", "Begin");
            e.Handled = true;
            var peer = new ButtonAutomationPeer(sender as Button);
            var invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            invokeProv?.Invoke();
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "PreviewMouseLeftButtonDown", "Finish");
        }

        /// <summary>
        /// Focusing a text box selects all of its text, so typing replaces the old value.
        /// </summary>
        private void txt_GotFocus(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "txt_GotFocus", "Begin");
            if (sender is TextBox)
                (sender as TextBox)?.SelectAll();
            e.Handled = true;
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "txt_GotFocus", "Finish");
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "TextBox_PreviewTextInput", "Begin");
            // Every character of e.Text must be a number, so input of several characters is
            // checked whole. Char.IsNumber accepts any Unicode number, not only 0–9.
            if (e.Text.All(Char.IsNumber))
                e.Handled = false;
            else
                e.Handled = true;

            // Calls the user control's own OnPreviewTextInput with the text box's event args.
            base.OnPreviewTextInput(e);
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "TextBox_PreviewTextInput", "Finish");
        }

        /// <summary>
        /// Enter moves focus to btnSearch, and marking the key handled keeps it from reaching the
        /// text box.
        /// </summary>
        private void txtAuto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "txtAuto_PreviewKeyDown", "Begin");
            if (e.Key == Key.Return)
            {
                btnSearch.Focus();
                e.Handled = true;
            }
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "txtAuto_PreviewKeyDown", "Finish");
        }

        /// <summary>
        /// Detaches the old model, clears DataContext, then assigns a freshly constructed model
        /// through the setter, which subscribes RefreshInputBindings again. The new model comes
        /// from its parameterless constructor, not from composition.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "btnReset_Click", "Begin");
            if (DataContext != null)
                (DataContext as SearchTagsViewModel).PropertyChanged -= RefreshInputBindings;
            DataContext = null;
            ViewModel = new SearchTagsViewModel();
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "btnReset_Click", "Finish");
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "TextBox_TextChanged", "Begin");
            var txtbox = sender as TextBox;
            //prevent user from entering value that is great than the number of page.
            if (DataContext is SearchTagsViewModel vm && txtbox != null && int.TryParse(txtbox.Text, out int val))
            {
                if (vm.PagesNumber < val)
                {
                    txtbox.Text = vm.PagesNumber.ToString();
                }
            }
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "TextBox_TextChanged", "Finish");
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "TextBox_LostFocus", "Begin");
            var txtbox = sender as TextBox;
            if (DataContext is SearchTagsViewModel vm && txtbox != null)
            {
                // Leaving the box empty or blank makes the model refresh.
                if (string.IsNullOrWhiteSpace(txtbox.Text)) vm.Refresh();
            }
            ActionLogger.GetInstance.Log("Structure", "SearchTagsView", "TextBox_LostFocus", "Finish");
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the view, and sets the five combo box
        /// fields to null.
        /// </summary>
        ~SearchTagsView()
        {
            cmbFontsName = null;
            cmbSubtype = null;
            cmbFontSize = null;
            cmbFontStyle = null;
            cmbFontColor = null;
        }

    }

}
