using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GarsaNex.LanteTro.PDF.CheckpointConfiguration;
using Microsoft.Practices.Prism.Events;
using Validation;
using Xunit;
using Configuration = GarsaNex.LanteTro.PDF.CheckpointConfiguration.CheckpointConfiguration;

namespace Tests.CheckpointConfigurationPanel
{
    // The checkpoint configuration panel's objects, with no window: checkpoint values are edited
    // through the property bag the grid shows, saved to a configuration file and loaded back into
    // the validators. The validators are the shared engine's, set up by the validation tests' fixture.
    [Collection("validation")]
    public class CheckpointConfigurationTests
    {
        // Selects the first configurable test of WCAG 2.0 and returns its "Enabled" entry in the bag.
        static PropertyDescriptor SelectEnabled(Configuration c)
        {
            c.SelectedStandard = c.StandardsType.Single(t => t.Standard == Standards.WCAG2_0);
            c.SelectedCheckpoint = c.GetCheckPoints.SelectMany(g => g.Children).First(t => t.Configurable != null);
            return TypeDescriptor.GetProperties(c.SelectedCheckpointProperties).Cast<PropertyDescriptor>().Single(p => p.Description == "Enabled");
        }

        static CheckpointConfigurationViewModel Panel(out string folder)
        {
            folder = Path.Combine(Path.GetTempPath(), "checkpoints-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var panel = new CheckpointConfigurationViewModel(new EventAggregator());
            panel.EditConfiguration.ConfigurationFolder = folder;
            return panel;
        }

        [Fact]
        public void ConfigurationIsCreatedEditedSavedAndLoaded()
        {
            var panel = Panel(out string folder);
            Assert.Equal(folder, panel.CreateConfiguration.ConfigurationFolder);
            var create = (Create)panel.CreateConfiguration;
            var enabled = SelectEnabled(create);
            IConfigurable validator = create.SelectedCheckpoint.Configurable;
            bool original = (bool)validator.GetProperty("Enabled");

            Assert.False(create.SaveLoadConfigurationCommand.CanExecute());
            enabled.SetValue(create.SelectedCheckpointProperties, !original);
            Assert.Equal(!original, validator.GetProperty("Enabled"));
            create.ConfigurationName = "mine";
            Assert.Equal("mine.xml", create.ConfigurationName);
            Assert.True(create.SaveLoadConfigurationCommand.CanExecute());
            create.SaveLoadConfigurationCommand.Execute();
            Assert.Equal("mine.xml", panel.LoadConfiguration.SelectedConfiguration);
            Assert.Contains("mine.xml", panel.EditConfiguration.Configurations);

            // Edit the saved file: the value goes back to the original and is saved.
            var edit = (Edit)panel.EditConfiguration;
            edit.SelectedConfiguration = "mine.xml";
            Assert.Equal(!original, validator.GetProperty("Enabled"));
            SelectEnabled(edit).SetValue(edit.SelectedCheckpointProperties, original);
            Assert.True(edit.SaveConfigurationCommand.CanExecute());
            edit.SaveConfigurationCommand.Execute();
            Assert.False(edit.SaveConfigurationCommand.CanExecute());

            // An unsaved change is replaced by the saved values when the file is loaded again.
            var load = panel.LoadConfiguration;
            SelectEnabled(load).SetValue(load.SelectedCheckpointProperties, !original);
            load.SelectedConfiguration = null;
            load.SelectedConfiguration = "mine.xml";
            Assert.Equal(original, validator.GetProperty("Enabled"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void RevertRestoresTheValuesTheValidatorsStartedWith()
        {
            var panel = Panel(out string folder);
            var load = (LoadConfiguration)panel.LoadConfiguration;
            var enabled = SelectEnabled(load);
            IConfigurable validator = load.SelectedCheckpoint.Configurable;
            bool original = (bool)validator.GetProperty("Enabled");
            enabled.SetValue(load.SelectedCheckpointProperties, !original);

            load.RevertConfigurationCommand.Execute();
            Assert.Equal(original, validator.GetProperty("Enabled"));
            Directory.Delete(folder, true);
        }
    }
}
