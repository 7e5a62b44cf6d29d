using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    /// <summary>
    /// The checkpoint configuration panel: one tab each for loading, creating and editing a
    /// configuration. Written from its callers (the view model focuses it through GetInstance).
    /// </summary>
    [ViewExport(RegionName = RegionNames.CheckpointConfigurationRegion)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CheckpointConfigurationView : UserControl
    {
        /// <summary>The most recently constructed view.</summary>
        public static CheckpointConfigurationView GetInstance { get; private set; }

        public CheckpointConfigurationView()
        {
            InitializeComponent();
            GetInstance = this;
        }

        [Import]
        private CheckpointConfigurationViewModel ViewModel { set { DataContext = value; } }

        public void FocusOnControl()
        {
            tabs.Focus();
        }

        /// <summary>A TreeView's selection cannot be bound, so it is handed to the configuration here.</summary>
        private void OnCheckpointChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((CheckpointConfiguration)((FrameworkElement)sender).DataContext).SelectedCheckpoint = e.NewValue as CheckpointViewModel;
        }

        /// <summary>Shows the property bag of the selected checkpoint in the grid, and the new bag whenever it changes.</summary>
        private void OnGridHostLoaded(object sender, RoutedEventArgs e)
        {
            var host = (WindowsFormsHost)sender;
            var grid = (System.Windows.Forms.PropertyGrid)host.Child;
            var configuration = host.DataContext as CheckpointConfiguration;
            if (configuration == null || host.Tag != null)
                return;
            host.Tag = configuration;
            grid.SelectedObject = configuration.SelectedCheckpointProperties;
            configuration.PropertyChanged += (s, a) =>
            {
                if (a.PropertyName == "SelectedCheckpointProperties")
                    grid.SelectedObject = configuration.SelectedCheckpointProperties;
            };
        }
    }
}
