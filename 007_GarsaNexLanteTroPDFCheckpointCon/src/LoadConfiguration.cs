/*
 * Applies a saved configuration file: selecting a configuration loads it into the shared
 * validators through the base setter. RevertConfigurationCommand, which is always enabled, clears
 * the selection and asks the validation manager to revert its configuration.
 */
using System.IO;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Logger = LoggerLibrary.ActionLogger;
namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    public class LoadConfiguration : CheckpointConfiguration
    {
        #region Constructor
        public LoadConfiguration(IEventAggregator eventAggregator):base(eventAggregator)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "LoadConfiguration", "LoadConfiguration", "Begin");

            RevertConfigurationCommand = new DelegateCommand(RevertConfiguration,()=> { return true; });
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "LoadConfiguration", "LoadConfiguration", "Finish");
        }
        #endregion

        #region Commands
        /// <summary>
        /// Reverts changes made for configuration after cancel
        /// </summary>
        public DelegateCommand RevertConfigurationCommand { get; private set; }

        private void RevertConfiguration()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "LoadConfiguration", "RevertConfiguration", "Begin");
            try
            {
                // Clearing the selection first skips any load, since the base setter loads only
                // non-null names, and also resets the chosen standard and checkpoint.
                SelectedConfiguration = null;
                _validationManager.RevertConfiguration();
            }
            catch (IOException e)
            {
                LogManager.WriteMessage(e, true);
            }

            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "LoadConfiguration", "RevertConfiguration", "Finish");
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "LoadConfiguration", "Dispose", "Begin");
            // Base cleanup runs first, then the revert command is dropped.
            base.Dispose();
            RevertConfigurationCommand = null;
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "LoadConfiguration", "Dispose", "Finish");
        }
        #endregion
    }
}
