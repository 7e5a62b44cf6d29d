/*
 * Code-behind for a view marked with ViewExport for the region named StandardRegion; MEF's
 * NonShared policy creates a new instance for every import. The constructor records the newest
 * instance in a static property, MEF sets the DataContext through the imported StandardsViewModel,
 * and tree selection changes are forwarded to that view model.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using GarsaNex.LanteTro.PDF.Infrastructure;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Result.Result
{
    /// <summary>
    /// Interaction logic for StandardsView.xaml
    /// </summary>
    [ViewExport(RegionName = "StandardRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class StandardsView : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed view; because creation is NonShared, each new
        /// instance replaces the previous one here.
        /// </summary>
        public static StandardsView GetInstance { get; private set; }
        public StandardsView()
        {
            ActionLogger.GetInstance.Log("Result", $"{nameof(StandardsView)}", $"{nameof(StandardsView)}", "Begin");
            InitializeComponent();
            GetInstance = this;
            ActionLogger.GetInstance.Log("Result", $"{nameof(StandardsView)}", $"{nameof(StandardsView)}", "Finish");
        }

        [Import]
        private StandardsViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }
        
        public void FocusOnControl()
        {
            ActionLogger.GetInstance.Log("Result", $"{nameof(StandardsView)}", $"{nameof(FocusOnControl)}", "Begin");
            tree.Focus();
            ActionLogger.GetInstance.Log("Result", $"{nameof(StandardsView)}", $"{nameof(FocusOnControl)}", "Finish");
        }

        /// <summary>
        /// Relies on DataContext still being the StandardsViewModel that MEF imported; the cast
        /// fails if something else replaced it.
        /// </summary>
        private void tree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((StandardsViewModel)this.DataContext).SelectionChange();
        }
    }
}
