/*
 * Holds two string lists, available and selected columns, and moves one entry between them through
 * two Prism DelegateCommands. Setting AvailableItem or SelectedItem re-evaluates whether both
 * commands can run. Setting SelectedItem also recomputes whether that entry can move up or down
 * within SelectedColumnsName. Add moves AvailableItem from the available list to the selected
 * list, Remove does the reverse for SelectedItem, and both refresh HasSelectedColumns.
 * IsUpEnabled, IsDownEnabled and HasSelectedColumns are plain auto-properties, so the code that
 * changes them raises their notifications by hand.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests
{
    public class ColumnOptionsPanel : Confirmation, INotifyPropertyChanged
    {
        public ColumnOptionsPanel()
        {
            // The commands are built first because the property setters call
            // RaiseCanExecuteChanged on them.
            AddSelectedColumnsCommand = new DelegateCommand(GetSelectedColumns, CanGetSelectedColumns);
            RemoveSelectedColumnsCommand = new DelegateCommand(RemoveSelectedColumns, CanRemoveSelectedColumns);

            _availableItem = string.Empty;
            _selectedItem = string.Empty;
            // Both lists start empty, so the commands and setters can call Add, Remove and IndexOf
            // on them from the start.
            if (_selectedColumnsName == null)
                _selectedColumnsName = new ObservableCollection<string>();
            if (_availableColumnsName == null)
                _availableColumnsName = new ObservableCollection<string>();
        }

        private string _availableItem;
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
                AddSelectedColumnsCommand.RaiseCanExecuteChanged();
                RemoveSelectedColumnsCommand.RaiseCanExecuteChanged();
            }
        }

        private string _selectedItem;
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

                // IndexOf returns -1 for a missing item and 0 for the first entry, and both
                // disable Up. Example with [A,B,C]: selecting B gives index 1, so Up and Down are
                // enabled; selecting C gives index 2, which equals Count-1, so Down is disabled.
                if (SelectedColumnsName.IndexOf(_selectedItem) > 0)
                    IsUpEnabled = true;
                else
                    IsUpEnabled = false;

                int index = SelectedColumnsName.IndexOf(_selectedItem);
                if (index > -1 && index < SelectedColumnsName.Count - 1)
                    IsDownEnabled = true;
                else
                    IsDownEnabled = false;
                // IsUpEnabled and IsDownEnabled are auto-properties, so their change notices are
                // raised here.
                RaisePropertyChanged("IsUpEnabled");
                RaisePropertyChanged("IsDownEnabled");
            }
        }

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

        private ObservableCollection<string> _availableColumnsName;
        public ObservableCollection<string> AvailableColumnsName
        {
            get
            {
                return _availableColumnsName;
            }

            set
            {
                _availableColumnsName = value;
                RaisePropertyChanged("AvailableColumnsName");
            }
        }

        private ObservableCollection<string> _selectedColumnsName;
        public ObservableCollection<string> SelectedColumnsName
        {
            get
            {
                return _selectedColumnsName;
            }

            set
            {
                _selectedColumnsName = value;
                // Replacing the list recomputes HasSelectedColumns from the new list's Count, so
                // assigning null throws at that read.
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
            _selectedColumnsName.Add(_availableItem);
            // Single() throws InvalidOperationException if AvailableItem occurs zero times or more
            // than once in the available list; by then the Add above has already run.
            _availableColumnsName.Remove(AvailableColumnsName.Where(c => c.Equals(_availableItem)).Single());
            HasSelectedColumns = _selectedColumnsName.Count > 0;
            RaisePropertyChanged("HasSelectedColumns");
        }

        /// <summary>
        /// Needs a non-empty AvailableItem and a non-empty available list; it does not check that
        /// the item is in that list.
        /// </summary>
        private bool CanGetSelectedColumns()
        {
            return (!string.IsNullOrEmpty(_availableItem) && _availableColumnsName != null &&
                   _availableColumnsName.Count > 0);
        }

        public DelegateCommand RemoveSelectedColumnsCommand
        {
            get;
            private set;
        }

        private void RemoveSelectedColumns()
        {
            _availableColumnsName.Add((_selectedItem));
            // Mirrors GetSelectedColumns: Single() throws if SelectedItem occurs zero times or
            // more than once, after it was already added back to the available list.
            _selectedColumnsName.Remove(SelectedColumnsName.Where(c => c.Equals(_selectedItem)).Single());
            HasSelectedColumns = _selectedColumnsName.Count > 0;
            RaisePropertyChanged("HasSelectedColumns");
        }

        /// <summary>
        /// Needs a non-empty SelectedItem and a non-empty selected list.
        /// </summary>
        private bool CanRemoveSelectedColumns()
        {
            return (!string.IsNullOrEmpty(_selectedItem) && _selectedColumnsName != null &&
                   _selectedColumnsName.Count > 0);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps a subscriber removed after the null check from
            // causing a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
