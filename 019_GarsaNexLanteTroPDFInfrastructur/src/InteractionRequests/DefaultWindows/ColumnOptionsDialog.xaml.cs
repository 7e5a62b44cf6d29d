/*
 * Window for reordering chosen columns, expecting a ColumnOptionsPanel as DataContext. The up and
 * down handlers move the selected name one slot in the panel's SelectedColumnsName list by
 * removing it and reinserting it beside its old position. They then move the list box selection
 * with it, so repeated clicks keep moving the same column. The OK button goes to the shared
 * confirmation handler, and ColumnOptionsTemplate holds the content template.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    public partial class ColumnOptionsDialog : Window
    {

        public ColumnOptionsDialog()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsDialog", "ColumnOptionsDialog", "Begin");
            InitializeComponent();
            OKButton.Click += DefaultConfirmationWindow.Confirm;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsDialog", "ColumnOptionsDialog", "Finish");
        }


        /// <summary>
        /// Dependency property for ColumnOptionsTemplate.
        /// </summary>
        public static readonly DependencyProperty ColumnOptionsTemplateProperty
            = DependencyProperty.Register("ColumnOptionsTemplate", typeof(DataTemplate), typeof(ColumnOptionsDialog));

        /// <summary>
        /// Gets/sets the data template for the ColumnOptionsDetails.
        /// </summary>
        public DataTemplate ColumnOptionsTemplate
        {
            get { return (DataTemplate)GetValue(ColumnOptionsTemplateProperty); }
            set { SetValue(ColumnOptionsTemplateProperty, value); }
        }

        private void btnUp_Click(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsDialog", "btnUp_Click", "Begin");
            int index = lbSelectedColumns.SelectedIndex;
            // A direct cast: a DataContext of another type throws InvalidCastException, while a
            // null one gives null and skips the move.
            var toBeMoved = ((ColumnOptionsPanel)DataContext);
            // Index 0 is already the top and -1 means nothing is selected, so both are skipped;
            // index 2 moves to index 1.
            if (index > 0  && toBeMoved != null)
            {
                // Read before RemoveAt, because removing the entry changes what the list box
                // reports as selected.
                var tobeMovedVal = lbSelectedColumns.SelectedItem.ToString();
                toBeMoved.SelectedColumnsName.RemoveAt(index);
                toBeMoved.SelectedColumnsName.Insert(index - 1, tobeMovedVal);
                // Reselect the moved entry at its new position so the next click continues from
                // there.
                lbSelectedColumns.SelectedIndex = index - 1;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsDialog", "btnUp_Click", "Finish");
        }

        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsDialog", "btnDown_Click", "Begin");
            int index = lbSelectedColumns.SelectedIndex;
            var toBeMoved = ((ColumnOptionsPanel)DataContext);
            // With 4 items the last index is 3, which cannot move down, so only indexes 0 to 2
            // pass.
            if (index > -1 && index < lbSelectedColumns.Items.Count - 1 && toBeMoved != null)
            {
                var tobeMovedVal = lbSelectedColumns.SelectedItem.ToString();
                toBeMoved.SelectedColumnsName.RemoveAt(index);
                toBeMoved.SelectedColumnsName.Insert(index + 1, tobeMovedVal);
                lbSelectedColumns.SelectedIndex = index + 1;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsDialog", "btnDown_Click", "Finish");
        }
    }
}
