/*
 * Code-behind for a find/replace panel placed in a named region, whose view model arrives through
 * a MEF import and whose property changes drive the view: rebuilding key bindings, copying the tag
 * tree's selection into the results list, or clearing that list. Selection made in the results
 * list flows the other way, into the tag tree's selection service. Each direction detaches the
 * handler for the opposite direction while it writes, so the two handlers do not keep calling each
 * other. Text boxes select their text on focus and double-click, and one input filter admits only
 * single numeric characters.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace GarsaNex.LanteTro.PDF.Structure
{
    [ViewExport(RegionName = "FindReplaceRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FindReplaceDialog : UserControl
    {
        /// <summary>
        /// Logs begin and finish around setup; the static instance is set only after
        /// InitializeComponent, so other regions never see a dialog whose named controls are still
        /// null.
        /// </summary>
        public FindReplaceDialog()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "FindReplaceDialog", "Begin");
            InitializeComponent();
            // Expose class globally to access from other regions
            GetInstance = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "FindReplaceDialog", "Finish");
        }

        /// <summary>
        /// Removing the handler before adding it means assigning the same view model twice leaves
        /// exactly one subscription; a null or non-FindReplaceViewModel value just becomes the
        /// DataContext with no subscription.
        /// </summary>
        [Import]
        FindReplaceViewModel ViewModel { set { DataContext = value; if (DataContext != null && DataContext is FindReplaceViewModel) { (DataContext as FindReplaceViewModel).PropertyChanged -= RefreshInputBindings; (DataContext as FindReplaceViewModel).PropertyChanged += RefreshInputBindings; } } }

        /// <summary>
        /// Holds the most recently constructed dialog; with the NonShared policy each import
        /// creates a new instance, which overwrites this.
        /// </summary>
        public static FindReplaceDialog GetInstance { get; private set; }

        public void FocusOnControl()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "FocusOnControl", "Begin");
            txtFind.Focus();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "FocusOnControl", "Finish");
        }

        private void txtGotFocus(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "txtGotFocus", "Begin");
            // The as-cast yields null for senders that are not text boxes, making the handler a
            // no-op for them.
            TextBox txt = sender as TextBox;
            if (txt != null)
                txt.SelectAll();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "txtGotFocus", "Finish");
        }

        private void txtMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "txtMouseDoubleClick", "Begin");
            TextBox txt = sender as TextBox;
            if (txt != null)
                txt.SelectAll();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "txtMouseDoubleClick", "Finish");
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "TextBox_PreviewTextInput", "Begin");
            // Admits input only when the composition is one numeric character: "7" passes, while
            // "a" or a two-character composition such as "12" is marked handled and dropped;
            // char.IsNumber also accepts non-ASCII numeric characters.
            if (e.Text.Length == 1 && char.IsNumber(e.Text[0]))
                e.Handled = false;
            else
                e.Handled = true;
            base.OnPreviewTextInput(e);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "TextBox_PreviewTextInput", "Finish");
        }

        private void lbLista_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "lbLista_SelectionChanged", "Begin");
            try
            {
                FindReplaceViewModel vm1 = DataContext as FindReplaceViewModel;
                TagsRootViewModel TagRootModel = TagsRootViewModel.CurrentTagRoot;
                // Nothing happens without a tag root, a view model, at least one selected row, or
                // when StopHighlight is set, so clearing the list never clears the tree.
                if (TagRootModel != null && vm1 != null && lbLista.SelectedItems.Count > 0 && !vm1.StopHighlight)
                {
                    // Cast throws if a selected row is not an IStructureViewModel; that lands in
                    // the catch below and is only logged.
                    List<IStructureViewModel> lst = lbLista.SelectedItems.Cast<IStructureViewModel>().ToList();
                    // Detached so PropertyChanged events raised while the tree selection is
                    // cleared and rebuilt do not run RefreshInputBindings and push the selection
                    // back into this list mid-update.
                    vm1.PropertyChanged -= RefreshInputBindings;
                    ((ITreeModel)TagRootModel).EndBatchAndClearSelectedNodes(true);
                    lst.ForEach(v =>
                    {
                        v.IsUserSelected = false;
                        v.IsSelected = true;
                    });
                    vm1.PropertyChanged += RefreshInputBindings;
                    // Checks the tree's resulting selection against the rows: if the list has 3
                    // rows but the service holds 2, or the service holds any item not in the list,
                    // the service is cleared and the rows are handed to SelelctedStructures;
                    // otherwise the existing selection is kept and a selection-changed
                    // notification is raised.
                    if (TagRootModel.MultipleSelectionService.SelectedItems.Count != lbLista.SelectedItems.Count || !(TagRootModel.MultipleSelectionService.SelectedItems.TrueForAll(v => lst.Contains(v))))
                    {
                        vm1.PropertyChanged -= RefreshInputBindings;
                        TagRootModel.MultipleSelectionService.Clear();
                        vm1.PropertyChanged += RefreshInputBindings;
                        vm1.SelelctedStructures(lst);
                    }
                    else
                    {
                        TagRootModel.MultipleSelectionService.IsParentChildSeletionMode = false;
                        TagRootModel.RaiseSelectionChanged(true, true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is reduced to a warning message, and the Finish log entry still
                // runs.
                LogManager.WriteMessage(ex.Message, EventLogEntryType.Warning, false, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "lbLista_SelectionChanged", "Finish");
        }

        /// <summary>
        /// Refresh All the input bindings in order to navigate to next found item even when the dialog box is not focused.
        /// </summary>
        private void RefreshInputBindings(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "RefreshInputBindings", "Begin");
            // Invoke runs the body synchronously on the UI thread, because it touches
            // InputBindings and the list box, which must only be used from the thread that owns
            // them.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (DataContext is FindReplaceViewModel)
                {
                    if (e.PropertyName == "KeyBindings")
                    {
                        // Unregister all InputBindings.
                        InputBindings.Clear();

                        // Register all The InputBindings from ViewModel.
                        IList<KeyBinding> keyBindings = (DataContext as FindReplaceViewModel).KeyBindings;
                        // After Clear, a null KeyBindings list leaves the control with no input
                        // bindings at all.
                        if (keyBindings != null)
                            InputBindings.AddRange(keyBindings.ToList());
                    }
                    else if (e.PropertyName == "TagSelected")
                    {
                        TagsRootViewModel TagRootModel = TagsRootViewModel.CurrentTagRoot;
                        List<IStructureViewModel> lst = lbLista.SelectedItems.Cast<IStructureViewModel>().ToList();
                        // Resyncs only when some tree-selected item is missing from the list;
                        // TrueForAll returns true for an empty tree selection, so that case
                        // changes nothing.
                        if (TagRootModel != null && !(TagRootModel.MultipleSelectionService.SelectedItems.TrueForAll(v => lst.Contains(v))))
                        {
                            ListBoxItem lbitem;
                            // Detached so selecting containers here does not call
                            // lbLista_SelectionChanged and write the selection back into the tree.
                            lbLista.SelectionChanged -= this.lbLista_SelectionChanged;
                            lbLista.UnselectAll();
                            TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().ForEach(v =>
                            {
                                // ContainerFromItem gives null for items without a generated
                                // container, such as rows not realized on screen, and those items
                                // are skipped.
                                lbitem = lbLista.ItemContainerGenerator.ContainerFromItem(v) as ListBoxItem;
                                if (lbitem != null)
                                    lbitem.IsSelected = true;
                            });
                            // SelectedItem is the first selected row; it is scrolled into view and
                            // its container, if generated, receives focus.
                            lbLista.ScrollIntoView(lbLista.SelectedItem);
                            lbitem = lbLista.ItemContainerGenerator.ContainerFromItem(lbLista.SelectedItem) as ListBoxItem;
                            if (lbitem != null)
                                lbitem.Focus();
                            lbLista.SelectionChanged += this.lbLista_SelectionChanged;
                        }
                    }
                    else if (e.PropertyName == "UnSelected")
                    {
                        // Same detach as above, so clearing the list does not feed an empty
                        // selection back to the tree handler.
                        lbLista.SelectionChanged -= this.lbLista_SelectionChanged;
                        lbLista.UnselectAll();
                        lbLista.SelectionChanged += this.lbLista_SelectionChanged;
                    }
                }
            });
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "RefreshInputBindings", "Finish");
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "TextBox_LostFocus", "Begin");
            object txt = sender as TextBox;
            // Only when the box is left empty or whitespace does the view model's SearchCriteria
            // get refreshed; text boxes with content leave it untouched.
            if (txt != null && string.IsNullOrWhiteSpace(((TextBox)txt).Text) && this.DataContext is FindReplaceViewModel)
                ((FindReplaceViewModel)this.DataContext).SearchCriteria.Refresh();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "TextBox_LostFocus", "Finish");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "Button_Click", "Begin");
            // Resets the filterBy selector to its first entry.
            filterBy.SelectedIndex = 0;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindReplaceDialog", "Button_Click", "Finish");
        }

        ~FindReplaceDialog()
        {
            // The finalizer only clears the fields pointing at the font combo boxes; it releases
            // nothing else.
            this.cmbFontsName = null;
            this.cmbSubtype = null;
            this.cmbFontSize = null;
            this.cmbFontStyle = null;
            this.cmbFontColor = null;
        }
    }
}
