/*
 * Code-behind of the untagged tree view, exported to UntaggedRegion with a new instance per
 * request. The imported view model becomes the data context. The most recently constructed
 * instance is exposed statically so other code can focus its tree list.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

using CyviDor.Model;

using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

using WpfTreeControl.Tree;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    [ViewExport(RegionName = "UntaggedRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class UntaggedView : UserControl
    {
        #region ContructorMethods

        public UntaggedView()
        {
            InitializeComponent();
            GetInstance = this;
        }

        #endregion ContructorMethods

        #region Properties

        /// <summary>
        /// Composition assigns the view model through this write-only setter, which only sets
        /// DataContext.
        /// </summary>
        [Import]
        private UntaggedViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }

        public static UntaggedView GetInstance
        {
            get;
            private set;
        }

        public void FocusOnControl()
        {
            _treeList.Focus();
        }
        #endregion Properties
    }
}
