/*
 * Holds one load, one create and one edit configuration object, which share the base class's
 * static validator list, and keeps their folders in step by listening to their PropertyChanged
 * events. After a save on the create side, it points the other two at the same folder, refreshes
 * their file lists and selects the new file in the load object. It also focuses the view when the
 * event aggregator publishes a focus request for this region.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using Logger = LoggerLibrary.ActionLogger;

namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    [Export(typeof(CheckpointConfigurationViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CheckpointConfigurationViewModel : NotificationObject, IFocused
    {
        private bool _isFocused;

        [ImportingConstructor]
        public CheckpointConfigurationViewModel(IEventAggregator eventAggregator)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "CheckpointConfigurationViewModel", "Begin");

            // Construction order matters: the base constructor replaces the static validator list
            // and OpenFolderCommand each time, so after these three lines both belong to
            // EditConfiguration.
            LoadConfiguration = new LoadConfiguration(eventAggregator);
            CreateConfiguration = new Create(eventAggregator);
            EditConfiguration = new Edit(eventAggregator);

            LoadConfiguration.PropertyChanged += OnPropertyChanged;
            CreateConfiguration.PropertyChanged += OnPropertyChanged;
            EditConfiguration.PropertyChanged += OnPropertyChanged;

            eventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "CheckpointConfigurationViewModel", "Finish");
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "OnPropertyChanged", "Begin");

            // "SaveLoad" is raised by Create after a save, while its ConfigurationName still holds
            // the saved file name, which is why that name can still be read here.
            if (e.PropertyName == "SaveLoad")
            {
                EditConfiguration.ConfigurationFolder = CreateConfiguration.ConfigurationFolder;
                EditConfiguration.RaiseChanged("Configurations");

                LoadConfiguration.ConfigurationFolder = CreateConfiguration.ConfigurationFolder;
                LoadConfiguration.RaiseChanged("Configurations");
                // Setting the selection on the load object loads the just-saved file through its
                // SelectedConfiguration setter.
                LoadConfiguration.SelectedConfiguration = ((Create)CreateConfiguration).ConfigurationName;
            }
            else if (e.PropertyName == "ConfigurationFolder")
            {
                // A folder change on any instance copies EditConfiguration's folder, the one
                // OpenFolderCommand updates, into the other two. Those setters raise
                // ConfigurationFolder again, but the repeat stops because equal values are
                // ignored.
                LoadConfiguration.ConfigurationFolder = CreateConfiguration.ConfigurationFolder = EditConfiguration.ConfigurationFolder;
            }
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "OnPropertyChanged", "Finish");
        }

        public void FocusOnTextControl(string regionName)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "FocusOnTextControl", "Begin");
            // Requests for other regions are ignored.
            if (regionName == RegionNames.CheckpointConfigurationRegion)
            {
                CheckpointConfigurationView.GetInstance.FocusOnControl();
            }
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "FocusOnTextControl", "Finish");
        }

        public CheckpointConfiguration LoadConfiguration { get; private set; }

        public CheckpointConfiguration CreateConfiguration { get; private set; }

        public CheckpointConfiguration EditConfiguration { get; private set; }

        public bool IsFocused
        {
            get { return _isFocused; }
            set
            {
                if (value != _isFocused)
                {
                    _isFocused = value;
                    RaisePropertyChanged(() => IsFocused);
                }
            }
        }
    }
}
