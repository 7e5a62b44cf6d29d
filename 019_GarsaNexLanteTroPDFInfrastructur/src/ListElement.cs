/*
 * Lets a property grid view and change a list tag's numbering style. The grid offers localized
 * names of the ListNumbering enum, and the setter converts the chosen name back to its enum member
 * name before storing it on the tag's extended attributes. The getter supplies the 'none' text
 * when nothing is stored. Without list extended attributes the property reads as empty and ignores
 * writes.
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

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// The class presenting List structure element
    /// </summary>
    public class ListElement : RoleMappedElement
    {
        /// <summary>
        /// Null when the model element is not an ITag; all accessors then fall back to empty
        /// results.
        /// </summary>
        private IListTagExtendedAttributes _modelElement;

        public ListElement(IModelElement modelElement, IStructureElement parent)
            : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ListElement", "ListElement", "Begin");

            if (modelElement is ITag)
            {
                _modelElement = (IListTagExtendedAttributes)((ITag)modelElement).GetExtendedAttributes();
            }

            ActionLogger.GetInstance.Log("Infrastructure", "ListElement", "ListElement", "Finish");
        }

        [Browsable(false)]
        public IList<string> ListNumberings
        {
            get
            {
                return Utilities.GetEnumResourceList(typeof(ListNumbering));
            }
        }

        [Category("")]
        [ItemsSourceProperty("ListNumberings")]
        public string ListNumbering
        {
            get
            {
                string listbulletNumbering = string.Empty;

                if (null != _modelElement)
                {
                    // A blank stored value shows as the localized 'none' text. With no extended
                    // attributes the getter returns an empty string instead.
                    listbulletNumbering = _modelElement.GetListNumbering();

                    if (string.IsNullOrWhiteSpace(listbulletNumbering))
                    {
                        listbulletNumbering = Enums.ListNumbering_None;
                    }
                }
                return listbulletNumbering;
            }
            set
            {
                if (ListNumbering != value && null != DocumentFactory.GetDocument() && null != _modelElement)
                {
                    // The chosen localized string is mapped back to its enum name before storing.
                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "ListNumbering", ListNumbering, value);
                    _modelElement.SetListNumbering(ToListNumberingName(value));
                    RaisePropertyChanged(() => ListNumbering);
                }
            }
        }

        /// <summary>
        /// Walks every ListNumbering member name, builds the resource key 'ListNumbering_' plus
        /// that name, and returns the name whose resource text equals the input. Unmatched text is
        /// returned unchanged and stored as given. Example: text equal to the resource for
        /// 'ListNumbering_X' comes back as 'X'.
        /// </summary>
        private static string ToListNumberingName(string text)
        {
            foreach (string name in Enum.GetNames(typeof(ListNumbering)))
            {
                if (text == Enums.ResourceManager.GetString("ListNumbering_" + name))
                {
                    return name;
                }
            }
            return text;
        }
    }
}
