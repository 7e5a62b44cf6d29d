/*
 * Wraps a model named-action element so that its action name can be read and set as a string, with
 * the choices taken from an enum-backed resource list. The parameterless constructor creates a new
 * model element through the current document's model and gives it a default action when empty. The
 * other constructor wraps an existing element. ModelUtil creates a role-map entry and appends it
 * to the current document's role map, and it detaches a structure element from its container
 * parent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CyviDor.Model;
using PropertyTools.DataAnnotations;
using static GarsaNex.LanteTro.PDF.Infrastructure.Models.DocumentFactory;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
    public class NamedActionElement : PDFElement
    {
        public NamedActionElement() : base(NamedActionElement.Create())
        {
            // _modelElement is null when Create returned null or ModelElement is not an
            // INamedAction; NamedAction then reads as empty and the setter ignores the default
            // below.
            _modelElement = ModelElement as INamedAction;
            if (string.IsNullOrWhiteSpace(NamedAction))
            {
                NamedAction = GarsaNex.LanteTro.PDF.SataLiteResources.Enums.NamedAction_NextPage;
            }
        }

        public NamedActionElement(IModelElement modelElement)
            : base(modelElement)
        {
            _modelElement = modelElement as INamedAction;
        }

        [Browsable(false)]
        public IList<string> NamedActionList
        {
            get { return GarsaNex.LanteTro.PDF.SataLiteResources.Utilities.GetEnumResourceList(typeof(NamedAction)); }
        }

        [ItemsSourceProperty("NamedActionList")]
        [SortIndex(2)]
        public string NamedAction
        {
            get
            {
                string result = string.Empty;
                if (_modelElement != null)
                {
                    result = _modelElement.GetNamedAction();
                }
                return result;
            }
            set
            {
                // Writes only when the value differs, an element is wrapped and a current document
                // exists; otherwise the assignment is ignored without notification.
                if (NamedAction == value) return;
                if (_modelElement == null) return;
                if (DocumentFactory.GetDocument() == null) return;

                _modelElement.SetNamedAction(value);
                RaisePropertyChanged(() => NamedAction);
            }
        }

        public static INamedAction Create()
        {
            // Returns null when no document is current, and the as cast also yields null if the
            // model creates another type.
            return DocumentFactory.GetDocument() == null ? null : DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.NamedAction, true) as INamedAction;
        }

        protected INamedAction _modelElement;
        private string _namedAction;
    }

    public static class ModelUtil
    {
        public static IEntry CreatEntry()
        {
            // Returns null without creating anything when no document is current; otherwise the
            // new entry is appended to the role map before it is returned.
            if (GetDocument() == null) return null;
            IDoc doc = GetDocument().ModelDocument;
            IEntry entry = (IEntry)doc.GetModel().Create(ElementType.Entry, true);
            doc.GetRoleMap().AppendChildElement(entry);
            return entry;
        }

        public static bool RemoveStructure(Interfaces.IStructureElement iStructureElement)
        {
            bool result = false;
            if (iStructureElement != null && iStructureElement.ModelElement != null)
            {
                IModelElement me = iStructureElement.ModelElement;
                if (me != null && me.GetParent() != null && me.GetParent() is IModelElementContainer)
                {
                    // True only when the container's RemoveChildElement returns non-null; a null
                    // element, null model element or non-container parent gives false.
                    result = ((IModelElementContainer)me.GetParent()).RemoveChildElement(me) != null;
                }
            }
            return result;
        }
    }
}
