/*
 * Extends the table cell element with a header scope, read and written through the tag's
 * header-cell extended attributes. It keeps its own attribute field, typed to the header
 * interface, separate from the base class's private field. The constructor gives the tag a random
 * PdfID when it has none. Scope maps an empty model value to the resource string for "None" when
 * read, and maps that string back to empty when written. HasScope reports what the model itself
 * says.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Utilities = GarsaNex.LanteTro.PDF.SataLiteResources.Utilities;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class TableHeaderElement : TableCellElement
    {
        #region Class data

        /// <summary>
        /// The model element
        /// </summary>
        ITableHeaderCellTagExtendedAttributes _modelElement;

        #endregion Class data

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TableHeaderElement"/> class.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        /// <param name="parent">The parent.</param>
        public TableHeaderElement(IModelElement modelElement, IStructureElement parent) : base(modelElement, parent)
        {
            // Same extended attributes as the base class, cast to the header interface so that
            // scope calls are available; the cast throws if they do not implement it.
            if (modelElement is ITag)
            {
                _modelElement =
                    (ITableHeaderCellTagExtendedAttributes) ((ITag) modelElement).GetExtendedAttributes();
            }

            // A header with a missing or empty ID gets a new random one written back to the tag.
            if (string.IsNullOrEmpty(PdfID))
            {
                Guid g = Guid.NewGuid();
                // A GUID's 16 bytes encode to 24 Base64 characters ending in "==", so keeping the
                // first 22 drops only the padding.
                string id = Convert.ToBase64String(g.ToByteArray()).Substring(0, 22);
                // The two non-alphanumeric Base64 characters are swapped, so "ab/c+d" becomes
                // "ab_c-d" and the ID uses only letters, digits, '_' and '-'.
                id = id.Replace("/", "_").Replace("+", "-");
                (modelElement as ITag).SetPdfID(id);
            }
        }

        #endregion Constructors

        #region Public properties

        [Browsable(false)]
        public IList<String> Scopes
        {
            get
            {
                // Rebuilt from the TableHeaderScope enum's resource strings on every get.
                return Utilities.GetEnumResourceList(typeof(TableHeaderScope));
            }
        }

        [ReadOnly(true)]
        [Category("")]
        public String Scope
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetScope();
                    // An empty or whitespace scope is shown as the localized "None" entry. Without
                    // attributes, the getter returns an empty string instead.
                    if (String.IsNullOrWhiteSpace(value))
                    {
                        value = Enums.TableHeaderScope_None;
                    }
                }
                return value;
            }
            set
            {
                if (Scope != value && DocumentFactory.GetDocument() != null && _modelElement != null)
                {
                    // Reverse of the getter's mapping: choosing "None" stores an empty scope in
                    // the model.
                    if (value == Enums.TableHeaderScope_None)
                    {
                        value = String.Empty;
                    }
                    _modelElement.SetScope(value);

                    if (!String.IsNullOrWhiteSpace(value))
                    {
                        HasScope = true;
                    }
                    else
                    {
                        HasScope = false;
                    }
                    RaisePropertyChanged(() => Scope);
                }
            }
        }

        [Category("")]
        public Boolean HasScope
        {
            get
            {
                var hasId = false;
                if (_modelElement != null)
                {
                    // Taken from the model's own check, not derived from the Scope string.
                    hasId = _modelElement.HasScope();
                }
                return hasId;
            }
            set
            {

            }
        }

        #endregion Public properties
    }
}
