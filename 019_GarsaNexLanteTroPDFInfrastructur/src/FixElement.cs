/*
 * Carries one fix for a view. It holds an ID of type FixObjectIds, the GuiParameter list shown for
 * that fix, the object being fixed, user-chosen options and an apply-to-all flag. Its property
 * setters raise no change notification. Callers announce changes explicitly through
 * FixedPropertyChanged with a property name.
 */
using LoggerLibrary;
using Microsoft.Practices.Prism.ViewModel;
using Validation;
using System;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class FixElement : NotificationObject
    {
        private FixObjectIds _id;
        private List<GuiParameter> _guiParameters;
        private object _fixObject;
        private bool _applyChangesToAll;
        /// <summary>
        /// Public as well as the backing field of UserFixOptions, so writes through either reach
        /// the same storage.
        /// </summary>
        public object _userFixOptions;

        public FixObjectIds ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        public List<GuiParameter> GuiParameters
        {
            get
            {
                return _guiParameters;
            }
            set
            {
                _guiParameters = value;
            }
        }
        public object FixObject
        {
            get
            {
                return _fixObject;
            }
            set
            {
                _fixObject = value;
            }
        }
        public bool ApplyChangesToAll
        {
            get
            {
                return _applyChangesToAll;
            }
            set
            {
                _applyChangesToAll = value;
            }
        }
        public object UserFixOptions
        {
            get
            {
                return _userFixOptions;
            }
            set
            {
                _userFixOptions = value;
            }
        }

        /// <summary>
        /// Public field that starts as an empty string rather than null.
        /// </summary>
        public String commandType = string.Empty;

        /// <summary>
        /// Only logs; every property starts as null or false until a caller fills it in.
        /// </summary>
        public FixElement()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FixElement", "FixElement", "Begin");

            ActionLogger.GetInstance.Log("Infrastructure", "FixElement", "FixElement", "Finish");
        }
        /// <summary>
        /// Takes the property name as a plain string, so a misspelled name compiles and notifies
        /// bindings of a property that does not exist.
        /// </summary>
        public void FixedPropertyChanged(string propertyName)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FixElement", "FixedPropertyChanged", "Begin");
            RaisePropertyChanged(propertyName);
            ActionLogger.GetInstance.Log("Infrastructure", "FixElement", "FixedPropertyChanged", "Finish");
        }
    }
}
