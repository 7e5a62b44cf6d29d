/*
 * Holds one editable parameter for a view: a label, an untyped value, an optional integer, the
 * choices for a combo box and a type tag. Value, Label and ComboBoxSource raise PropertyChanged on
 * every assignment, even an unchanged one. IntValue validates instead, accepting only null or
 * positive numbers and reporting a rejected number through ErrorMessage.
 */
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System.Collections.ObjectModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class GuiParameter : NotificationObject
    {
        private object _value;
        private int?  _intValue;
        private string _label = string.Empty;
        /// <summary>
        /// Starts as an empty collection, so a binding never sees null unless a caller assigns it.
        /// </summary>
        private ObservableCollection<string> _comboBoxSource = new ObservableCollection<string>();

        public GuiParameter(string label)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "GuiParameter", "GuiParameter", "Begin");
            _label = label;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "GuiParameter", "GuiParameter", "Finish");
        }

        public object Value
        {
            get { return _value; }
            set
            {
                // The notification sits outside the check, so bindings refresh on every
                // assignment.
                if (_value != value)
                {
                    _value = value;
                }
                this.RaisePropertyChanged(() => Value);
            }
        }

        public string Label
        {
            get { return _label; }
            set
            {
                if (_label != value)
                {
                    _label = value;
                }
                this.RaisePropertyChanged(() => Label);
            }
        }

        public ObservableCollection<string> ComboBoxSource
        {
            get
            {
                return _comboBoxSource;
            }
            set
            {
                if (_comboBoxSource != value)
                {
                    _comboBoxSource = value;
                }
                this.RaisePropertyChanged(() => ComboBoxSource);
            }
        }
        public int? IntValue
        {
            get
            {
                return _intValue;
            }
            set
            {
                // A valid input (null or positive) clears any earlier error first, even if it
                // equals the stored value.
                if (ErrorMessage != null && (value > 0 || !value.HasValue))
                {
                    ErrorMessage = null;
                    this.RaisePropertyChanged(() => ErrorMessage);
                }
                if (_intValue != value)
                {
                    // Zero and negative values are rejected: the old value is kept and the
                    // positive-number message is set. For example, with 5 stored, setting -1 keeps
                    // 5 and shows the error, and then setting 3 clears the error and stores 3.
                    if (value > 0 || !value.HasValue)
                    {
                        _intValue = value;
                        this.RaisePropertyChanged(() => IntValue);
                    }
                    else
                    {
                        ErrorMessage = Messages.PositiveNumberMessage;
                        this.RaisePropertyChanged(() => ErrorMessage);
                    }

                }
            }
        }
        /// <summary>
        /// Written only by the IntValue setter; null means the last input was accepted.
        /// </summary>
        public string ErrorMessage { get; private set; }
        public string GuiType { get; set; }
    }
}
