/*
 * Wraps a list structure element and exposes its numbering style, which is read from and written
 * to the tag's extended attributes. A blank stored numbering is shown as the localized "none"
 * value. The setter writes only when an open document and extended attributes are both present.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class ListElement : RoleMappedElement
    {
        IListTagExtendedAttributes _modelElement = null;

        public ListElement(IModelElement modelElement, Interfaces.IStructureElement parent) 
            : base(modelElement, parent)
        {
            // Only tag elements carry list extended attributes. For any other element the field
            // stays null, so ListNumbering reads as empty and ignores writes.
            if (modelElement is CyviDor.Model.ITag)
            {
                _modelElement = (IListTagExtendedAttributes)((IExtensibleModelElement)(ITag)modelElement).GetExtendedAttributes();
            }
        }

        [Browsable(false)]
        public IList<string> ListNumberings
        {
            get 
            {
                return SataLiteResources.Utilities.GetEnumResourceList(typeof(ListNumbering));
            }
        }

        [Category(""), ReadOnly(true)]
        public string ListNumbering
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetListNumbering();
                    // A blank or whitespace-only stored value is shown as the localized "none"
                    // string instead.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        value = SataLiteResources.Enums.ListNumbering_None;
                    }
                }
                return value;
            }
            set
            {
                // The comparison is made with the getter's substituted value, so assigning the
                // "none" string while the stored value is blank makes no model call.
                if (this.ListNumbering != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    _modelElement.SetListNumbering(value);
                    RaisePropertyChanged(() => this.ListNumbering);
                }
            }
        }
    }
}
