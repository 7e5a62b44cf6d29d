/*
 * Changes an existing configuration file. Choosing SelectedConfiguration loads the file into the
 * shared validators, property edits mark it modified, and SaveConfigurationCommand writes the
 * validators back under the same file name. The command's enabled state is re-checked after each
 * edit, each selection change and each save.
 */
using System;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Validation;
using Logger = LoggerLibrary.ActionLogger;
namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    public class Edit : CheckpointConfiguration
    {
        #region Constructor

        public Edit(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "Edit", "Begin");

            // The parameterless private SaveConfiguration is the one bound here; it forwards to
            // the base method with the selected file name.
            SaveConfigurationCommand = new DelegateCommand(SaveConfiguration, CanSaveConfiguration);
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "Edit", "Finish");
        }
        #endregion

        #region Commands

        /// <summary>
        /// Saves changes in a configuration files
        /// </summary>
        public DelegateCommand SaveConfigurationCommand { get;  private set; }


        private bool CanSaveConfiguration()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "CanSaveConfiguration", "Begin");
            // Enabled only when validators exist, a file is selected, a folder is set and an edit
            // has not been saved.
            var result = (_confValidators.Count > 0) && (!string.IsNullOrWhiteSpace(SelectedConfiguration)) && (!string.IsNullOrWhiteSpace(ConfigurationFolder)) && (_modify);
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "CanSaveConfiguration", "Finish");
            return result;
        }

        private void SaveConfiguration()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "SaveConfiguration", "Begin");
            SaveConfiguration(SelectedConfiguration);
            // A successful save clears the modified flag, so this re-check disables the command
            // until the next edit.
            SaveConfigurationCommand.RaiseCanExecuteChanged();
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "SaveConfiguration", "Finish");
        }
        #endregion

        protected override void BagSetValue(object sender, Flobbster.Windows.Forms.PropertySpecEventArgs e)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "BagSetValue", "Begin");
            base.BagSetValue(sender, e);
            SaveConfigurationCommand.RaiseCanExecuteChanged();
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "BagSetValue", "Finish");
        }

        /// <summary>
        /// Overrides base property to raise CanExecuteChanged of SaveConfigurationCommand
        /// </summary>
        public override string SelectedConfiguration
        {
            get
            {
                return base.SelectedConfiguration;
            }
            set
            {
                // The base setter loads the file and resets the standard before the command is
                // re-checked, so the check sees the new selection.
                base.SelectedConfiguration = value;
                SaveConfigurationCommand.RaiseCanExecuteChanged();
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "Dispose", "Begin");
            base.Dispose();
            SaveConfigurationCommand = null;
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "Edit", "Dispose", "Finish");
        }
        #endregion
    }
}
