/*
 * Opens a window in response to a Prism interaction request. The window either wraps the
 * WindowContent element set on this action or, when none is set, is a dialog class picked by the
 * notification's runtime type. Invoke is the entry point and calls GetWindow. GetWindow either
 * builds a plain window that sizes to its content and hands it to PrepareContentForWindow, or
 * falls through to CreateDefaultWindow. PrepareContentForWindow gives the content a region manager
 * and passes the host window and notification to any content or data context that accepts them.
 * Closing the window detaches its content and then runs the request's callback.
 */
using System;
using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Interactivity;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.ProgressBar;
using GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    /// <summary>
    /// Displays popup window and loads the given UI in a new window.
    /// </summary>
    public class PopupWindowAction : TriggerAction<FrameworkElement>
    {
        #region DependencyProperties

        /// <summary>
        /// When null, Invoke shows a type-specific default dialog instead. When set, the same
        /// element instance is reused for every request, so Invoke refuses to open a second window
        /// while the element still has a parent.
        /// </summary>
        public static readonly DependencyProperty WindowContentProperty =
            DependencyProperty.Register("WindowContent", typeof(FrameworkElement), typeof(PopupWindowAction), new PropertyMetadata(null));

        public FrameworkElement WindowContent
        {
            get { return (FrameworkElement)GetValue(WindowContentProperty); }
            set { SetValue(WindowContentProperty, value); }
        }

        /// <summary>
        /// An optional data template which can be give to show content.
        /// </summary>
        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(PopupWindowAction), new PropertyMetadata(null));

        /// <summary>
        /// Only the default dialogs built in CreateDefaultWindow receive this template; it is not
        /// applied to a window that wraps WindowContent.
        /// </summary>
        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        /// <summary>
        /// Indicate if the pop up should be modal (call showDialog).
        /// </summary>
        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register("IsModal", typeof(bool), typeof(PopupWindowAction), new PropertyMetadata(false));

        /// <summary>
        /// Only honoured as set when WindowContent is present; the default-window path overwrites
        /// it before the window is shown.
        /// </summary>
        public bool IsModal
        {
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        /// <summary>
        /// Centre the window over the associated object (default false).
        /// </summary>
        public static readonly DependencyProperty CenterOverAssociatedObjectProperty =
            DependencyProperty.Register("CenterOverAssociatedObject", typeof(bool), typeof(PopupWindowAction), new PropertyMetadata(false));

        /// <summary>
        /// Applied once, on the window's first SizeChanged, because the arithmetic needs the
        /// window's actual size.
        /// </summary>
        public bool CenterOverAssociatedObject
        {
            get { return (bool)GetValue(CenterOverAssociatedObjectProperty); }
            set { SetValue(CenterOverAssociatedObjectProperty, value); }
        }
        #endregion

        protected override void Invoke(object parameter)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "Invoke", "Begin");

            // Anything other than InteractionRequestedEventArgs, including null, ends the call
            // without opening a window.
            var args = parameter as InteractionRequestedEventArgs;
            if (args == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "Invoke", "Finish");
                return;
            }

            // if the window is already created/being shown; bail
            if (WindowContent != null && WindowContent.Parent != null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "Invoke", "Finish");
                return;
            }

            // GetWindow sets the window's DataContext to args.Context, so dialog bindings read the
            // notification; the callback is run later from the Closed handler, not here.
            Window wrapperWindow = GetWindow(args.Context);
            Action callback = args.Callback;

            // Make sure the window closes nicely if the user clicks the "x"
            EventHandler handler = null;
            // The handler removes itself first, so it runs once per window. Clearing Content
            // releases WindowContent's Parent, which lets the guard above accept the next request.
            // Only then does the request's callback run.
            handler = (o, e) =>
            {
                wrapperWindow.Closed -= handler;

                // This will trigger the IsOpen and DataTemplate to be cleaned up properly
                wrapperWindow.Content = null;
                callback();
            };
            // Subscribing before showing matters: ShowDialog returns only after the window has
            // closed, so a later subscription would never see Closed.
            wrapperWindow.Closed += handler;

            if (CenterOverAssociatedObject)
            {
                // easier then extracting out into a behavior just for this
                SizeChangedEventHandler sizeHandler = null;
                // Offsets from the associated element's top-left screen point by half the size
                // difference. Example: element at (100, 200) sized 600×400 with a 300×200 window
                // gives Left = 100 + (600 − 300)/2 = 250 and Top = 200 + (400 − 200)/2 = 300.
                sizeHandler = (o, e) =>
                {
                    wrapperWindow.SizeChanged -= sizeHandler;

                    // Get the coordinates of the region this associated object is in
                    var associatedObject = AssociatedObject;

                    Point location = associatedObject.PointToScreen(new Point(0, 0));
                    wrapperWindow.Top = location.Y + (associatedObject.ActualHeight - wrapperWindow.ActualHeight) / 2;
                    wrapperWindow.Left = location.X + (associatedObject.ActualWidth - wrapperWindow.ActualWidth) / 2;
                };
                wrapperWindow.SizeChanged += sizeHandler;
            }

            // In the default-window path IsModal was just set by CreateDefaultWindow, so only the
            // progress dialog is shown modeless there; with WindowContent set, the property's own
            // value decides.
            if (IsModal)
            {
                wrapperWindow.ShowDialog();
            }
            else
            {
                wrapperWindow.Show();
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "Invoke", "Finish");
        }

        /// <summary>
        /// Does nothing when WindowContent is null. Reuses a region manager already attached to the
        /// content, otherwise creates one and attaches it, so regions inside the popup register
        /// with a manager held by the content.
        /// </summary>
        protected void PrepareContentForWindow(Notification notification, Window wrapperWindow)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "PrepareContentForWindow", "Begin");

            if (WindowContent == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "PrepareContentForWindow", "Finish");
                return;
            }

            wrapperWindow.Content = WindowContent;

            IRegionManager scopedRegionManager = WindowContent.GetValue(RegionManager.RegionManagerProperty) as IRegionManager;
            if (scopedRegionManager == null)
            {
                scopedRegionManager = new RegionManager();
                WindowContent.SetValue(RegionManager.RegionManagerProperty, scopedRegionManager);
            }

            // Set the RegionManager on the window content or on its datacontext if they are aware of it.
            var regionManagerAwareWindowContent = WindowContent as IRegionManagerAware;
            if (regionManagerAwareWindowContent != null)
            {
                regionManagerAwareWindowContent.RegionManager = scopedRegionManager;
            }

            // DataContext is read at this moment, so a data context assigned after the window is
            // prepared is not given the manager; if both view and data context are aware, both get
            // the same instance.
            var regionManageAwareWindowContentDataContext = WindowContent.DataContext as IRegionManagerAware;
            if (regionManageAwareWindowContentDataContext != null)
            {
                regionManageAwareWindowContentDataContext.RegionManager = scopedRegionManager;
            }

            // Aware content or data context receives the host window and the notification it was
            // opened for.
            var popupWindowActionAwareWindowContent = WindowContent as IPopupWindowActionAware;
            if (popupWindowActionAwareWindowContent != null)
            {
                popupWindowActionAwareWindowContent.HostWindow = wrapperWindow;
                popupWindowActionAwareWindowContent.HostNotification = notification;
            }

            var popupWindowActionAwareWindowContentDataContext = WindowContent.DataContext as IPopupWindowActionAware;
            if (popupWindowActionAwareWindowContentDataContext != null)
            {
                popupWindowActionAwareWindowContentDataContext.HostWindow = wrapperWindow;
                popupWindowActionAwareWindowContentDataContext.HostNotification = notification;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "PrepareContentForWindow", "Finish");
        }

        /// <summary>
        /// With WindowContent, the window gets the notification as DataContext and Title before the
        /// content is attached, and sizes to its content. Without it, the default dialog only gets
        /// the DataContext here, and no Title is set.
        /// </summary>
        protected Window GetWindow(Notification notification)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "GetWindow", "Begin");

            Window wrapperWindow;
            if (WindowContent != null)
            {
                wrapperWindow = new Window();
                wrapperWindow.DataContext = notification;
                wrapperWindow.Title = notification.Title;
                wrapperWindow.SizeToContent = SizeToContent.WidthAndHeight;
                PrepareContentForWindow(notification, wrapperWindow);
            }
            else
            {
                wrapperWindow = CreateDefaultWindow(notification);
                wrapperWindow.DataContext = notification;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "GetWindow", "Finish");

            return wrapperWindow;
        }

        /// <summary>
        /// Branch order matters. The specific types come before Confirmation, which comes before
        /// the final Notification fallback. AboutWindowAction, StatusWindowAction, PaginationPanel
        /// and several others derive from Confirmation, so testing Confirmation earlier would send
        /// them all to DefaultConfirmationWindow.
        /// </summary>
        private Window CreateDefaultWindow(Notification notification)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "CreateDefaultWindow", "Begin");

            Window wnd = null;
            // Set on the action itself, so the value persists on it after this request; only the
            // progress branch turns it back to false.
            IsModal = true;
            if (notification is StatusWindowAction)
                wnd = new StatusDialog() { StatusTemplate = this.ContentTemplate };
            else if (notification is UserPreferencesPanel)
                wnd = new UserPreferencesDialog() { UserPreferencesTemplate = this.ContentTemplate };
            else if (notification is ColumnOptionsPanel)
                wnd = new ColumnOptionsDialog() { ColumnOptionsTemplate = ContentTemplate };
            else if (notification is SwitchPanels)
                wnd = new DialogPopup() { PopUpTemplate = ContentTemplate };
            else if (notification is AboutWindowAction)
                wnd = new AboutDialog() { AboutTemplate = ContentTemplate };
            else if (notification is ProgressDialogViewModel)
            {
                // The progress dialog gets no ContentTemplate; it is built from the notification's
                // event aggregator and shown modeless.
                wnd = new ProgressDialog((notification as ProgressDialogViewModel).EventAggregator);
                IsModal = false;
            }
            else if (notification is PaginationPanel)
                wnd = new PaginationDialog() { PaginationTemplate = ContentTemplate };
            else if (notification is TagSimilarPanel)
                wnd = new TagSimilarDialog() { TagSimilarTemplate = ContentTemplate };
            else if (notification is InsertCellsAction)
                wnd = new InsertCellsDialog() { InsertCellsTemplate = ContentTemplate };
            else if (notification is UpdatesPanel)
                wnd = new UpdatesWindow() { UpdateTemplate = ContentTemplate };
            else if (notification is Confirmation)
                wnd = new DefaultConfirmationWindow() { ConfirmationTemplate = ContentTemplate };
            else
                wnd = new DefaultNotificationWindow() { NotificationTemplate = ContentTemplate };

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PopupWindowAction", "CreateDefaultWindow", "Finish");
            return wnd;
        }
    }
}
