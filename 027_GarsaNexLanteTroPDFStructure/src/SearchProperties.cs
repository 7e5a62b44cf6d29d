/*
 * View model for one row of a search condition: the chosen property, the allowed operations, the
 * value and the cell templates the grid should use for them. Choosing a SelectedProperty sets
 * PropertyName from its key and calls GetOperationList. That method resets the row, then picks the
 * operations, a preselected operation, a value template and any drop-down entries, first from the
 * property's name and failing that from its type text. It writes backing fields directly and
 * raises all change notifications together at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Infrastructure;
using System.Text.RegularExpressions;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class SearchProperties : NotificationObject
    {
        private readonly Dictionary<object, string> _propertiesNames;
        private KeyValuePair<object, string> _selectedProperty;
        private ObservableCollection<string> _operations;
        private ObservableCollection<string> _comboBoxSource;
        private string _value;

        #region Properties

        private string _propertyName = string.Empty;
        private string _valueCellTemplate = string.Empty;
        private string _operationCellTemplate = string.Empty;

        public SearchProperties(Dictionary<object, string> propertiesNames, SearchGroupProperties group)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchProperties", "SearchProperties", "Begin");
            _propertiesNames = new Dictionary<object, string>();
            // The passed dictionary itself is kept, replacing the empty one created just above, so
            // later changes to the caller's dictionary show through PropertiesNames.
            _propertiesNames = propertiesNames;
            Group = group;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchProperties", "SearchProperties", "Finish");
        }

        public string PropertyName
        {
            get
            {
                return _propertyName;
            }
            set
            {
                // The change notification is raised even when the value is unchanged.
                if (_propertyName != value)
                {
                    _propertyName = value;
                }
                RaisePropertyChanged(() => PropertyName);
            }
        }

        public Dictionary<object, string> PropertiesNames
        {
            get { return _propertiesNames; }
        }


        public string ValueCellTemplate
        {
            get
            {
                return _valueCellTemplate;
            }
            set
            {
                _valueCellTemplate = value;
                RaisePropertyChanged(() => ValueCellTemplate);
            }
        }

        public string OperationCellTemplate
        {
            get
            {
                return _operationCellTemplate;
            }
            set
            {
                _operationCellTemplate = value;
                RaisePropertyChanged(() => OperationCellTemplate);
            }
        }

        public KeyValuePair<object, string> SelectedProperty
        {
            get
            {
                return _selectedProperty;
            }
            // The key becomes PropertyName through ToString, so a default pair with a null key
            // throws here. Only the PropertyName notification is raised here; GetOperationList
            // raises the rest.
            set
            {
                _selectedProperty = value;
                // Writes the backing field and skips the PropertyName setter, so GetOperationList
                // already sees the new name when it runs.
                _propertyName = _selectedProperty.Key.ToString();
                GetOperationList();
                RaisePropertyChanged(() => PropertyName);
            }
        }

        public ObservableCollection<string> Operations
        {
            get
            {
                return _operations;
            }
            private set
            {
                _operations = value;
                RaisePropertyChanged(() => Operations);
            }
        }

        public ObservableCollection<string> ComboBoxSource
        {
            get
            {
                return _comboBoxSource;
            }
            private set
            {
                _comboBoxSource = value;
                RaisePropertyChanged(() => ComboBoxSource);
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }
        /// <summary>
        /// Plain auto-property: setting it raises no notification on its own, so GetOperationList
        /// raises one after changing it.
        /// </summary>
        public string SelectedOperation { get; set; }

        public SearchGroupProperties Group { get; private set; }
        #endregion

        #region functions
        /// <summary>
        /// Property names are tested first, with exact case-sensitive Equals, for Language,
        /// Country, Scope, ListNumbering, Role and Checked. Only then is the type text in
        /// SelectedProperty.Value tested, and the first match wins. Example: key "Alt" with value
        /// "String" matches nothing and gets the text operations Contains, Doesn't contain, Is and
        /// Is not, with Contains preselected.
        /// </summary>
        private void GetOperationList()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchProperties", "GetOperationList", "Begin");
            // Every call starts from a clean row: the operation and value are cleared and both
            // lists are replaced by new, empty collections. Bindings must pick up the new
            // instances through the notifications raised at the end.
            SelectedOperation = string.Empty;
            _value = string.Empty;
            _operations = new ObservableCollection<string>();
            _comboBoxSource = new ObservableCollection<string>();
            if (_propertyName.Equals("Language"))
            {
                _valueCellTemplate = "ddl";
                _operations.Add("Is");
                _operations.Add("Is not");
                SelectedOperation = "Is";
                _operationCellTemplate = "ComboBox";

                var languageList1 = DocumentFactory.GetDocument().Languages.Values.ToList();
                // Names are sorted with the default string comparer, which is culture-sensitive
                // for strings.
                languageList1.Sort();
                foreach (var language in languageList1)
                {
                    string str = Regex.Replace(language, "([A-Z])", "$0");
                    _comboBoxSource.Add(str);
                }
            }
            else if (_propertyName.Equals("Country"))
            {
                _valueCellTemplate = "ddl";
                _operations.Add("Is");
                _operations.Add("Is not");
                SelectedOperation = "Is";
                _operationCellTemplate = "ComboBox";

                var countryList1 = DocumentFactory.GetDocument().Countries.Values.ToList();
                countryList1.Sort();
                foreach (var country in countryList1)
                {
                    _comboBoxSource.Add(country);
                }
            }
            else if (_propertyName.Equals("Scope"))
            {
                _valueCellTemplate = "ddl";
                _operations.Add("Is");
                _operations.Add("Is not");
                SelectedOperation = "Is";
                _operationCellTemplate = "ComboBox";
                // Scope is the only drop-down case that presets the value, to "None".
                _value = "None";

                // Entries stay in the order the helper returns them; unlike Language and Country,
                // they are not sorted here.
                var scopeList = Utilities.GetEnumResourceList(typeof(TableHeaderScope));
                foreach (var scope in scopeList)
                {
                    _comboBoxSource.Add(scope);
                }

            }
            else if (_propertyName.Equals("ListNumbering"))
            {
                _valueCellTemplate = "ddl";
                _operations.Add("Is");
                _operations.Add("Is not");
                SelectedOperation = "Is";
                _operationCellTemplate = "ComboBox";

                var scopeList = Utilities.GetEnumResourceList(typeof(ListNumbering));

                foreach (var scope in scopeList)
                {
                    _comboBoxSource.Add(scope);
                }

            }
            else if (_propertyName.Equals("Role"))
            {
                _valueCellTemplate = "ddl";
                _operations.Add("Is");
                _operations.Add("Is not");
                SelectedOperation = "Is";
                _operationCellTemplate = "ComboBox";

                var scopeList = Utilities.GetEnumResourceList(typeof(FormRole));

                foreach (var scope in scopeList)
                {
                    _comboBoxSource.Add(scope);
                }

            }
            else if (_propertyName.Equals("Checked"))
            {
                _valueCellTemplate = "ddl";
                _operations.Add("Is");
                _operations.Add("Is not");
                SelectedOperation = "Is";
                _operationCellTemplate = "ComboBox";

                var scopeList = Utilities.GetEnumResourceList(typeof(FormChecked));

                foreach (var scope in scopeList)
                {
                    _comboBoxSource.Add(scope);
                }

            }
            else if (_selectedProperty.Value.Contains("Boolean"))
            {
                _operationCellTemplate = "TextBlock";
                _valueCellTemplate = "rb";
                _operations.Add("Is");
                SelectedOperation = "Is";
                _value = "True";
            }
            else if (_selectedProperty.Value.Contains("Int"))
            {
                _operationCellTemplate = "ComboBox";
                _valueCellTemplate = "txt";
                SelectedOperation = "=";
                _operations.Add("=");
                _operations.Add(">");
                _operations.Add("<");
                _operations.Add(">=");
                _operations.Add("<=");
                _operations.Add("<>");
            }
            else if (_selectedProperty.Value.EndsWith("Tag"))
            {
                _valueCellTemplate = "Search";
                _operations.Add("Is");
                _operations.Add("Is not");
                SelectedOperation = "Is";
                _operationCellTemplate = "ComboBox";

            }
            else
            {
                _operationCellTemplate = "ComboBox";
                _valueCellTemplate = "txt";
                _operations.Add("Contains");
                _operations.Add("Doesn't contain");
                _operations.Add("Is");
                _operations.Add("Is not");
                SelectedOperation = "Contains";
            }
            // All notifications are raised together here, after every field is set, so bound cells
            // re-read the row only once it is complete. Value is included because the branches
            // above wrote _value directly.
            RaisePropertyChanged(() => ComboBoxSource);
            RaisePropertyChanged(() => ValueCellTemplate);
            RaisePropertyChanged(() => OperationCellTemplate);
            RaisePropertyChanged(() => SelectedOperation);
            RaisePropertyChanged(() => Operations);
            RaisePropertyChanged(() => Value);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchProperties", "GetOperationList", "Finish");
        }

        #endregion
    }
}
