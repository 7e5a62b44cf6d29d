/*
 * Presents the form-specific attributes of a structure tag as properties for a property grid. The
 * constructor takes the tag's extended attributes, and every getter falls back to a default when
 * that object is missing. Role and Checked keep enum member names in the model but show localized
 * text, translating in both directions through dictionaries built from the FormRole and
 * FormChecked resources. Changing Role can clear Checked, and it raises notifications for Role,
 * Checked and IsCheckBoxOrRadioButton so that dependent bindings refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces.ElementsTreeView;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{    
    public class FormElement : RoleMappedElement
    {
        private IFormTagExtendedAttributes _modelElement;

        public FormElement(IModelElement modelElement, IStructureElement parent) : base(modelElement, parent)
        {
            // For a non-tag element _modelElement stays null and each property returns its empty
            // or false default. The explicit cast throws if a tag's extended attributes are not
            // form attributes.
            if (modelElement is ITag)
            {
                _modelElement = (IFormTagExtendedAttributes)((ITag)modelElement).GetExtendedAttributes();
            }
        }


        #region Name Table Enums Properties
        /// <summary>
        /// Gets the Checked dictionary.
        /// </summary>
        /// <value>
        /// The Checked dictionary.
        /// </value>
        [Browsable(false)]
        public Dictionary<Enum, string> CheckedDict
        {
            // The resource utility rebuilds this dictionary on every access, keyed by FormChecked
            // values.
            get
            {
                return SataLiteResources.Utilities.GetEnumResourceDictionary(typeof(FormChecked));
            }
        }
        [Browsable(false)]
        public Dictionary<Enum, string> RoleDict
        {
            get
            {
                return SataLiteResources.Utilities.GetEnumResourceDictionary(typeof(FormRole));
            }
        }
        [Browsable(false)]
        public IList<string> CheckedList
        {
            get
            {
                // Returns an empty list, not null, when the dictionary is null or empty.
                var _CheckedList = new List<string>();
                if (CheckedDict != null && CheckedDict.Count > 0)
                {
                    _CheckedList = CheckedDict.Values.ToList();
                }
                return _CheckedList;
            }
        }
        [Browsable(false)]
        public IList<string> RoleList
        {
            get
            {
                var _RoleList = new List<string>();
                if (RoleDict != null && RoleDict.Count > 0)
                {
                    _RoleList = RoleDict.Values.ToList();
                }
                return _RoleList;
            }
        }
        [SortIndex(4),ReadOnlyAttribute(true)]
        public string Role
        {
            get
            {
                var _role = string.Empty;
                var retVal = string.Empty;
                // The model holds an enum member name. The loop compares it with each key's
                // ToString and returns that entry's localized text.
                if (_modelElement != null)
                {
                    _role = _modelElement.GetRole();
                    if (RoleDict.Count > 0)
                    {
                        foreach (var keyValue in RoleDict)
                        {
                            if (_role == keyValue.Key.ToString())
                            {
                                retVal = keyValue.Value.ToString();
                                break;
                            }
                        }
                    }
                }

                // A missing model, an empty stored role and an unknown name all show as the
                // FormRole_none text.
                if (string.IsNullOrEmpty(retVal))
                {
                    retVal = SataLiteResources.Enums.FormRole_none;
                }

                return retVal;
            }
            set
            {
                // The write is skipped when the value is unchanged, no document is open, or there
                // is no form attribute object.
                if (Role != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    // This is a reverse lookup: the display text picks the entry, and that entry's
                    // key name is what gets stored. Text that matches no entry writes nothing, yet
                    // the notifications below still fire.
                    if (RoleDict.Count > 0)
                    {
                        foreach (var keyValue in RoleDict)
                        {
                            if (value == keyValue.Value)
                            {
                                _modelElement.SetRole(keyValue.Key.ToString());
                                break;
                            }
                        }
                    }
                    
                    RaisePropertyChanged(() => Role);
                    // Any role other than checkbox or radio button clears Checked, so a checked
                    // state does not outlive the role that uses it.
                    if(value != SataLiteResources.Enums.FormRole_cb && value != SataLiteResources.Enums.FormRole_rb)
                    {
                        Checked = string.Empty;
                        RaisePropertyChanged(() => Checked);
                    }
                    // IsCheckBoxOrRadioButton is computed from Role, so it needs its own
                    // notification.
                    RaisePropertyChanged(() => IsCheckBoxOrRadioButton);
                }
            }
        }
        
        
        [SortIndex(5),ReadOnlyAttribute(true)]
        public string Checked 
        {
            get
            {
                var _checked = string.Empty;
                var retVal = string.Empty;
                // Uses the same translation as Role, but an unmatched or missing value yields an
                // empty string rather than a default text.
                if (_modelElement != null)
                {
                    _checked = _modelElement.GetChecked();
                    if (CheckedDict.Count > 0)
                    {
                        foreach (var keyValue in CheckedDict)
                        {
                            if (_checked == keyValue.Key.ToString())
                            {
                                retVal = keyValue.Value.ToString();
                                break;
                            }
                        }
                    }
                }
                
                return retVal;
            }
            set
            {
                // Guarded like Role. A value equal to a display text stores that entry's key name,
                // and an empty string clears the stored state.
                if (Checked != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    if (CheckedDict.Count > 0)
                    {
                        foreach (var keyValue in CheckedDict)
                        {
                            if (value == keyValue.Value)
                            {
                                _modelElement.SetChecked(keyValue.Key.ToString());
                                break;
                            }
                            else if (value == String.Empty)
                            {
                                _modelElement.SetChecked(value);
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
            // Compares localized display text, so the result depends on Role's lookup succeeding;
            // the none fallback counts as false.
            get
            {
                return Role == SataLiteResources.Enums.FormRole_cb || Role == SataLiteResources.Enums.FormRole_rb;
            }
        }
        
        [ReadOnlyAttribute(true), HeaderPlacementAttribute(PropertyTools.DataAnnotations.HeaderPlacement.Combined), Height(50)]
        public string Description
        {
            get
            {
                var _description = string.Empty;
                if (_modelElement != null)
                {
                    _description = _modelElement.GetDescription();
                }

                return _description;
            }
            set
            {
                // Writes the model first and then notifies; whitespace-only text is still stored.
                if (Description != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    _modelElement.SetDescription(value);
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        HasDescription = true;
                    }                    
                    
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        
        public bool HasDescription
        {
            // Reads the flag from the model on every get, so it shows what the model reports after
            // SetDescription.
            get
            {
                var _hasDescription = false;
                if (_modelElement != null)
                {
                    _hasDescription = _modelElement.HasDescription();
                }

                return _hasDescription;
            }
            set { }
        }


        #endregion Name Table Enums Properties

    }
}
