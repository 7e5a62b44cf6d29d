/*
 * Backs a column picker with two string lists, available and selected, and moves one name at a
 * time between them through two Prism commands. Setting AvailableItem or SelectedItem makes both
 * commands re-query their can-execute checks. Setting SelectedItem also works out whether that
 * entry can move up or down. Change notices go out through this class's own PropertyChanged event,
 * and every step is logged with Begin and Finish entries.
 */
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    public class ColumnOptionsPanel : Confirmation, INotifyPropertyChanged
    {
        private string _availableItem;
        private string _selectedItem;

        private ObservableCollection<string> _availableColumnsName;
        private ObservableCollection<string> _selectedColumnsName;

        public ColumnOptionsPanel()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "ColumnOptionsPanel", "Begin");
            AddSelectedColumnsCommand = new DelegateCommand(GetSelectedColumns, CanGetSelectedColumns);
            RemoveSelectedColumnsCommand = new DelegateCommand(RemoveSelectedColumns, CanRemoveSelectedColumns);
            _availableItem = string.Empty;
            _selectedItem = string.Empty;

            // The fields are still null here, so both lists always start empty.
            if (_selectedColumnsName == null)
            {
                _selectedColumnsName = new ObservableCollection<string>();
            }
            if (_availableColumnsName == null)
            {
                _availableColumnsName = new ObservableCollection<String>();
            }
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "ColumnOptionsPanel", "Finish");
        }

        public string AvailableItem
        {
            get
            {
                return _availableItem;
            }
            set
            {
                _availableItem = value;
                RaisePropertyChanged("AvailableItem");
                // Both commands are refreshed because each can-execute check reads the current
                // item fields.
                AddSelectedColumnsCommand.RaiseCanExecuteChanged();
                RemoveSelectedColumnsCommand.RaiseCanExecuteChanged();
            }
        }

        public string SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
                AddSelectedColumnsCommand.RaiseCanExecuteChanged();
                RemoveSelectedColumnsCommand.RaiseCanExecuteChanged();
                // IndexOf returns -1 for a missing or null item, so only an entry past the first
                // enables Up. With [A,B,C], selecting B gives index 1, which enables Up.
                if (SelectedColumnsName.IndexOf(_selectedItem) > 0)
                {
                    IsUpEnabled = true;
                }
                else
                {
                    IsUpEnabled = false;
                }
                int index = SelectedColumnsName.IndexOf(_selectedItem);

                // Down needs the entry to be present and not last. With [A,B,C], B at index 1 is
                // below Count - 1 = 2, so Down is enabled, while C at index 2 disables it.
                if (index > -1 && index < SelectedColumnsName.Count - 1 )
                {
                    IsDownEnabled = true;
                }
                else
                {
                    IsDownEnabled = false;
                }
                // IsUpEnabled and IsDownEnabled are plain auto-properties, so bindings only update
                // through these explicit notices, raised after both flags are set.
                RaisePropertyChanged("IsUpEnabled");
                RaisePropertyChanged("IsDownEnabled");
            }

        }

        /// <summary>
        /// Setting this raises no notice of its own, so every setter calls
        /// RaisePropertyChanged("HasSelectedColumns") right after assigning it.
        /// </summary>
        public bool HasSelectedColumns
        {
            get;
            set;
        }

        public bool IsUpEnabled
        {
            get;
            set;
        }

        public bool IsDownEnabled
        {
            get;
            set;
        }

        public ObservableCollection<string> AvailableColumnsName
        {
            get { return _availableColumnsName; }
            set
            {
                _availableColumnsName = value;
                RaisePropertyChanged("AvailableColumnsName");
            }
        }

        public ObservableCollection<string> SelectedColumnsName
        {
            get { return _selectedColumnsName; }
            set
            {
                _selectedColumnsName = value;
                // The assigned collection must not be null, because Count is read at once to
                // refresh HasSelectedColumns.
                HasSelectedColumns = _selectedColumnsName.Count > 0;
                RaisePropertyChanged("HasSelectedColumns");
                RaisePropertyChanged("SelectedColumnsName");
            }
        }

        public DelegateCommand AddSelectedColumnsCommand
        {
            get;
            private set;
        }

        private void GetSelectedColumns()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "GetSelectedColumns", "Begin");
            // The name is appended to the end of the selected list.
            _selectedColumnsName.Add(_availableItem);
            // Single throws unless the available list holds exactly one entry equal to the chosen
            // name, so names there must be unique and present.
            _availableColumnsName.Remove(AvailableColumnsName.Where(c => c.Equals(_availableItem)).Single());
            HasSelectedColumns = _selectedColumnsName.Count > 0;
            RaisePropertyChanged("HasSelectedColumns");
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "GetSelectedColumns", "Finish");
        }

        private bool CanGetSelectedColumns()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "CanGetSelectedColumns", "Begin");
            // Only an empty chosen name or an empty list blocks the command. Whether the name is
            // in the list is not checked.
            bool result = !String.IsNullOrEmpty(_availableItem) && _availableColumnsName != null && _availableColumnsName.Count > 0;

            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "CanGetSelectedColumns", "Finish");
            return result;
        }

        public DelegateCommand RemoveSelectedColumnsCommand
        {
            get;
            private set;
        }

        private void RemoveSelectedColumns()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "RemoveSelectedColumns", "Begin");
            // The name goes back to the end of the available list, not to its former position.
            _availableColumnsName.Add(_selectedItem);
            // As in GetSelectedColumns, Single requires exactly one matching entry in the selected
            // list.
            _selectedColumnsName.Remove(SelectedColumnsName.Where(c => c.Equals(_selectedItem)).Single());
            HasSelectedColumns = _selectedColumnsName.Count > 0;
            RaisePropertyChanged("HasSelectedColumns");
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "RemoveSelectedColumns", "Finish");
        }

        private bool CanRemoveSelectedColumns()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "CanRemoveSelectedColumns", "Begin");
            // Mirrors CanGetSelectedColumns, using the selected-side name and list.
            bool result = !String.IsNullOrEmpty(_selectedItem) && _selectedColumnsName != null && _selectedColumnsName.Count > 0;
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "CanRemoveSelectedColumns", "Finish");
            return result;
        }

        /// <summary>
        /// The new modifier gives this class its own event. RaisePropertyChanged raises only this
        /// one.
        /// </summary>
        new public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "RaisePropertyChanged", "Begin");
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            ActionLogger.GetInstance.Log("Infrastructure", "ColumnOptionsPanel", "RaisePropertyChanged", "Finish");
        }
    }
}
