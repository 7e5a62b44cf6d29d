/*
 * Builds one wizard step's input form at run time from a list of GUI element descriptions. Each
 * description becomes a label and an editor control in a two-column WPF Grid, and a GuiParameter
 * holds the value the user enters. Reading RootGrid triggers the build: CreateControlsUsingObjects
 * walks the elements, calls CreateUserInterface to place each label and move the row or column,
 * then calls a Create* helper for the editor and binds it to the parameter. Parameter change
 * events go to guiParameter_PropertyChanged, which may switch the parent wizard to current values
 * and asks the fix element to re-check validity. IsValid needs every parameter to hold a value,
 * then publishes the list to FixElement.GuiParameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.FixedWizard {
    /// <summary>
    /// A wizard step whose controls are generated from FixObjectGUIElement descriptions rather than
    /// declared in markup; the base class receives the FixElement that the collected parameters are
    /// written back to.
    /// </summary>
    public class FixObjectGuiElementsViewModel : FixedWizardViewModelBase {
        /// <summary>
        /// Step number used by DisplayName; for example, 3 gives the UI.Step resource text followed
        /// by " 3".
        /// </summary>
        private int _pageCounter;
        /// <summary>
        /// Element descriptions, read in order to build the rows; the change handler also searches
        /// them by Label to find an element's DefaultValue.
        /// </summary>
        private List<Remediation.FixObjectGUIElement> _fixObjectGuiElements;
        /// <summary>
        /// Parent wizard model; its apply-changes flags decide whether an edit sets
        /// UseCurrentValues.
        /// </summary>
        private FixedWizardViewModel _fixModel;
        /// <summary>
        /// Created on the first RootGrid read and reused after that. The Create* helpers search its
        /// Children to find each editor's label, so the label must be added before its editor is
        /// created.
        /// </summary>
        private Grid rootGrid;
        /// <summary>
        /// One GuiParameter per element, in element order; filled during the build and copied into
        /// FixElement.GuiParameters.
        /// </summary>
        private ObservableCollection<GuiParameter> _values;
        /// <summary>
        /// Only stores the inputs and creates an empty parameter collection; no controls exist
        /// until RootGrid is first read.
        /// </summary>
        public FixObjectGuiElementsViewModel(List<Remediation.FixObjectGUIElement> fixObjectGuiElements, FixElement element, int pageCounter, FixedWizardViewModel fixModel) : base(element) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "base", "Begin");
            _fixModel = fixModel;
            _fixObjectGuiElements = fixObjectGuiElements;
            this._values = new ObservableCollection<GuiParameter>();
            _pageCounter = pageCounter;
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "base", "Finish");
        }

        public override string DisplayName {
            get { return UI.Step + " " + _pageCounter; }
        }

        /// <summary>
        /// CreateControlsUsingObjects assigns rootGrid, so the first read builds the grid and every
        /// later read returns that same instance.
        /// </summary>
        public Grid RootGrid {
            get {
                if (rootGrid == null) {
                    return CreateControlsUsingObjects();
                }
                else {
                    return rootGrid;
                }
            }
        }
        /// <summary>
        /// The setter raises a change notification, so bindings to Values refresh when the whole
        /// collection is replaced.
        /// </summary>
        public ObservableCollection<GuiParameter> Values {
            get { return _values; }
            set {
                this._values = value;
                RaisePropertyChanged(() => Values);
            }
        }

        /// <summary>
        /// Lays out one element per pass. A text field at row 0 puts its label in row 0, moves row
        /// to 1, places the box in row 1 across both columns and leaves row at 2. A non-negative
        /// integer at row 0 puts its label in row 0, column 0 and the spinner in row 0, column 1,
        /// leaving row at 1.
        /// </summary>
        private Grid CreateControlsUsingObjects() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateControlsUsingObjects", "Begin");
            rootGrid = new Grid();
            int row = 0;
            int column = 0;

            // Column 0 is sized to the label text; column 1 is the only star column, so it takes
            // all the remaining width whatever its weight.
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            foreach (Remediation.FixObjectGUIElement item in _fixObjectGuiElements) {
                // Each element starts in column 0; CreateUserInterface may move it to column 1 for
                // the inline layouts.
                column = 0;
                CreateUserInterface(ref row, ref column, item);

                // The parameter is keyed by the element's Label, which the change handler uses to
                // find the element again.
                GuiParameter parameter = new GuiParameter(item.Label);
                _values.Add(parameter);
                Control control = null;

                // Integer kinds convert the default through its string form, and text that does
                // not parse, such as "abc", gives IntValue 0 instead of an exception. Other kinds
                // keep the default object unchanged. With no default, Value and IntValue are left
                // as the parameter created them.
                if (item.DefaultValue != null) {
                    if (item.GUIType == Remediation.GUIElementType.GUI_ELEMENT_NON_NEGATIVE_INTEGER || item.GUIType == Remediation.GUIElementType.GUI_ELEMENT_SPINNER) {
                        int i = 0;
                        if (!int.TryParse(item.DefaultValue.ToString(), out i)) {
                            parameter.IntValue = 0;
                        }
                        else {
                            parameter.IntValue = i;
                        }

                    }
                    else {
                        parameter.Value = item.DefaultValue;
                    }
                }

                // A shared binding to Value that updates on every keystroke, used by both text box
                // kinds. Each control's DataContext is set to its own parameter, so this relative
                // path resolves against that parameter.
                Binding bindingTb = new Binding {UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Path = new PropertyPath("Value")};
               
                switch (item.GUIType) {
                    // The non-negative integer spinner keeps the 0 to int.MaxValue range that
                    // CreateSpinControl sets.
                    case Remediation.GUIElementType.GUI_ELEMENT_NON_NEGATIVE_INTEGER:
                        control = CreateSpinControl(row, column, item);
                        control.DataContext = parameter;
                        control.SetBinding(PropertyTools.Wpf.SpinControl.ValueProperty, "IntValue");
                        parameter.GuiType = "int";
                        break;
                    // The general spinner replaces the default range with the element's own
                    // MinValue and MaxValue.
                    case Remediation.GUIElementType.GUI_ELEMENT_SPINNER:
                        control = CreateSpinControl(row, column, item);
                        PropertyTools.Wpf.SpinControl s = (PropertyTools.Wpf.SpinControl) control;
                        s.Maximum = item.MaxValue;
                        s.Minimum = item.MinValue;
                        control.DataContext = parameter;
                        control.SetBinding(PropertyTools.Wpf.SpinControl.ValueProperty, "IntValue");
                        parameter.GuiType = "int";
                        break;
                    case Remediation.GUIElementType.GUI_ELEMENT_TEXT_FIELD:
                        control = CreateTextBox(row, column, item);
                        control.DataContext = parameter;
                        control.SetBinding(TextBox.TextProperty, bindingTb);
                        break;
                    case Remediation.GUIElementType.GUI_ELEMENT_TEXT_AREA:
                        control = CreateMultiLineTextBox(row, column, item);
                        control.DataContext = parameter;
                        control.SetBinding(TextBox.TextProperty, bindingTb);
                        break;
                    // The item list is chosen by GuiDropDownType; a type not named here leaves
                    // ComboBoxSource unset, so the drop-down has no items.
                    case Remediation.GUIElementType.GUI_ELEMENT_DROP_DOWN:
                        control = CreateComboBox(row, column, item);
                        switch (item.GuiDropDownType) {
                            case Remediation.DropDownType.LANGUAGE:
                                parameter.ComboBoxSource = GetLanguagesList();
                                break;
                            case Remediation.DropDownType.COUNTRY:
                                parameter.ComboBoxSource = GetCountriesList();
                                break;
                            case Remediation.DropDownType.SCOPE:
                                parameter.ComboBoxSource = GetScopesList();
                                // A scope drop-down with no usable default falls back to "None",
                                // so a selection exists and IsValid's non-blank check passes.
                                if (parameter.Value == null || String.IsNullOrWhiteSpace(parameter.Value.ToString())) {
                                    parameter.Value = "None";
                                }
                                break;
                            case Remediation.DropDownType.LISTNUMBERING:
                                parameter.ComboBoxSource = GetListNumberingList();
                                break;
                            case Remediation.DropDownType.TAG_TYPE:
                                parameter.ComboBoxSource = GetTagTypeList();
                                break;
                            case Remediation.DropDownType.ROLE:
                                parameter.ComboBoxSource = GetRoleList();
                                break;
                            case Remediation.DropDownType.CHECKED:
                                parameter.ComboBoxSource = GetCheckedList();
                                break;
                            case Remediation.DropDownType.YESNO:
                                parameter.ComboBoxSource = GetYESNO();
                                break;
                        }
                        control.DataContext = parameter;
                        // SelectedItem is bound to Value, so the chosen string becomes the
                        // parameter's value, and the items come from the parameter's
                        // ComboBoxSource.
                        control.SetBinding(Selector.SelectedItemProperty, "Value");
                        control.SetBinding(ItemsControl.ItemsSourceProperty, "ComboBoxSource");
                        break;
                    case Remediation.GUIElementType.GUI_ELEMENT_CHECKBOX:
                        control = CreateCheckBox(row, column, item);
                        control.DataContext = parameter;
                        // IsChecked is bound to Value, so the check state is stored in the
                        // parameter's Value.
                        control.SetBinding(ToggleButton.IsCheckedProperty, "Value");
                        break;
                }

                // Row only advances after an editor is placed. A GUIType not handled above leaves
                // control null, so the next element's label takes the same row index.
                if (control != null) {
                    rootGrid.Children.Add(control);
                    row++;
                }
                // Removing the handler before adding it keeps a single subscription per parameter,
                // even if it was already attached.
                parameter.PropertyChanged -= guiParameter_PropertyChanged;
                parameter.PropertyChanged += guiParameter_PropertyChanged;
            }
            // Once every control exists, validity is re-checked and the parameter list is
            // published to the FixElement, before any edit has been made.
            FixElement.FixedPropertyChanged("IsValid");
            FixElement.GuiParameters = _values.ToList();
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateControlsUsingObjects", "Finish");
            return rootGrid;
        }

        /// <summary>
        /// Adds a grid row and the element's label. Non-negative integer and checkbox elements are
        /// inline: column moves to 1 and the editor shares the label's row. All other kinds, the
        /// general spinner included, are stacked: a second row is added and row advances, so the
        /// editor sits below the label.
        /// </summary>
        private void CreateUserInterface(ref int row, ref int column, Remediation.FixObjectGUIElement item) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateUserInterface", "Begin");
            
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            //Textblock
            TextBlock textBlock = CreateTextBlock(item.Label, row, column);
            rootGrid.Children.Add(textBlock);

            if (item.GUIType == Remediation.GUIElementType.GUI_ELEMENT_NON_NEGATIVE_INTEGER || item.GUIType == Remediation.GUIElementType.GUI_ELEMENT_CHECKBOX) {
                column++;
            }

            else {
                rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                row++;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateUserInterface", "Finish");
        }

        /// <summary>
        /// Reacts to edits in any generated control. Value and IntValue changes may update the
        /// wizard and always trigger a validity check; ErrorMessage changes are only logged; other
        /// property names do nothing.
        /// </summary>
        void guiParameter_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "guiParameter_PropertyChanged", "Begin");
            if (e.PropertyName == "Value" || e.PropertyName == "IntValue") {
                GuiParameter param = sender as GuiParameter;
                // The element is found by its Label. If the parameter's Value is not the same
                // object as that element's DefaultValue, and the wizard's apply-changes option is
                // both checked and visible, the wizard is told to use the current values.
                if (_fixObjectGuiElements.FirstOrDefault(t => t.Label == param.Label).DefaultValue != param.Value && _fixModel.ApplyChangesChecked && _fixModel.ApplyChangesVisability) {
                    _fixModel.UseCurrentValues = true;
                }
                FixElement.FixedPropertyChanged("IsValid");
            }
            else if (e.PropertyName == "ErrorMessage") {
                // Error messages are written to the log as warnings and do not trigger a validity
                // check.
                LogManager.WriteMessage(((GuiParameter) sender).ErrorMessage, EventLogEntryType.Warning, true, false);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "guiParameter_PropertyChanged", "Finish");
        }
        private TextBlock CreateTextBlock(string text, int row, int column) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateTextBlock", "Begin");
            // The label text gets a trailing colon, and the name is built from the row, so row 2
            // gives "lbl2". No column is set, so the label stays in column 0.
            TextBlock textBlock = new TextBlock() {Text = text + ":", Name = "lbl" + row};
            Grid.SetRow(textBlock, row);
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateTextBlock", "Finish");
            return textBlock;
        }

        /// <summary>
        /// The spinner hosts its own TextBox bound to IntValue, so typed text goes through the
        /// TextChanged check below. The label is found in the same row, one column to the left,
        /// or one row above in the same column when the layout is stacked.
        /// First() throws if no element sits there, so the label must already be in the grid.
        /// </summary>
        private PropertyTools.Wpf.SpinControl CreateSpinControl(int row, int column, Remediation.FixObjectGUIElement element) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateSpinControl", "Begin");
            // Defaults allow any non-negative int; the general spinner narrows this range after
            // creation. "N" is the standard numeric format string.
            PropertyTools.Wpf.SpinControl pspin = new PropertyTools.Wpf.SpinControl() {
                HorizontalAlignment = HorizontalAlignment.Left,
                Height = 25,
                Width = 50,
                Maximum = int.MaxValue,
                Minimum = 0,
                ContentStringFormat = "N"
            };

            UIElement label = rootGrid.Children.Cast<UIElement>().First(e => column > 0
                ? Grid.GetRow(e) == row && Grid.GetColumn(e) == (column - 1)
                : Grid.GetRow(e) == (row - 1) && Grid.GetColumn(e) == column);
            AutomationProperties.SetLabeledBy(pspin, label);

            Grid.SetRow(pspin, row);
            Grid.SetColumn(pspin, column);

            // This inner text box is what the user types into. Its binding resolves against the
            // spinner's DataContext, which the caller sets to the parameter after this method
            // returns.
            TextBox box = new TextBox();
            Binding binding = new Binding {UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Path = new PropertyPath("IntValue")};
           
            box.SetBinding(TextBox.TextProperty, binding);
            box.TextChanged += TextChanged;
            box.BorderThickness = new Thickness(0);
            box.HorizontalContentAlignment = HorizontalAlignment.Left;
           
            if (element.IsReadOnly) {
                box.IsReadOnly = true;
            }
            pspin.Content = box;
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateSpinControl", "Finish");
            return pspin;
        }


        /// <summary>
        /// A single-line editor placed under its label, which is found one row up in the same
        /// column. It spans both columns, so it uses the full width.
        /// </summary>
        private TextBox CreateTextBox(int row, int column, Remediation.FixObjectGUIElement element) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateTextBox", "Begin");
            TextBox textbox = new TextBox {
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            UIElement label = rootGrid.Children.Cast<UIElement>().First(e => Grid.GetRow(e) == (row - 1) && Grid.GetColumn(e) == column);
            AutomationProperties.SetLabeledBy(textbox, label);

            Grid.SetRow(textbox, row);
            Grid.SetColumn(textbox, column);
            Grid.SetColumnSpan(textbox, 2);
            if (element.IsReadOnly) {
                textbox.IsReadOnly = true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateTextBox", "Finish");
            return textbox;
        }

        /// <summary>
        /// Shift+Enter appends a line break at the end of the text, not at the caret position.
        /// </summary>
        private void tb_KeyDown(object sender, KeyEventArgs e) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "tb_KeyDown", "Begin");
            TextBox tb = sender as TextBox;
            if (e.Key == Key.Return && Keyboard.Modifiers == ModifierKeys.Shift) {
                tb.Text += Environment.NewLine;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "tb_KeyDown", "Finish");
        }

        /// <summary>
        /// Like the single-line box, it sits under its label and spans both columns, but it has a
        /// fixed height of 60 with wrapping, a vertical scrollbar only when needed, and
        /// AcceptsReturn, so Enter inserts line breaks.
        /// </summary>
        private TextBox CreateMultiLineTextBox(int row, int column, Remediation.FixObjectGUIElement element) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateMultiLineTextBox", "Begin");
            TextBox textbox = new TextBox {
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            UIElement label = rootGrid.Children.Cast<UIElement>().First(e => Grid.GetRow(e) == (row - 1) && Grid.GetColumn(e) == column);
            AutomationProperties.SetLabeledBy(textbox, label);

            Grid.SetRow(textbox, row);
            Grid.SetColumn(textbox, column);
            Grid.SetColumnSpan(textbox, 2);
            textbox.TextWrapping = TextWrapping.Wrap;
            textbox.Height = 60;
            textbox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            textbox.AcceptsReturn = true;
            if (element.IsReadOnly) {
                textbox.IsReadOnly = true;
            }
            textbox.KeyDown += tb_KeyDown;
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateMultiLineTextBox", "Finish");
            return textbox;
        }

        /// <summary>
        /// Placed under its label and spanning both columns. In WPF, IsReadOnly on a ComboBox only
        /// blocks typed text when the box is editable; choosing from the list is not affected.
        /// </summary>
        private ComboBox CreateComboBox(int row, int column, Remediation.FixObjectGUIElement element) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateComboBox", "Begin");
            ComboBox comboBox = new ComboBox {
                HorizontalAlignment = HorizontalAlignment.Stretch
            };

            UIElement label = rootGrid.Children.Cast<UIElement>().First(e => Grid.GetRow(e) == (row - 1) && Grid.GetColumn(e) == column);
            AutomationProperties.SetLabeledBy(comboBox, label);

            Grid.SetRow(comboBox, row);
            Grid.SetColumn(comboBox, column);
            Grid.SetColumnSpan(comboBox, 2);
            if (element.IsReadOnly) {
                comboBox.IsReadOnly = true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateComboBox", "Finish");
            return comboBox;
        }

        /// <summary>
        /// No label lookup is done for the checkbox. A read-only element is disabled rather than
        /// marked read-only, because CheckBox has no IsReadOnly property.
        /// </summary>
        private CheckBox CreateCheckBox(int row, int column, Remediation.FixObjectGUIElement element) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateCheckBox", "Begin");
            CheckBox checkBox = new CheckBox {
                HorizontalAlignment = HorizontalAlignment.Left
            };

            Grid.SetRow(checkBox, row);
            Grid.SetColumn(checkBox, column);
            if (element.IsReadOnly) {
                checkBox.IsEnabled = false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "CreateCheckBox", "Finish");
            return checkBox;
        }
        /// <summary>
        /// The values of the current document's Languages dictionary, sorted with the default
        /// string ordering.
        /// </summary>
        private ObservableCollection<string> GetLanguagesList() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetLanguagesList", "Begin");
            ObservableCollection<string> coll = new ObservableCollection<string>();
            List<string> Keys = DocumentFactory.GetDocument().Languages.Values.ToList();
            Keys.Sort();
            foreach (string l in Keys) {
                string value = System.Text.RegularExpressions.Regex.Replace(l, "([A-Z])", "$0");
                coll.Add(value);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetLanguagesList", "Finish");
            return coll;
        }
        /// <summary>
        /// The values of the current document's Countries dictionary, sorted before they are
        /// wrapped in the collection.
        /// </summary>
        private ObservableCollection<string> GetCountriesList() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetCountriesList", "Begin");
            List<string> Keys = DocumentFactory.GetDocument().Countries.Values.ToList();
            Keys.Sort();

            ObservableCollection<string> coll = new ObservableCollection<string>(Keys);
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetCountriesList", "Finish");
            return coll;
        }

        /// <summary>
        /// The display strings for each TableHeaderScope member, as returned by the resource
        /// helper; the list-numbering, checked, yes/no and role lists below are built the same way
        /// from their own enum types.
        /// </summary>
        private ObservableCollection<string> GetScopesList() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetScopesList", "Begin");
            
            ObservableCollection<string> coll = new ObservableCollection<string>(
                SataLiteResources.Utilities.GetEnumResourceList(typeof(TableHeaderScope)));
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetScopesList", "Finish");
            return coll;
        }

        private ObservableCollection<string> GetListNumberingList() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetListNumberingList", "Begin");
            
            ObservableCollection<string> coll = new ObservableCollection<string>(
                SataLiteResources.Utilities.GetEnumResourceList(typeof(ListNumbering)));
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetListNumberingList", "Finish");
            return coll;
        }

        /// <summary>
        /// Tag types come from the current document rather than from an enum.
        /// </summary>
        private ObservableCollection<string> GetTagTypeList() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetTagTypeList", "Begin");
            ObservableCollection<string> coll = new ObservableCollection<string>(DocumentFactory.GetDocument().GetDocumentTagType());
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetTagTypeList", "Finish");
            return coll;
        }

        private ObservableCollection<string> GetCheckedList() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetCheckedList", "Begin");
            
            ObservableCollection<string> coll = new ObservableCollection<string>(
                SataLiteResources.Utilities.GetEnumResourceList(typeof(FormChecked)));
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetCheckedList", "Finish");
            return coll;
        }

        private ObservableCollection<string> GetYESNO() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetYESNO", "Begin");
            
            ObservableCollection<string> coll = new ObservableCollection<string>(
                SataLiteResources.Utilities.GetEnumResourceList(typeof(YESNO)));
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetYESNO", "Finish");
            return coll;
        }

        private ObservableCollection<string> GetRoleList() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetRoleList", "Begin");
            
            ObservableCollection<string> coll = new ObservableCollection<string>(
                SataLiteResources.Utilities.GetEnumResourceList(typeof(FormRole)));
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "GetRoleList", "Finish");
            return coll;
        }

        /// <summary>
        /// Checks text typed into a spinner's inner box. Anything that does not parse to a nonzero
        /// int clears the box and re-checks validity; "0", "abc" and blank all parse to 0. A
        /// message is logged only when the text was not blank. "12" or "-5" parse to nonzero values
        /// and are left as typed.
        /// </summary>
        private void TextChanged(object sender, TextChangedEventArgs e) {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "TextChanged", "Begin");
            TextBox tb = sender as TextBox;
            int value;
            int.TryParse(tb.Text, out value);
            if (value == 0) {
                if (!string.IsNullOrWhiteSpace(tb.Text)) {
                    LogManager.WriteMessage(Messages.PositiveNumberMessage, EventLogEntryType.Information, true, false);
                }
                tb.Text = null;
                FixElement.FixedPropertyChanged("IsValid");
                e.Handled = false;
            }
            else {
                e.Handled = true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "TextChanged", "Finish");
        }

        /// <summary>
        /// Fails for a null or empty parameter list. Otherwise each parameter must have a non-blank
        /// Value or a non-null IntValue, and the first one that has neither stops the loop with
        /// false.
        /// </summary>
        internal override bool IsValid() {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "IsValid", "Begin");
            bool isValid = true;
            if (this.Values != null && this.Values.Count > 0) {
                foreach (GuiParameter parameter in Values) {
                    if ((parameter.Value != null && !String.IsNullOrWhiteSpace(parameter.Value.ToString())) ||
                        parameter.IntValue != null) {
                        isValid = true;
                    }
                    else {
                        isValid = false;
                        break;
                    }
                }
                // On success, FixElement.GuiParameters is replaced with a copy of the current
                // parameters.
                if (isValid) {
                    foreach (GuiParameter guiParameter in Values) {
                        FixElement.GuiParameters = _values.ToList();
                    }
                }
            }
            else {
                isValid = false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsViewModel", "IsValid", "Finish");
            return isValid;
        }

        /// <summary>
        /// The finalizer detaches this model's handler from each parameter and drops the references
        /// to the element list and the wizard model.
        /// </summary>
        ~FixObjectGuiElementsViewModel() {
            foreach (GuiParameter value in Values) {
                value.PropertyChanged -= this.guiParameter_PropertyChanged;
            }
            this._fixObjectGuiElements = null;
            this._fixModel = null;
        }


    }
}
