/*
 * Hosts the untagged-content tree as a user control that MEF exports into the "UntaggedRegion"
 * region, with a new instance per import. Its imported UntaggedViewModel becomes the DataContext,
 * and the static GetInstance points at the most recently constructed view so other code can reach
 * it, for example to call FocusOnControl.
 */
using System.Windows;
using System.Windows.Controls;

using GarsaNex.LanteTro.PDF.Infrastructure;
using System.ComponentModel.Composition;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    /// <summary>
    /// Interaction logic for UntaggedView.xaml
    /// </summary>
    [ViewExport(RegionName = "UntaggedRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class UntaggedView : UserControl
    {
        public UntaggedView()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "UntaggedView", "UntaggedView", "Begin");

            this.InitializeComponent();
            // Each construction overwrites this, so with several views only the last one is
            // reachable.
            GetInstance = this;

            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "UntaggedView", "UntaggedView", "Finish");

        }

        [Import]
        UntaggedViewModel ViewModel
        {
            set { this.DataContext = value; }
        }

        public static UntaggedView GetInstance
        {
            get;
            private set;
        }

        public void FocusOnControl()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "UntaggedView", "FocusOnControl", "Begin");

            this._treeList.Focus();

            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "UntaggedView", "FocusOnControl", "Finish");

        }

        ~UntaggedView()
        {
            this._treeList = null;
        }
    }
}
