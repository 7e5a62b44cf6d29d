/*
 * Creates a new configuration file: the user edits the shared validators, types a file name and
 * runs SaveLoadConfigurationCommand. The command saves the validators under that name, selects the
 * file and tells listeners through a "SaveLoad" property change. It is enabled only after an edit,
 * with a name and folder set and at least one validator present, and it is re-checked whenever the
 * name changes or a property is edited.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Validation;
using Logger = LoggerLibrary.ActionLogger;
namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    public class Create : CheckpointConfiguration
    {
        #region Fields
        private string _configurationName;
        #endregion

        #region Constructor

        public Create(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Create", "Create", "Begin");

            SaveLoadConfigurationCommand = new DelegateCommand(SaveLoadConfiguration, CanSaveLoadConfiguration);
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Create", "Create", "Finish");
        }
        #endregion

        #region Commands

        /// <summary>
        /// Save or load new configuration
        /// </summary>
        public DelegateCommand SaveLoadConfigurationCommand { get; private set; }

        private void SaveLoadConfiguration()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Create", "SaveLoadConfiguration", "Begin");
            // A successful save clears the modified flag, so the re-check right after disables the
            // command until the next edit.
            SaveConfiguration(ConfigurationName);
            SaveLoadConfigurationCommand.RaiseCanExecuteChanged();
            // Selecting the saved name loads that file back into the shared validators and resets
            // the chosen standard.
            SelectedConfiguration = ConfigurationName;
            // Raised before the name is cleared, because listeners read ConfigurationName to
            // select the new file in other instances.
            RaisePropertyChanged("SaveLoad");
            // The field is cleared directly, because the setter would run the empty value through
            // the .xml suffix rule.
            _configurationName = string.Empty;
            RaisePropertyChanged(() => ConfigurationName);
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Create", "SaveLoadConfiguration", "Finish");
        }

        private bool CanSaveLoadConfiguration()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Create", "CanSaveLoadConfiguration", "Begin");
            var result = ((_confValidators.Count > 0) && (!string.IsNullOrWhiteSpace(ConfigurationName)) && (!string.IsNullOrWhiteSpace(ConfigurationFolder)) && (_modify));
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Create", "CanSaveLoadConfiguration", "Finish");
            return result;
        }
        #endregion

        #region Fields

        /// <summary>
        /// Gets or sets configuration name 
        /// </summary>
        public string ConfigurationName
        {
            get { return _configurationName; }
            set
            {
                if (value != ConfigurationName)
                {
                    // A name without the Constants.FileExtensions.Xml ending gets ".xml" appended,
                    // so "report" is stored as "report.xml".
                    _configurationName = value.EndsWith(Constants.FileExtensions.Xml) ? value : string.Format("{0}.xml", value);
                    RaisePropertyChanged(() => ConfigurationName);
                    SaveLoadConfigurationCommand.RaiseCanExecuteChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Overrides base method BagSetValue 
        /// </summary>
        protected override void BagSetValue(object sender, Flobbster.Windows.Forms.PropertySpecEventArgs e)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "BagSetValue", "Begin");
            // The base writes the value and sets the modified flag first, so the re-check below
            // can enable the command.
            base.BagSetValue(sender, e);
            SaveLoadConfigurationCommand.RaiseCanExecuteChanged();
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "BagSetValue", "Finish");
        }

        #region IDisposable Support

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "Dispose", "Begin");
            // Base cleanup runs first, then this instance's own command is dropped.
            base.Dispose();
            SaveLoadConfigurationCommand = null;
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfigurationViewModel", "Dispose", "Finish");
        }
        #endregion
    }
}
