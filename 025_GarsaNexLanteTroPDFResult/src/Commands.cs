/*
 * Lets XAML attach an ICommand to a DataGridRow so that the command runs when the row is
 * double-clicked. Setting the attached property fires a change callback, which adds or removes one
 * shared static MouseDoubleClick handler on the row. When the row is clicked, the handler reads
 * the command back from that row and runs it with the row as its parameter. Every method logs
 * Begin and Finish through ActionLogger.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Result
{
    public static class Commands
    {
        /// <summary>
        /// The registered name DataGridDoubleClickCommand matches the Get/Set accessor names, which
        /// together form the attached property that XAML sets. The metadata's change callback does
        /// the event wiring, so every change of the effective value, whether set directly or by a
        /// binding, goes through it.
        /// </summary>
        public static readonly DependencyProperty DataGridDoubleClickProperty = DependencyProperty.RegisterAttached("DataGridDoubleClickCommand", typeof(ICommand), typeof(Commands), new PropertyMetadata(AttachOrRemoveDataGridDoubleClickEvent));

        public static ICommand GetDataGridDoubleClickCommand(DependencyObject obj)
        {
            ActionLogger.GetInstance.Log("Result", $"{nameof(Commands)}", $"{nameof(GetDataGridDoubleClickCommand)}", "Begin");
            ICommand command = (ICommand)obj.GetValue(DataGridDoubleClickProperty);
            ActionLogger.GetInstance.Log("Result", $"{nameof(Commands)}", $"{nameof(GetDataGridDoubleClickCommand)}", "Finish");
            return command;
        }

        public static void SetDataGridDoubleClickCommand(DependencyObject obj, ICommand value)
        { 
            ActionLogger.GetInstance.Log("Result", $"{nameof(Commands)}", $"{nameof(SetDataGridDoubleClickCommand)}", "Begin");
            obj.SetValue(DataGridDoubleClickProperty, value);
            ActionLogger.GetInstance.Log("Result", $"{nameof(Commands)}", $"{nameof(SetDataGridDoubleClickCommand)}", "Finish");
        }

        /// <summary>
        /// Creating the eventhandler to be triggered when the double click occurs
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void AttachOrRemoveDataGridDoubleClickEvent(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ActionLogger.GetInstance.Log("Result", $"{nameof(Commands)}", $"{nameof(AttachOrRemoveDataGridDoubleClickEvent)}", "Begin");
            var dataGrid = obj as DataGridRow;

            // Only DataGridRow targets are wired. On any other element the value is stored, but
            // double clicks do nothing.
            if (dataGrid != null)
            {
                ICommand command = (ICommand)args.NewValue;

                // Only null-to-command and command-to-null changes touch the subscription, so the
                // handler is added at most once per row. Replacing one command with another keeps
                // the existing subscription, and the new command still runs because the handler
                // reads the property at click time.
                if (args.OldValue == null && args.NewValue != null)
                {
                    dataGrid.MouseDoubleClick += ExecuteDataGridDoubleClick;
                }

                else if (args.OldValue != null && args.NewValue == null)
                {
                    dataGrid.MouseDoubleClick -= ExecuteDataGridDoubleClick;
                }
            }

            ActionLogger.GetInstance.Log("Result", $"{nameof(Commands)}", $"{nameof(AttachOrRemoveDataGridDoubleClickEvent)}", "Finish");
        }

        /// <summary>
        /// Executing the command onto the target(ex. StandardsView) when the double click occurs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void ExecuteDataGridDoubleClick(object sender, MouseButtonEventArgs args)
        {
            ActionLogger.GetInstance.Log("Result", $"{nameof(Commands)}", $"{nameof(ExecuteDataGridDoubleClick)}", "Begin");
            DependencyObject dataGrid = sender as DependencyObject;

            //Get the command from the DataGrid via GetValue to ensure we recieve the correct binding. Any other method results in not being able to execute the command.
            ICommand dataGridCommand = (ICommand)dataGrid.GetValue(DataGridDoubleClickProperty);
            // A null command means the click is ignored. CanExecute and Execute both receive the
            // clicked row as their parameter, and Execute runs only when CanExecute returns true.
            if (dataGridCommand != null)
            {
                bool executeOk = dataGridCommand.CanExecute(dataGrid);
                if (executeOk == true)
                {
                    dataGridCommand.Execute(dataGrid);
                }
            }

            ActionLogger.GetInstance.Log("Result", $"{nameof(Commands)}", $"{nameof(ExecuteDataGridDoubleClick)}", "Finish");
        }
    }
}
