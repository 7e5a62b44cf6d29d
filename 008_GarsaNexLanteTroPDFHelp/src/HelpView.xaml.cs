/*
 * A WPF help view, created fresh for each MEF import, whose data context is the injected
 * HelpViewModel.
 */
using System.Windows;
using System.Windows.Controls;

using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Regions;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.Help
{
    /// <summary>
    /// Interaction logic for HelpView.xaml
    /// </summary>
    [ViewExportAttribute(RegionName = "HelpRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HelpView : UserControl
    {
        public HelpView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MEF fills this write-only import after the constructor runs, so XAML bindings resolve
        /// against the view model only once it is set.
        /// </summary>
        [Import]
        HelpViewModel ViewModel 
        { 
            set 
            {
                DataContext = value;
            } 
        }
    }
}
