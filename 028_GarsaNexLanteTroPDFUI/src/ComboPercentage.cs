using System;
using System.Windows;
using System.Windows.Controls;
using LoggerLibrary;
namespace GarsaNex.LanteTro.PDF.UI
{
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:GarsaNex.LanteTro.PDF.UI"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:GarsaNex.LanteTro.PDF.UI;assembly=GarsaNex.LanteTro.PDF.UI"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:ComboPercentage/>
    ///
    /// </summary>
    public class ComboPercentage : ComboBox
    {
        public ComboPercentage()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ComboPercentage", "ComboPercentage", "Begin");
            
            Type thisType = typeof(ComboPercentage);
            // Ribbon key tips on this type are routed through one static class handler, which
            // passes the event on to the instance that raised it.
            EventManager.RegisterClassHandler(thisType, KeyTipService.KeyTipAccessedEvent, new KeyTipAccessedEventHandler(OnKeyTipAccessedThunk));

            ActionLogger.GetInstance.Log("LanteTro Editor", "ComboPercentage", "ComboPercentage", "Finish");
        }

        /// <summary>
        /// The cast holds because the class handler is registered on ComboPercentage, so the sender
        /// is always this type or a subclass.
        /// </summary>
        private static void OnKeyTipAccessedThunk (object sender, KeyTipAccessedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ComboPercentage", "OnKeyTipAccessedThunk", "Begin");
            ((ComboPercentage)sender).OnKeyTipAccessed(e);
            ActionLogger.GetInstance.Log("LanteTro Editor", "ComboPercentage", "OnKeyTipAccessedThunk", "Finish");
        }

        protected void OnKeyTipAccessed(KeyTipAccessedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ComboPercentage", "OnKeyTipAccessed", "Begin");
            // React only when the key tip targets this combo itself, not an element routed through
            // it.
            if (e.OriginalSource == this)
            {
                // Focus comes before opening so that keyboard input goes to the drop-down. Marking
                // the event handled stops it from routing any further.
                Focus();
                IsDropDownOpen = true;
                e.Handled = true;
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "ComboPercentage", "OnKeyTipAccessed", "Finish");
        }


    }
}
