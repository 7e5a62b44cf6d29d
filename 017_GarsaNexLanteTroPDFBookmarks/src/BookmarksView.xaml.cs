/*
 * Code-behind for a WPF user control that MEF places in the "BookmarkRegion" region, with a new
 * instance for each import. The constructor stores the instance in a static property so the view
 * model can ask it to focus the tree list. When MEF injects the view model through the import
 * setter, the control makes it the DataContext and listens for its property changes. A
 * "KeyBindings" change rebuilds the control's InputBindings. The remaining handlers push a rename
 * text box's text to its binding source on Return or on lost focus, and select all of its text on
 * double-click.
 */
using LoggerLibrary;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Bookmarks
{
    /// <summary>
    /// Interaction logic for BookmarksView.xaml
    /// </summary>
    [Infrastructure.ViewExport(RegionName = "BookmarkRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BookmarksView : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed view; because creation is NonShared, each newer
        /// instance overwrites the previous one here.
        /// </summary>
        public static BookmarksView GetInstance { get; private set; }

        public BookmarksView()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "BookmarksView", "Begin");
            InitializeComponent();
            GetInstance = this;
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "BookmarksView", "Finish");
        }

        /// <summary>
        /// MEF calls this setter with the imported view model. Setting it as DataContext in the
        /// same step lets RefreshInputBindings cast DataContext back to a BookmarksViewModel.
        /// </summary>
        [Import]
        private BookmarksViewModel ViewModel
        {
            set
            {
                DataContext = value;
                value.PropertyChanged += RefreshInputBindings;
            }
        }

        public void FocusOnControl()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "FocusOnControl", "Begin");
            _treeList.Focus();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "FocusOnControl", "Finish");
        }

        /// <summary>
        /// Acts only on "KeyBindings" notifications, which the view model raises after each
        /// selection change. Existing bindings are cleared first so shortcuts from the previous
        /// selection do not linger. If KeyBindings is null, the control keeps no bindings. When the
        /// last selected item is a BookmarkViewModel, Return is also bound to its
        /// RenameBookmarkCommand with parameter false, added after the operation bindings.
        /// </summary>
        private void RefreshInputBindings(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "RefreshInputBindings", "Begin");
            BookmarksViewModel model = this.DataContext as BookmarksViewModel;
            if (e.PropertyName == "KeyBindings" && model != null)
            {
                this.InputBindings.Clear();
                var bindings = (this.DataContext as BookmarksViewModel).KeyBindings;
                if (bindings != null)
                {
                    this.InputBindings.AddRange(bindings.ToList());
                    var bookMarkViewModel = (this.DataContext as BookmarksViewModel).CurrentSelected as BookmarkViewModel;
                    if (bookMarkViewModel != null)
                        this.InputBindings.Add(new KeyBinding() { Command = bookMarkViewModel.RenameBookmarkCommand, CommandParameter = false, Key = Key.Return });
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "RefreshInputBindings", "Finish");
        }

        /// <summary>
        /// Double-clicking the edit box selects its whole text so it can be replaced by typing.
        /// </summary>
        private void etb_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "etb_MouseDoubleClick", "Begin");
            (sender as TextBox).SelectAll();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "etb_MouseDoubleClick", "Finish");
        }

        /// <summary>
        /// Return commits the typed text at once through UpdateSource instead of waiting for the
        /// binding's own update trigger; other keys only log.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "TextBox_KeyDown", "Begin");
            if (e.Key == Key.Return)
            {
                var textbox = sender as TextBox;

                System.Windows.Data.BindingExpression bindingExp = textbox.GetBindingExpression(TextBox.TextProperty);
                if (bindingExp != null)
                    bindingExp.UpdateSource();
            }

            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "TextBox_KeyDown", "Finish");
        }

        /// <summary>
        /// Losing focus also commits, so an edit is kept whether the user presses Return or clicks
        /// away; a text box with no binding on Text pushes nothing.
        /// </summary>
        private void txtRename_LostFocus(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "txtRename_LostFocus", "Begin");
            var textbox = sender as TextBox;

            System.Windows.Data.BindingExpression bindingExp = textbox.GetBindingExpression(TextBox.TextProperty);
            if (bindingExp != null)
                bindingExp.UpdateSource();

            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksView", "txtRename_LostFocus", "Finish");
        }

    }
}
