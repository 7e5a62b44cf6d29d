/*
 * A WPF user control placed in the region named "PropertyRegion" that shows the properties editor
 * and takes its DataContext from an imported view model. Each constructor stores the new view in
 * the static GetInstance, and the view model moves keyboard focus into the property control
 * through that reference and FocusOnControl.
 */
using LoggerLibrary;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.Wpf;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.PropertiesModel
{
    /// <summary>
    /// Interaction logic for PropertiesView.xaml
    /// </summary>
    [ViewExport(RegionName = "PropertyRegion"), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PropertiesView : UserControl
    {
        
        #region constractor

        public PropertiesView ()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesView", "PropertiesView",
                "Begin");
            // InitializeComponent builds propertyControl before GetInstance exposes this view, so
            // FocusOnControl never runs against an unbuilt control.
            InitializeComponent();
            GetInstance = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesView", "PropertiesView",
                "Finish");
        }

        #endregion constractor

        #region properties

        /// <summary>
        /// MEF sets this import after construction; there is no getter, so the XAML bindings only
        /// see the view model through DataContext.
        /// </summary>
        [Import]
        IPropertiesViewModel ViewModel { set { this.DataContext = value; } }
        /// <summary>
        /// Every new view overwrites this, so with NonShared creation the most recently constructed
        /// view is the one reached here.
        /// </summary>
        public static PropertiesView GetInstance { get; private set; }

        #endregion properties

        #region public methods

        public void FocusOnControl()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesView", "FocusOnControl",
                "Begin");
            propertyControl.Focus();
            LoggerLibrary.ActionLogger.GetInstance.Log("PropertiesModel", "PropertiesView", "FocusOnControl",
                "Finish");
        }

        #endregion public methods

        #region destractor

        ~PropertiesView ()
        {
            propertyControl = null;
        }

        #endregion destractor

    }
}
