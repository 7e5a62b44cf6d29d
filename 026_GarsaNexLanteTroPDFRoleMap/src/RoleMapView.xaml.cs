/*
 * Lets the user edit the active document's role map rows (From/To pairs) in a DataGrid.
 * Composition creates a new view per import, injects a view model as DataContext and records the
 * newest view in a static property. Grid handlers copy ComboBox text into the selected row's To
 * value on focus loss or Enter. They also inspect the document's rows for blank sides when focus
 * leaves the grid. A static property reports the first half-filled row, and most methods log Begin
 * and Finish through the action logger.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace GarsaNex.LanteTro.PDF.RoleMap
{
    /// <seealso cref="System.Windows.Controls.UserControl" />
    /// <seealso cref="System.Windows.Markup.IComponentConnector" />
    [ViewExport(RegionName = "RoleMapRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RoleMapView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoleMapView"/> class.
        /// </summary>
        public RoleMapView()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "RoleMapView", "Begin");
            InitializeComponent();
            // Each construction overwrites this static, so with the non-shared creation policy it
            // refers only to the most recently created view.
            GetInstance = this;
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "RoleMapView", "Finish");
        }

        #region Public Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static RoleMapView GetInstance { get; private set; }

        #endregion Public Properties

        #region Private properties

        /// <summary>
        /// Sets the view model.
        /// </summary>
        [Import]
        private IRoleMapViewModel ViewModel
        {
            set
            {
                // Composition calls this setter after construction; SelectionChanged later casts
                // DataContext to RoleMapViewModel, so the injected object must be that concrete
                // type.
                this.DataContext = value;
            }
        }

        #endregion Private properties

        /// <summary>
        /// Focuses the on control.
        /// </summary>
        public void FocusOnControl()
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "FocusOnControl", "Begin");
            // addBtn is a named element from the XAML part of this class.
            addBtn.Focus();
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "FocusOnControl", "Finish");
        }

        /// <summary>
        /// Gets the is exist empty role map.
        /// </summary>
        public static Dictionary<string, string> IsExistEmptyRoleMap
        {
            get
            {
                // Stays empty when there is no active document or no half-filled row, so callers
                // test Count rather than null.
                Dictionary<string, string> emptyRoleMap = new Dictionary<string, string>();
                PDFDocument activeDocument = DocumentFactory.GetDocument();
                if (activeDocument == null)
                {
                    return emptyRoleMap;
                }

                // Keeps rows where exactly one side is blank: From "Author" with To "" matches,
                // but both blank or both filled do not. The trailing "into b select b" passes rows
                // through unchanged.
                var emptyRow = from a in activeDocument.RoleMaps
                               where ((string.IsNullOrWhiteSpace(a.From)) && (!string.IsNullOrWhiteSpace(a.To)))
                               || (!string.IsNullOrWhiteSpace(a.From)) && (string.IsNullOrWhiteSpace(a.To))
                               select a into b
                               select b;
                // Only the first match is reported; the key names the blank side and the value is
                // the filled side. For example, From "" and To "Editor" yields {"From": "Editor"}.
                if (emptyRow.Count() > 0)
                {
                    if (string.IsNullOrWhiteSpace(emptyRow.FirstOrDefault().From))
                    {
                        emptyRoleMap.Add("From", emptyRow.FirstOrDefault().To);
                    }
                    else if (string.IsNullOrWhiteSpace(emptyRow.FirstOrDefault().To))
                    {
                        emptyRoleMap.Add("To", emptyRow.FirstOrDefault().From);
                    }
                }
                return emptyRoleMap;
            }
        }

        /// <summary>
        /// Gdroles the map lost keyboard focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyboardFocusChangedEventArgs"/> instance containing the event data.</param>
        private void gdRoleMap_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "gdRoleMap_LostKeyboardFocus", "Begin");
            // The sender is expected to be the grid; dg is dereferenced below only when a ComboBox
            // was found in the source cell.
            var dg = sender as DataGrid;
            var newFocus = (e).NewFocus as System.Windows.Controls.Control;
            // Gives null unless the focus change started on a DataGridCell containing a ComboBox.
            var originalSource = FindChild<ComboBox>(e.OriginalSource as System.Windows.Controls.DataGridCell);
            if (originalSource != null)
            {
                var role = dg.SelectedItem as Infrastructure.RoleMap;
                if (role != null)
                {
                    // Non-empty text is committed to To. Empty text is overwritten with the stored
                    // To, so clearing the box does not clear the row.
                    if (!string.IsNullOrEmpty(originalSource.Text))
                        role.To = originalSource.Text;
                    else
                        originalSource.Text = role.To;
                }
            }
            // The blank-row check runs only when focus goes outside the grid's cells and outside a
            // ComboBox dropdown item.
            if ((newFocus == null || newFocus == null || (!(newFocus.Parent is DataGridCell) &&
                !(newFocus is DataGridCell) && !(newFocus is ComboBoxItem))))
            {
                var source = e.OriginalSource as ComboBox;
                var newvalue = (e).NewFocus as ComboBox;
                // If either the ComboBox losing focus or the one gaining it already has text, the
                // row is treated as filled and nothing more is checked.
                if (source != null && !string.IsNullOrWhiteSpace(source.Text))
                {
                    ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "gdRoleMap_LostKeyboardFocus", "Finish");
                    return;
                }
                if (newvalue != null && !string.IsNullOrWhiteSpace(newvalue.Text))
                {
                    ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "gdRoleMap_LostKeyboardFocus", "Finish");
                    return;
                }
                PDFDocument activeDocument = DocumentFactory.GetDocument();
                if (activeDocument != null && activeDocument.RoleMaps != null)
                {
                    // Unlike IsExistEmptyRoleMap, this also matches rows with both sides blank,
                    // i.e. any row with at least one blank side.
                    var emptyRow = from a in activeDocument.RoleMaps
                                   where ((string.IsNullOrWhiteSpace(a.From)) && (string.IsNullOrWhiteSpace(a.To)))
                                   || (!string.IsNullOrWhiteSpace(a.From)) && (string.IsNullOrWhiteSpace(a.To))
                                   || ((string.IsNullOrWhiteSpace(a.From)) && !string.IsNullOrWhiteSpace(a.To))
                                   select a into b
                                   select b;
                    if (emptyRow.Count() > 0)
                    {
                        if (e.NewFocus != null)
                        {
                            // The event is marked handled only when focus goes to a context menu,
                            // an element whose ToString contains "Delete", or a ComboBox; other
                            // destinations pass unhandled.
                            if (e.NewFocus is ContextMenu || e.NewFocus.ToString().Contains("Delete") || e.NewFocus is ComboBox)
                            {
                                e.Handled = true;
                            }
                        }
                        ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "gdRoleMap_LostKeyboardFocus", "Finish");
                        return;
                    }
                }
            }
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "gdRoleMap_LostKeyboardFocus", "Finish");
            return;
        }

        /// <summary>
        /// Finds the child.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        public static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "FindChild<T>", "Begin");
            if (parent == null)
            {
                ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "FindChild<T>", "Finish");
                return null;
            }

            T foundChild = null;

            // Depth-first walk of the visual tree. The test is on the exact type ComboBox, not T,
            // so ComboBox subclasses are descended into rather than returned.
            int childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                // The loop breaks only when a direct child is a ComboBox. Otherwise each sibling's
                // recursive result overwrites the previous one, so the value returned comes from
                // the last child searched.
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                if (child.GetType() != typeof(ComboBox))
                    foundChild = FindChild<T>(child);
                else
                {
                    // The cast holds only when T is ComboBox or a base of it, which is how this
                    // view calls it.
                    foundChild = (T)child;
                    break;
                }
            }
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "FindChild<T>", "Finish");
            return foundChild;
        }

        /// <summary>
        /// Gdroles the map preview key down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void gdRoleMap_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "gdRoleMap_PreviewKeyDown", "Begin");
            // In a ComboBox cell, Enter commits the text to To even when empty, unlike focus loss.
            // In other cells it starts editing and swallows the key so the grid does not move to
            // the next row.
            if (e.Key == Key.Return)
            {
                var dg = sender as DataGrid;
                var originalSource = FindChild<ComboBox>(e.OriginalSource as System.Windows.Controls.DataGridCell);
                if (originalSource != null)
                {
                    var role = dg.SelectedItem as Infrastructure.RoleMap;
                    if (role != null)
                    {
                        role.To = originalSource.Text;
                    }
                }
                else
                {
                    dg.BeginEdit();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Escape)
            {
                var dg = sender as DataGrid;
                // Escape cancels the current edit and consumes the key so it goes no further.
                dg.CancelEdit();
                e.Handled = true;
            }
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "gdRoleMap_PreviewKeyDown", "Finish");
        }

        /// <summary>
        /// Keeps the view model's SelectedItems equal to the grid's selection, which Delete acts on.
        /// </summary>
        private void gdRoleMap_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Removals are applied before additions, so an item reported in both lists stays
            // selected.
            var selectedItems = ((RoleMapViewModel)DataContext).SelectedItems;
            foreach (var rolemap in e.RemovedItems.OfType<Infrastructure.RoleMap>()) selectedItems.Remove(rolemap);
            foreach (var rolemap in e.AddedItems.OfType<Infrastructure.RoleMap>()) selectedItems.Add(rolemap);
        }

        /// <summary>
        /// Buttons the is enabled changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Button_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "Button_IsEnabledChanged", "Begin");
            if (!(sender as Button).IsEnabled)
            { this.Dispatcher.BeginInvoke((System.Action)(() => Keyboard.Focus(gdRoleMap))); }
            ActionLogger.GetInstance.Log("RoleMap", "RoleMapView", "Button_IsEnabledChanged", "Finish");
        }
    }
}
