/*
 * Base class for three configuration objects (load, create, edit). It builds one list of standards
 * and one list of configurable validators from the ValidationManager, then shows the validators of
 * the chosen standard as a tree grouped by checkpoint name. The chosen test's settings appear in a
 * PropertyBag whose get and set events read and write that validator directly. Configuration files
 * are XML files in ConfigurationFolder: choosing one loads its values into the validators, and
 * SaveConfiguration writes them back and reloads them. The validator list, event aggregator,
 * validation manager and folder command are static, so all instances work on the same validator
 * objects until the last one is disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Flobbster.Windows.Forms;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;

using GarsaNex.LanteTro.PDF.Infrastructure;
using Validation;
using Logger = LoggerLibrary.ActionLogger;

namespace GarsaNex.LanteTro.PDF.CheckpointConfiguration
{
    public abstract class CheckpointConfiguration : NotificationObject, IDisposable
    {
        #region Global fields

        /// <summary>
        /// Static fields: each constructor overwrites them and the Dispose of the last live
        /// instance nulls them.
        /// </summary>
        protected static IEventAggregator _eventAggregator;
        /// <summary>
        /// Counts instances constructed and not yet disposed; Dispose decrements it and clears the
        /// static members once it drops to zero or below.
        /// </summary>
        private static int _instanceCount;
        /// <summary>
        /// Every constructor replaces this list with a new one and refills it, so all live
        /// instances read and write the list created by the most recent constructor.
        /// </summary>
        protected static List<IConfigurable> _confValidators;

        protected static List<Validation.IConfigurable> _backupConfValidators;
        protected static ValidationManager _validationManager;

        /// <summary>
        /// Set by BagSetValue after any property edit and cleared by a successful
        /// SaveConfiguration; the subclasses' save commands stay disabled while it is false.
        /// </summary>
        protected bool _modify;

        #endregion

        #region Fields

        private StandardType _selectedStandard;
        private CheckpointViewModel _selectedCheckpoint;
        private PropertyBag _bag;
        /// <summary>
        /// When true, the next read of SelectedCheckpointProperties throws away the cached bag and
        /// builds a new one; that read clears the flag again.
        /// </summary>
        private bool _isCheckointSet = false;
        private string _selectedConfiguration;
        private string _configurationFolder;

        #endregion

        #region Constructor

        [ImportingConstructor]
        public CheckpointConfiguration(IEventAggregator eventAggregator)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "CheckpointConfiguration", "Begin");

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }
            // The static fields below are overwritten on each construction; the count lets Dispose
            // tell whether other instances still rely on them.
            _eventAggregator = eventAggregator;
            _instanceCount++;
            _confValidators = new List<IConfigurable>();
            _backupConfValidators = new List<IConfigurable>();

            _validationManager = ValidationManager.GetInstance();

            StandardsType = new List<StandardType>();

            // Must run after the validation manager is fetched and both lists exist, because it
            // clears and refills StandardsType and the static validator list.
            LoadCheckpointsConfigration();

            // OpenFolderCommand is static, so each constructor replaces it and the command ends up
            // calling OpenFolder of the most recently constructed instance.
            OpenFolderCommand = new DelegateCommand(OpenFolder, () => { return true; });

            _modify = false;
            // Set last; the setter raises change notifications for both the folder and the
            // Configurations list.
            ConfigurationFolder = ApplicationConfigurationManager.GetInstance().GetCheckpointConfigurationPath();

            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "CheckpointConfiguration", "Finish");
        }

        #endregion

        #region Commands

        /// <summary>
        /// Opens folder dialog to select folder which contains configuration files
        /// </summary>
        public static DelegateCommand OpenFolderCommand { get; private set; }

        private void OpenFolder()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "OpenFolder", "Begin");
            var fbd = new FolderBrowserDialog();
            // A cancelled dialog leaves the folder unchanged.
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                ConfigurationFolder = fbd.SelectedPath;
            }

            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "OpenFolder", "Finish");
        }

        private List<string> GetConfigurationsFileName()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "GetConfigurationsFileName", "Begin");
            var files = new List<string>();
            // A folder that does not exist yields an empty list rather than an error.
            var di = new DirectoryInfo(ConfigurationFolder);
            if (di.Exists)
            {
                // Only the top level is searched, and Setting.xml is excluded ignoring case; for
                // example a.xml, SETTING.xml and notes.txt give just a.xml.
                foreach (var info in di.GetFiles("*.xml").Where(f => !f.Name.Equals("Setting.xml", StringComparison.CurrentCultureIgnoreCase)))
                {
                    files.Add(info.Name);
                }
            }
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "GetConfigurationsFileName", "Finish");
            return files;
        }
        #endregion

        /// <summary>
        /// Gets or sets the selected Standard
        /// </summary>
        public StandardType SelectedStandard
        {
            get { return _selectedStandard; }
            set
            {
                // Setting the same standard again does nothing, so the tree is not rebuilt.
                if (value != SelectedStandard)
                {
                    _selectedStandard = value;
                    // Clearing the checkpoint raises SelectedCheckpointProperties, which then
                    // returns null, so the grid stops showing a test from the previous standard.
                    SelectedCheckpoint = null;
                    RaisePropertyChanged(() => SelectedStandard);
                    // GetCheckPoints builds a new tree on every read, so raising it makes bound
                    // views fetch the tree for the new standard, or null when the standard is
                    // null.
                    RaisePropertyChanged(() => GetCheckPoints);
                    // The index goes back to the first entry and is announced separately, because
                    // the auto-property raises nothing itself.
                    SelectedIndex = 0;
                    RaisePropertyChanged(() => SelectedIndex);
                }
            }
        }


        public int SelectedIndex { get; set; }

       /// <summary>
        /// Gets list of Standards
        /// </summary>
        public List<StandardType> StandardsType { get; private set; }

        /// <summary>
        /// Gets or sets current chosen checkpoint 
        /// </summary>
        public CheckpointViewModel SelectedCheckpoint
        {
            get { return _selectedCheckpoint; }
            set
            {
                if (value != SelectedCheckpoint)
                {
                    _selectedCheckpoint = value;
                    // Marks the cached bag stale even when the new value is null; the getter
                    // rebuilds only when both the checkpoint and its Configurable are non-null.
                    _isCheckointSet = true;
                    RaisePropertyChanged(() => SelectedCheckpoint);
                    RaisePropertyChanged(() => SelectedCheckpointProperties);
                }
            }
        }

        /// <summary>
        /// Gets properties of chosen checkpoint 
        /// </summary>
        public PropertyBag SelectedCheckpointProperties
        {
            get
            {
                // Group nodes made by CheckpointsView have no validator, so their Configurable is
                // null and the grid gets nothing for them.
                if ((SelectedCheckpoint != null) && (SelectedCheckpoint.Configurable != null))
                {
                    // Without the flag set, repeated reads by the grid reuse the same bag instead
                    // of rebuilding it.
                    if (_isCheckointSet)
                    {
                        _isCheckointSet = false;
                        var item = SelectedCheckpoint.Configurable;
                        if (_bag != null)
                        {
                            // The old bag's handlers are detached before it is dropped, so it no
                            // longer reads or writes the validator.
                            _bag.GetValue -= BagGetValue;
                            _bag.SetValue -= BagSetValue;
                            _bag = null;
                        }
                        _bag = new PropertyBag();
                        _bag.GetValue += BagGetValue;
                        _bag.SetValue += BagSetValue;
                        foreach (var name in item.GetPropertiesNames())
                        {
                            // A missing resource entry falls back to the raw property name, and
                            // Constants.Symbols.Colon is appended unless the trimmed name already
                            // ends with it; e.g. raw name MaxSize with no resource is shown as
                            // MaxSize followed by that symbol.
                            var dispName = ValidationUtilities.ResManager.GetString(name);
                            dispName = dispName == null ? name : dispName;

                            dispName = !dispName.TrimEnd().EndsWith(Constants.Symbols.Colon) ? dispName + Constants.Symbols.Colon : dispName;

                            // The spec's type comes from the property's current value, and the raw
                            // name passed as the last argument is what BagGetValue and BagSetValue
                            // read back as e.Property.Description to address the validator.
                            _bag.Properties.Add(new PropertySpec(dispName, item.GetProperty(name).GetType(), string.Empty, name));
                        }
                    } 
                    return _bag;
                }
                return null;
            }
        }

        /// <summary>
        /// Writes the edited value straight into the selected validator, using the raw property
        /// name kept in the spec's Description as the key, and marks the configuration modified.
        /// </summary>
        protected virtual void BagSetValue(object sender, PropertySpecEventArgs e)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "BagSetValue", "Begin");
            SelectedCheckpoint.Configurable.SetProperty(e.Property.Description, e.Value);
            // For an integer-typed property (a type name starting with System.Int, such as
            // System.Int32), the bag is flagged stale and the grid is told to re-read it, which
            // rebuilds every spec.
            if (e.Property.TypeName.StartsWith("System.Int"))
            {
                _isCheckointSet = true;
                RaisePropertyChanged(() => SelectedCheckpointProperties);
            }
            _modify = true;

            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "BagSetValue", "Finish");
        }

        /// <summary>
        /// Runs whenever the bag is asked for a value and reads it live from the selected
        /// validator, so values loaded from a file show up without rebuilding the bag.
        /// </summary>
        private void BagGetValue(object sender, PropertySpecEventArgs e)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "BagGetValue", "Begin");
            e.Value = SelectedCheckpoint.Configurable.GetProperty(e.Property.Description);
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "BagGetValue", "Finish");
        }

        /// <summary>
        /// Gets all available checkpoints for selected Standard
        /// </summary>
        public ObservableCollection<CheckpointViewModel> GetCheckPoints
        {
            get
            {
                // With no standard chosen this returns null, not an empty collection.
                if (SelectedStandard != null)
                {
                    // The root node itself is not shown; only its Children collection is returned,
                    // holding one node per checkpoint name.
                    var view = new CheckpointViewModel();
                    CheckpointsView(view, SelectedStandard.Standard);
                    return view.Children;
                }
                return null;
            }
        }

        private void CheckpointsView(CheckpointViewModel view, Validation.Standards standardType)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "CheckpointsView", "Begin");
            var vallist = _validationManager.GetValidatorsForStandard(standardType);

            var lst = new List<CheckpointViewModel>();
            // Validators with no profile for this standard are skipped. The rest are grouped by
            // profile.CheckpointName: the first validator with a given name creates a group node
            // with no validator, and each validator becomes a test leaf named by profile.TestName.
            // For example, validators with checkpoint names A, B, A give group A with two tests
            // and group B with one.
            vallist.ForEach(v =>
                {
                    var prof = v.GetProfileForStandard(standardType);
                    if (prof != null)
                    {
                        // A linear search over the groups built so far, comparing names with
                        // ordinal string equality.
                        var item = lst.Where(vv => vv.Name == prof.CheckpointName).FirstOrDefault();
                        if (item == null)
                        {
                            //new item
                            var ch = new CheckpointViewModel(view) { Name = prof.CheckpointName };
                            // The root takes its name from whichever profile starts a new group,
                            // so the last such profile decides it.
                            view.Name = prof.StandardName;
                            ch.Children.Add(new CheckpointViewModel(view, v, prof) { Name = prof.TestName });
                            lst.Add(ch);
                        }
                        else
                        {
                            item.Children.Add(new CheckpointViewModel(item, v, prof) { Name = prof.TestName });
                        }
                    }
                }
            );

            // Groups are added to the root in the order given by CompareCheckpintNames; tests
            // inside a group keep the order in which the validation manager returned them.
            lst.OrderBy(v=>v.Name, new CompareCheckpintNames()).ToList().ForEach(vv => view.Children.Add(vv));

            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "CheckpointsView", "Finish");
        }

        /// <summary>
        /// Gets all profiles
        /// </summary>
        public List<string> Configurations
        {
            get
            {
                // The folder is read again on each access, so raising a change for Configurations
                // refreshes the list from disk.
                return GetConfigurationsFileName();
            }
        }


        /// <summary>
        /// Gets or sets selected configuration
        /// </summary>
        public virtual string SelectedConfiguration
        {
            get { return _selectedConfiguration; }
            set
            {
                if (value != SelectedConfiguration)
                {
                    _selectedConfiguration = value;

                    // Null clears the selection without loading anything; a file name is loaded
                    // into the shared validators before listeners are notified, so they see the
                    // loaded values.
                    if (value != null)
                    {
                        LoadConfigurationToEdit();
                    }

                    RaisePropertyChanged(() => SelectedConfiguration);
                    // Resetting the standard also clears the selected checkpoint and the tree, so
                    // the user picks again from a fresh tree after the load.
                    SelectedStandard = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the configuration folder
        /// </summary>
        public string ConfigurationFolder
        {
            get { return _configurationFolder; }
            set
            {
                if (value != ConfigurationFolder)
                {
                    _configurationFolder = value;
                    RaisePropertyChanged(() => ConfigurationFolder);
                    // The list is only read from disk on demand, so this notification is what
                    // refreshes it after the folder changes.
                    RaisePropertyChanged(() => Configurations);
                }
            }
        }

        private void LoadConfigurationToEdit()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "LoadConfigurationToEdit", "Begin");
            // A failed load is only logged, so the validators may be left partly loaded.
            IConfigurationPersistanceManager configManager = new XMLConfigurationPersistanceManager(Path.Combine(ConfigurationFolder, SelectedConfiguration));
            // Loading writes into the static validator list, which every instance shares.
            configManager.SetConfigurableObjects(_confValidators);
            try
            {
                configManager.LoadConfiguration();
            }
            catch (Exception e)
            {
                LogManager.WriteMessage(e, true);
            }
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "LoadConfigurationToEdit", "Finish");
        }

        /// <summary>
        /// For each standard, adds its description and collects its configurable validators.
        /// </summary>
        private void LoadCheckpointsConfigration()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "LoadCheckpointsConfigration", "Begin");
            // Both lists are cleared first so that calling this again does not duplicate entries.
            StandardsType.Clear();
            _confValidators.Clear();

            // A validator that serves several standards is added once, matched by sID. (The
            // Standards enum has no special values to skip.)
            foreach (Standards st in Enum.GetValues(typeof(Standards)))
            {
                switch (st)
                {
                    default:
                        // StandardType.Name falls back to the enum name when the resource lookup
                        // returns null.
                        var strname = new StandardType() { Standard = st, Name = ValidationUtilities.ResManager.GetString(st.ToString()) };
                        StandardsType.Add(strname);
                        _validationManager.GetValidatorsForStandard(st).ForEach(v =>
                        {
                            if (_confValidators.Where(c => c.sID == v.sID).FirstOrDefault() == null)
                            {
                                _confValidators.Add(v as IConfigurable);
                            }
                        });
                        break;
                }
            }
            // StandardsType is a plain List with a private setter, so the change is announced
            // explicitly for bound views.
            RaisePropertyChanged(() => StandardsType);
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "LoadCheckpointsConfigration", "Finish");
        }

        /// <summary>
        /// Writes every shared validator to the file named configurationName in
        /// ConfigurationFolder, then loads the same file back into them. The modified flag is
        /// cleared only on success, which disables the subclasses' save commands once they re-check
        /// CanExecute.
        /// </summary>
        protected void SaveConfiguration(string configurationName)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "SaveConfiguration", "Begin");

            try
            {
                var configPath = Path.Combine(ConfigurationFolder, configurationName);
                IConfigurationPersistanceManager persistanceManager = new XMLConfigurationPersistanceManager(configPath);
                persistanceManager.SetConfigurableObjects(_confValidators);
                persistanceManager.SaveConfiguration(configPath);
                persistanceManager.LoadConfiguration(configPath);
                _modify = false;
            }
            catch (IOException e)
            {
                LogManager.WriteMessage(e,true);
            }
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "SaveConfiguration", "Finish");
        }

        #region IDisposable Support

        /// <summary>
        /// Dispose 
        /// </summary>
        public virtual void Dispose()
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "Dispose", "Begin");
            // Clears the static fields only when no other instance is still alive.
            var isLast = --_instanceCount <= 0;
            if (isLast)
            {
                _eventAggregator = null;
            }

            // This per-instance cleanup runs for every instance, whatever the count.
            if (_bag != null)
            {
                _bag.GetValue -= BagGetValue;
                _bag.SetValue -= BagSetValue;
            }
            _bag = null;

            if (StandardsType != null)
            {
                StandardsType.Clear();
            }
            StandardsType = null;

            if (isLast)
            {
                OpenFolderCommand = null;

                if (_confValidators != null)
                {
                    _confValidators.Clear();
                }
                _confValidators = null;

                _validationManager = null;
            }
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "Dispose", "Finish");
        }

        #endregion

        /// <summary>
        /// Lets other classes in the assembly raise PropertyChanged for any name; the view model
        /// uses it to refresh Configurations after copying a folder across instances.
        /// </summary>
        internal void RaiseChanged(string p)
        {
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "RaiseChanged", "Begin");
            RaisePropertyChanged(p);
            Logger.GetInstance.Log(Constants.CheckpointConfiguration, "CheckpointConfiguration", "RaiseChanged", "Finish");
        }
    }
}
