/*
 * A WPF user control that is exported into "PropertyRegion" and created as a new instance for each
 * import. The constructor builds the XAML tree and stores the instance in the static GetInstance,
 * which lets the view model reach the view without holding a reference to it. The imported view
 * model becomes the DataContext. FocusOnControl hands propertyControl to UiServices, and Dispose
 * releases both the binding source and that control reference.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.PropertiesModel
{

    /// <summary>
    /// Interaction logic for PropertiesView.xaml
    /// </summary>
    [ViewExport(RegionName = "PropertyRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PropertiesView : UserControl, IDisposable
    {
        public PropertiesView()
        {
            string nameSpace = "PropertiesModel";
            string className = "PropertiesView";
            ActionLogger.GetInstance.Log(nameSpace, className, "PropertiesView", "Begin");
            InitializeComponent();
            // Each construction overwrites this static, so because of NonShared creation the most
            // recently built view is the one GetInstance returns, and Dispose does not reset it.
            GetInstance = this;
            ActionLogger.GetInstance.Log(nameSpace, className, "PropertiesView", "Finish");
        }

        #region -- Composition --

        /// <summary>
        /// Import
        /// </summary>
        [Import]
        IPropertiesViewModel ViewModel
        {
            set
            {
                // Setting DataContext is the only use of the imported view model, so the bindings
                // in the XAML resolve against whatever IPropertiesViewModel the container
                // supplies.
                this.DataContext = value;
            }
        }

        #endregion

        #region -- Properties --

        /// <summary>
        /// Public
        /// <see cref="PropertiesView">PropertiesView</see> instance
        /// </summary>
        public static PropertiesView GetInstance { get; private set; }

        #endregion

        #region -- Public methods --

        /// <summary>
        /// Set focus on the first textbox in the view.
        /// </summary>
        public void FocusOnControl()
        {
			string nameSpace = "PropertiesModel";
            string className = "PropertiesView";
            ActionLogger.GetInstance.Log(nameSpace, className, "FocusOnControl", "Begin");
            // propertyControl is the named element from the XAML, and focus is routed through
            // UiServices with it rather than by calling Focus directly.
            UiServices.SetFocusToParentWindow(this.propertyControl);
            ActionLogger.GetInstance.Log(nameSpace, className, "FocusOnControl", "Finish");
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
			string nameSpace = "PropertiesModel";
            string className = "PropertiesView";
            ActionLogger.GetInstance.Log(nameSpace, className, "Dispose", "Begin");
            // Dropping DataContext detaches the bindings from the view model, which has its own
            // Dispose to remove its event subscription.
            this.DataContext = null;
            this.propertyControl = null;
            ActionLogger.GetInstance.Log(nameSpace, className, "Dispose", "Finish");
        }

        #endregion
    }
}
