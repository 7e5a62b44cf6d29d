/*
 * A WPF user control, exported into "TagRegion" and created non-shared, that shows the tag tree
 * and keeps its latest instance in a static property so other code can reach it. The imported view
 * model becomes the DataContext. When that view model raises a KeyBindings change, the view
 * rebuilds its input bindings on the UI dispatcher. When the control gains focus while the Tag
 * window is active and no batch is running, focus is pushed onto the relevant tree item unless
 * that item's view model reports IsEdite.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarsaNex.LanteTro.PDF.Infrastructure;
using WpfTreeControl.Tree;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Structure.Tags
{
    /// <summary>
    /// Interaction logic for StructureView.xaml
    /// </summary>
    [ViewExport(RegionName = "TagRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class StructureView : UserControl
    {
        public StructureView()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureView", "StructureView", "Begin");
            InitializeComponent();
            // Because instances are created non-shared, each new view overwrites this, so
            // GetInstance refers to the most recently constructed view.
            GetInstance = this;
            ActionLogger.GetInstance.Log("Structure", "StructureView", "StructureView", "Finish");
        }

        [Import]
        private StructureViewModel ViewModel
        {
            // MEF calls this setter on import; there is no getter, so the view model is reached
            // afterwards through DataContext.
            set
            {
                DataContext = value;
                // Removing before adding leaves exactly one subscription even if the same view
                // model is assigned again.
                value.PropertyChanged -= RefreshInputBindings;
                value.PropertyChanged += RefreshInputBindings;
            }
        }

        public static StructureView GetInstance
        {
            get;
            private set;
        }

        public void FocusOnControl()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureView", "FocusOnControl", "Begin");
            _treeList.Focus();
            ActionLogger.GetInstance.Log("Structure", "StructureView", "FocusOnControl", "Finish");
        }

        private void RefreshInputBindings(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureView", "RefreshInputBindings", "Begin");
            // Invoke runs the rebuild synchronously on the application's UI thread, which owns
            // InputBindings, whichever thread raised the property change.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (e.PropertyName == "KeyBindings" && DataContext != null && DataContext is StructureViewModel)
                {
                    // Clearing first replaces the bindings instead of accumulating them; a null
                    // KeyBindings leaves the view with no input bindings.
                    InputBindings.Clear();
                    var keyBindings = (DataContext as StructureViewModel).KeyBindings;
                    if (keyBindings != null)
                        InputBindings.AddRange(keyBindings.ToList());
                }
            });
            ActionLogger.GetInstance.Log("Structure", "StructureView", "RefreshInputBindings", "Finish");
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureView", "UserControl_GotFocus", "Begin");
            // Focus is only redirected when the active window is "Tag" and the current tag root is
            // not in a batch.
            if (DocumentFactory.ActiveWindow == "Tag" && !TagsRootViewModel.CurrentTagRoot.IsInBatch)
            {
                var item = e.OriginalSource as TreeListItem;
                // When focus came from something other than a tree item, fall back to the item of
                // the single selected node; with zero or several selected nodes nothing is
                // refocused.
                if (item == null && _treeList.SelectedNodes.Count == 1)
                    item = _treeList.SelectedNode.TreeListItem;

                if (item != null && !item.IsFocused && item.Node != null && item.Node.Tag != null)
                {
                    var viewModel = item.Node.Tag as StructureElementAbstractViewModel;
                    // Leave focus where it is while the item's view model reports IsEdite.
                    if (viewModel != null && viewModel.IsEdite)
                    {
                        ActionLogger.GetInstance.Log("Structure", "StructureView", "UserControl_GotFocus", "Finish");
                        return; 
                    }

                    item.Focus();
                    // Marking the event handled stops GotFocus from routing further after focus
                    // has moved to the item.
                    e.Handled = true;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureView", "UserControl_GotFocus", "Finish");
        }

        ~StructureView()
        {
            _treeList = null;
        }
    }
}
