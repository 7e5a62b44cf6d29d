/*
 * Hosts the bookmarks tree in BookmarkRegion, sets its imported view model as DataContext, and
 * keeps the most recently constructed instance in a static property.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.Bookmarks
{
    [ViewExport(RegionName = "BookmarkRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BookmarksView : UserControl
    {
        public BookmarksView()
        {
            InitializeComponent();
            // Each new instance replaces the static reference, so the latest view created is the
            // one used for focusing.
            GetInstance = this;
        }

        [Import]
        BookmarksViewModel ViewModel { set { DataContext = value; } }

        public static BookmarksView GetInstance { get; private set; }

        public void FocusOnControl()
        {
            _treeList.Focus();
        }
    }
}
