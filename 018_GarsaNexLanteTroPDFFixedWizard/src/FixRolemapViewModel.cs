/*
 * Wizard step that hosts the role map editor. The view and its view model are created lazily on
 * the first read of DisplayName and exposed through RolemapView with a change notification. The
 * step always reports itself valid, so it never blocks moving on.
 */
using GarsaNex.LanteTro.PDF.RoleMap;
using System;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    public class FixRolemapViewModel : FixedWizardViewModelBase
    {
        private int _pageCounter;

        public FixRolemapViewModel(FixElement element, int pageCounter) : base(element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixRolemapViewModel", "FixRolemapViewModel", "Begin");
            this._pageCounter = pageCounter;

            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixRolemapViewModel", "FixRolemapViewModel", "Finish");
        }

        /// <summary>
        /// Null until DisplayName is first read; exposed to bindings through RolemapView.
        /// </summary>
        private RoleMapView rolemapView;

        public RoleMapView RolemapView
        {
            get { return rolemapView; }
        }

        /// <summary>
        /// The first read builds the role map view and view model; later reads keep them.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (rolemapView == null)
                    GetRolemapView();
                return PDF.SataLiteResources.UI.Step + " " + _pageCounter;
            }
        }

        private void GetRolemapView()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixRolemapViewModel", "GetRolemapView", "Begin");
            rolemapView = new RoleMapView();
            // Each step instance gets its own role map view model, set as the new view's data
            // context.
            RoleMapViewModel roleMapViewModel = new RoleMapViewModel(String.Empty);
            rolemapView.DataContext = roleMapViewModel;
            // Notifies bindings, because the view is created after the UI may already have read
            // RolemapView as null.
            RaisePropertyChanged(() => RolemapView);
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixRolemapViewModel", "GetRolemapView", "Finish");
        }

        #region FixedWizardViewModelBase
        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixRolemapViewModel", "IsValid", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixRolemapViewModel", "IsValid", "Finish");
            // No input is checked in this step, so it is always valid.
            return true;
        }
        #endregion
    }
}
