/*
 * Code-behind for a search grid control whose only logic puts each newly current cell straight
 * into edit mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Interaction logic for SearchDataGrid.xaml
    /// </summary>
    public partial class SearchDataGrid : UserControl
    {
        public SearchDataGrid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchDataGrid", "SearchDataGrid", "Begin");
            InitializeComponent();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchDataGrid", "SearchDataGrid", "Finish");
        }

        private void SettingGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchDataGrid", "SettingGrid_CurrentCellChanged", "Begin");
            (sender as DataGrid).BeginEdit();
            // When keyboard focus still rests on the cell itself after BeginEdit, focus is moved
            // one step forward in traversal order from the cell.
            var cell = System.Windows.Input.Keyboard.FocusedElement as System.Windows.Controls.DataGridCell;
            if (cell != null)
            {
                var request = new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next);
                cell.MoveFocus(request);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchDataGrid", "SettingGrid_CurrentCellChanged", "Finish");
        }

    }
}
