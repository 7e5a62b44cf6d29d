/*
 * Hosts the tag tree view in "TagRegion" and takes its StructureViewModel as DataContext through a
 * MEF import. Each construction stores itself in a static property, which StructureViewModel uses
 * to focus the tree list. Because the part is NonShared, the static property always holds the most
 * recently built instance.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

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
            InitializeComponent();

            // A later instance overwrites this one.
            GetInstance = this;
        }

        [Import]
        private StructureViewModel ViewModel
        {
            set { this.DataContext = value; }
        }

        public static StructureView GetInstance { get; private set; }

        /// <summary>
        /// Moves keyboard focus to the tree list declared in the XAML.
        /// </summary>
        public void FocusOnControl()
        {
            _treeList.Focus();
        }
    }
}
