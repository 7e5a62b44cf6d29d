/*
 * Prism command behavior for a Control that runs its bound command each time a Ctrl key is
 * released on that control.
 */
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.UI
{
	public class KeyUpBehavior : CommandBehaviorBase<Control>
	{
		public KeyUpBehavior(Control element)
			: base(element)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "KeyUpBehavior", "KeyUpBehavior", "Begin");
			element.KeyUp += element_KeyUp;
			ActionLogger.GetInstance.Log("CommonLook Editor", "KeyUpBehavior", "KeyUpBehavior", "Finish");
		}

		private void element_KeyUp(object sender, KeyEventArgs e)
		{
			ActionLogger.GetInstance.Log("CommonLook Editor", "KeyUpBehavior", "element_KeyUp", "Begin");
			// Only the left and right Ctrl keys trigger the command. Every other key-up event is
			// ignored apart from logging.
			if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
			{
				base.ExecuteCommand();
			}
			ActionLogger.GetInstance.Log("CommonLook Editor", "KeyUpBehavior", "element_KeyUp", "Finish");
		}
	}
}
