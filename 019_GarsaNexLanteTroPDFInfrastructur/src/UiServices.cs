/*
 * Static helpers shared by the views: focus handling, a wait-cursor busy indicator, and access to
 * the view model stored on each model element. The busy state is held in one static flag. Setting
 * it shows the wait cursor and schedules a zero-interval timer at ApplicationIdle priority. The
 * timer's first tick clears the flag and the cursor once the dispatcher has worked through pending
 * higher-priority work. The typed view-model getters return the stored object only when the
 * document's selection filter classifies the element as tagged or untagged and the object has the
 * requested interface.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// UI services common to all Views
    /// </summary>
    public static class UiServices
    {
        #region Misc


        /// <summary>
        /// Set focus to the first focusable parent control
        /// </summary>
        public static void SetFocusToParentWindow(FrameworkElement ctrl)
        {
            // Starts from the direct parent and walks up until it finds a focusable element. If
            // none is focusable the walk ends with null, and that result is set as the focused
            // element in the control's focus scope.
            FrameworkElement focusScope = (FrameworkElement)ctrl.Parent;
            while (focusScope != null && !focusScope.Focusable)
            {
                focusScope = (FrameworkElement)focusScope.Parent;
            }
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(ctrl), focusScope);
        }

        #endregion

        #region Busy management

        /// <summary>
        /// Shared by all callers. It prevents a second timer from being created while a busy period
        /// is already pending.
        /// </summary>
        private static bool IsBusy;

        public static void SetBusyState()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "SetBusyState", "Begin");
            SetBusyState(true);
            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "SetBusyState", "Finish");
        }

        private static void SetBusyState(bool busy)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "SetBusyState", "Begin");
            // Only a real change of state touches the cursor or creates a timer, so repeated calls
            // during one busy period have no extra effect.
            if (busy != IsBusy)
            {
                IsBusy = busy;
                Mouse.OverrideCursor = busy ? Cursors.Wait : null;

                if (IsBusy)
                {
                    // This DispatcherTimer constructor starts the timer. With a zero interval and
                    // ApplicationIdle priority, the tick runs after the dispatcher has handled
                    // pending higher-priority work such as input and rendering, which ends the
                    // busy period automatically. The timer is not stored; the tick handler stops
                    // it.
                    new DispatcherTimer(TimeSpan.FromMilliseconds(0),
                        DispatcherPriority.ApplicationIdle,
                        dispatcherTimer_Tick,
                        Dispatcher.CurrentDispatcher);
                }
            }

            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "SetBusyState", "Finish");
        }

        private static void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "dispatcherTimer_Tick", "Begin");

            var dispatcherTimer = sender as DispatcherTimer;
            if (dispatcherTimer != null)
            {
                // Clears the flag and restores the default cursor, then stops the timer so it does
                // not tick again.
                SetBusyState(false);
                dispatcherTimer.Stop();
            }

            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "dispatcherTimer_Tick", "Finish");
        }


        #endregion

        #region ViewModel Interaction

        /// <summary>
        /// Gets structure elements viewmodel
        /// </summary>
        /// <param name="modelElement">PDF element</param>
        /// <returns>structure elements viewmodel</returns>
        public static IStructureViewModel GetElementStructureViewModel (CyviDor.Model.IModelElement modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "GetElementStructureViewModel", "Begin");

            IStructureViewModel vm = null;
            if (null != modelElement && null != DocumentFactory.GetDocument())
            {
                FilterHelper filterHelper = DocumentFactory.GetDocument().SelectionFilterHelper;
                // The document and its filter helper must both exist, and the helper must treat
                // the element as tagged. Otherwise, or when the stored object is not an
                // IStructureViewModel, null is returned.
                if (null != filterHelper && filterHelper.IsModelElementTagged(modelElement))
                {
                    vm = modelElement.GetObject() as IStructureViewModel;
                }
            }

            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "GetElementStructureViewModel", "Finish");

            return vm;
        }

        /// <summary>
        /// Gets untagged viewmodel
        /// </summary>
        /// <param name="modelElement">a PDF element</param>
        /// <returns>untagged viewmodel</returns>
        public static IUntaggedViewModel GetElementUntaggedViewModel (CyviDor.Model.IModelElement modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "GetElementUntaggedViewModel", "Begin");

            IUntaggedViewModel vm = null;
            if (null != modelElement && null != DocumentFactory.GetDocument())
            {
                FilterHelper filterHelper = DocumentFactory.GetDocument().SelectionFilterHelper;
                // The same path as the tagged lookup, but gated on the filter helper treating the
                // element as untagged and on the stored object being an IUntaggedViewModel.
                if (null != filterHelper && filterHelper.IsModelElementUnTagged(modelElement))
                {
                    vm = modelElement.GetObject() as IUntaggedViewModel;
                }
            }

            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "GetElementUntaggedViewModel", "Finish");

            return vm;
        }

        /// <summary>
        /// Sets viewmodel
        /// </summary>
        /// <param name="modelElement">a PDF element</param>
        /// <param name="vm">view model</param>
        public static void SetElementViewModel (CyviDor.Model.IModelElement modelElement, object vm)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "SetElementViewModel", "Begin");

            if (null != modelElement)
            {
                // Stores any object, without the tagged or untagged checks that the typed getters
                // apply.
                modelElement.SetObject(vm);
            }

            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "SetElementViewModel", "Finish");
        }

        /// <summary>
        /// Gets viewmodel
        /// </summary>
        /// <param name="modelElement">a PDF element</param>
        public static object GetElementViewModel (CyviDor.Model.IModelElement modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "GetElementViewModel", "Begin");

            object result = null;
            if (null != modelElement)
            {
                // Returns the stored object as it is, skipping the filter checks and interface
                // casts of the typed getters.
                result = modelElement.GetObject();
            }

            ActionLogger.GetInstance.Log("Infrastructure", "UiServices", "GetElementViewModel", "Finish");

            return result;
        }

        #endregion
        
    }

}
