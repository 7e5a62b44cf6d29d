/*
 * Exposes a tagged form field's role, checked state and description as editable properties for a
 * property grid, and reads and writes them through the tag's extended attributes. The model stores
 * enum member names, while the grid shows localized strings. Each getter therefore maps a stored
 * name to its display text, and each setter maps the chosen text back to a name. A setter acts
 * only when the value changes, a document is available and extended attributes exist, and it
 * records the old and new values for undo before writing. Changing the role can clear the checked
 * state, and the description and its flag keep each other in step.
 */
using CyviDor.Model;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Element presenting the structure form
    /// </summary>
    public class FormElement : RoleMappedElement
    {
        /// <summary>
        /// Extended attributes of the tag. It stays null when the model element is not an ITag, so
        /// every getter below returns its empty default and every setter does nothing.
        /// </summary>
        private IFormTagExtendedAttributes _modelElement;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelElement"></param>
        /// <param name="parent"></param>
        public FormElement(IModelElement modelElement, IStructureElement parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "FormElement", "FormElement", "Begin");

            if (modelElement is ITag)
            {
                // A tag given to this class is expected to carry form extended attributes; the
                // explicit cast throws InvalidCastException otherwise.
                _modelElement = (IFormTagExtendedAttributes)((ITag)modelElement).GetExtendedAttributes();
            }

            ActionLogger.GetInstance.Log("Infrastructure", "FormElement", "FormElement", "Finish");

        }

        #region CheckedProperty
        /// <summary>
        /// Gets Dictionary for data in Checked Field
        /// </summary>
        [Browsable(false)]
        public Dictionary<System.Enum, string> CheckedDict
        {
            get
            {
                // Maps each FormChecked member to its resource text. The utility is called again
                // on every access, and CheckedList and Checked both read the mapping through this
                // property.
                return Utilities.GetEnumResourceDictionary(typeof(FormChecked));
            }
        }

        /// <summary>
        /// Gets Dictionary for data in Form Role Field
        /// </summary>
        [Browsable(false)]
        public Dictionary<System.Enum, string> RoleDict
        {
            get
            {
                // The same mapping for FormRole members, used by RoleList, Role and, through Role,
                // IsCheckBoxOrRadioButton.
                return Utilities.GetEnumResourceDictionary(typeof(FormRole));
            }
        }

        /// <summary>
        /// Gets list for data in Checked Field
        /// </summary>
        [Browsable(false)]
        public IList<string> CheckedList
        {
            get
            {
                // Starts as an empty list, so the grid's drop-down gets an empty list rather than
                // null when the dictionary is null or has no entries. Otherwise it holds the
                // display strings in the dictionary's enumeration order.
                var items = new List<string>();
                if (CheckedDict != null && CheckedDict.Count > 0)
                {
                    items = CheckedDict.Values.ToList();
                }
                return items;
            }
        }

        /// <summary>
        /// Gets list for data in Form Role Field
        /// </summary>
        [Browsable(false)]
        public IList<string> RoleList
        {
            get
            {
                // Mirrors CheckedList for roles: an empty list when there are no entries,
                // otherwise the localized role names.
                var items = new List<string>();
                if (RoleDict != null && RoleDict.Count > 0)
                {
                    items = RoleDict.Values.ToList();
                }
                return items;
            }
        }

        /// <summary>
        /// Stores the role information for the form field
        /// </summary>
        [SortIndex(4)]
        [ItemsSourceProperty("RoleList")]
        public string Role
        {
            get
            {
                string role = string.Empty;
                string dataValue = string.Empty;
                if ((null != _modelElement))
                {
                    // The model stores the enum member name, so it is compared with each key's
                    // ToString, and the matching value gives the text shown in the grid.
                    role = _modelElement.GetRole();

                    if (RoleDict.Count > 0)
                    {
                        foreach (var item in RoleDict)
                        {
                            if (role == item.Key.ToString())
                            {
                                dataValue = item.Value.ToString();
                                break;
                            }
                        }
                    }
                }

                // A missing model, an empty dictionary or a stored name that matches no key all
                // fall back to the localized 'none' role text.
                if (string.IsNullOrEmpty(dataValue))
                {
                    dataValue = Enums.FormRole_none;
                }
                return dataValue;
            }
            set
            {
                // Reading Role here runs the whole getter mapping, so a value equal to the current
                // display text is ignored.
                if (Role != value && null != DocumentFactory.GetDocument() && (null != _modelElement))
                {

                    if (RoleDict.Count > 0)
                    {
                        foreach (var item in RoleDict)
                        {
                            // The incoming value is display text. The matching key's name is what
                            // gets recorded for undo and stored, and text that matches no entry
                            // stores nothing.
                            if (value == item.Value)
                            {
                                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Role", Role, item.Key.ToString());
                                _modelElement.SetRole(item.Key.ToString());
                                break;
                            }
                        }
                    }
                    // Raised even when nothing was stored, so bound controls reread the getter.
                    RaisePropertyChanged(() => Role);
                    // Any role other than check box or radio button clears the checked state, and
                    // the enabled state of Checked is then refreshed through
                    // IsCheckBoxOrRadioButton. Example: switching from the check box text to any
                    // other role text sets Checked to empty, and that write goes through the
                    // Checked setter and its own undo recording.
                    if (value != Enums.FormRole_cb && value != Enums.FormRole_rb)
                    {
                        this.Checked = String.Empty;
                        RaisePropertyChanged(() => Checked);
                    }

                    RaisePropertyChanged(() => IsCheckBoxOrRadioButton);
                }
            }
        }


        /// <summary>
        /// Stores the radio button selection state.
        /// </summary>
        [SortIndex(5)]
        [EnableBy("IsCheckBoxOrRadioButton")]
        [ItemsSourceProperty("CheckedList")]
        public string Checked
        {

            get
            {
                string check = string.Empty;
                string dataValue = string.Empty;
                if ((null != _modelElement))
                {
                    // Unlike Role, no default is supplied here. A stored value that matches no
                    // key, or an absent model, yields an empty string.
                    check = _modelElement.GetChecked();

                    if (CheckedDict.Count > 0)
                    {
                        foreach (var item in CheckedDict)
                        {
                            if (check == item.Key.ToString())
                            {
                                dataValue = item.Value.ToString();
                                break;
                            }
                        }
                    }
                }
                return dataValue;
            }
            set
            {
                if (Checked != value && null != DocumentFactory.GetDocument() && (null != _modelElement))
                {
                    if (CheckedDict.Count > 0)
                    {
                        foreach (var item in CheckedDict)
                        {
                            // Only the first dictionary entry can reach the empty-string branch. A
                            // non-empty value that does not match moves on to the next entry,
                            // while an empty value on the first pass records and stores an empty
                            // string and stops.
                            if (value == item.Value)
                            {
                                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Checked", Checked, item.Key.ToString());
                                _modelElement.SetChecked(item.Key.ToString());
                                break;
                            }
                            else if (value == string.Empty)
                            {
                                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Checked", Checked, value);
                                _modelElement.SetChecked(value);
                                break;
                            }
                        }
                    }
                    RaisePropertyChanged(() => Checked);
                }
            }
        }

        [Browsable(false)]
        public bool IsCheckBoxOrRadioButton
        {
            get
            {
                // Compares display text, so it depends on Role returning resource strings. It
                // drives the EnableBy attribute on Checked.
                return (Role == Enums.FormRole_cb) || (Role == Enums.FormRole_rb);
            }
        }
        #endregion

        #region Alt

        /// <summary>
        /// Stores the form Description.used for accessibility purposes.seen during 'Read Out Loud'
        /// </summary>
        [HeaderPlacementAttribute(HeaderPlacement.Above)]
        [HeightAttribute(50)]
        public string Description
        {
            get
            {
                string description = string.Empty;
                if (null != _modelElement)
                {
                    description = _modelElement.GetDescription();
                }
                return description;
            }
            set
            {
                if (Description != value && null != DocumentFactory.GetDocument() && null != _modelElement)
                {
                    // The using block groups the description change, and any flag change it
                    // triggers, under one undo batch named for this property.
                    using (new MonitoredUndo.UndoBatch(this, "Description", false))
                    {
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Description", Description, value);
                        _modelElement.SetDescription(value);
                        // Setting non-blank text turns the flag on; clearing the text leaves the
                        // flag as it is.
                        if (!string.IsNullOrWhiteSpace(value)) HasDescription = true;
                        base.RaisePropertyChanged(() => Description);
                    }
                }
            }
        }


        public bool HasDescription
        {
            get
            {
                bool hasDescription = false;
                if (null != _modelElement)
                {
                    // The flag is stored separately on the model rather than derived from the
                    // text.
                    hasDescription = _modelElement.HasDescription();
                }
                return hasDescription;
            }
            set
            {
                if (HasDescription != value && null != DocumentFactory.GetDocument() && null != _modelElement)
                {
                    using (new MonitoredUndo.UndoBatch(this, "HasDescription", false))
                    {
                        MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "HasDescription", HasDescription, value);
                        _modelElement.SetHasDescription(value);
                        // Turning the flag off also clears the text. That nested Description call
                        // records its own change and does not come back here, because empty text
                        // never sets the flag.
                        if (!value) Description = string.Empty;
                        RaisePropertyChanged(() => HasDescription);
                    }
                }
            }
        }
        #endregion
    }
}
