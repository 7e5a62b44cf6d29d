/*
 * Prism command behavior that runs its bound command when Return is released on the attached
 * control.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class KeyUpBehavior: CommandBehaviorBase<Control>
    {
        public KeyUpBehavior(Control element)
            : base(element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "KeyUpBehavior", "KeyUpBehavior", "Begin");
            // Removing before adding leaves at most one subscription of this instance's handler.
            element.KeyUp -= element_KeyUp;
            element.KeyUp += element_KeyUp;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "KeyUpBehavior", "KeyUpBehavior", "Finish");
        }

        void element_KeyUp(object sender, KeyEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "KeyUpBehavior", "element_KeyUp", "Begin");
            // Only Return triggers anything; ExecuteCommand from the Prism base runs the command
            // with its parameter, and all other keys are ignored here.
            if (e.Key == Key.Return)
                this.ExecuteCommand();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "KeyUpBehavior", "element_KeyUp", "Finish");
        }
    }
}
