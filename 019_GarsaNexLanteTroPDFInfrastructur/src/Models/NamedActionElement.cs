/*
 * Wraps a named-action model element for a property editor, showing its action as a localized
 * label while the model stores the enum name. The getter maps the four page-navigation names from
 * the model to labels from the Enums resources, and the setter maps labels back before writing.
 * Writes happen only while a document is open. Each write records the old and new label with the
 * undo change factory, then raises a change notification.
 */
using CyviDor.Model;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using MonitoredUndo;
using PropertyTools.DataAnnotations;
using System.ComponentModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
    public class NamedActionElement : PDFElement
    {
        #region Private Member Variables

        /// <summary>
        /// Null when the wrapped element is missing or not an INamedAction; the property then reads
        /// as an empty string and ignores writes.
        /// </summary>
        protected INamedAction _modelElement;
        private string _namedAction;

        #endregion Private Member Variables

        #region Constructor(s)

        /// <summary>
        /// With no document open, Create returns null and _modelElement stays null.
        /// </summary>
        public NamedActionElement() : base(NamedActionElement.Create())
        {
            ActionLogger.GetInstance.Log("Infrastructure", "NamedActionElement", "NamedActionElement", "Begin");
            this._modelElement = this.ModelElement as INamedAction;
            ActionLogger.GetInstance.Log("Infrastructure", "NamedActionElement", "NamedActionElement", "Finish");
        }

        public NamedActionElement(IModelElement modelElement) : base(modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "NamedActionElement", "NamedActionElement", "Begin");
            this._modelElement = modelElement as INamedAction;
            ActionLogger.GetInstance.Log("Infrastructure", "NamedActionElement", "NamedActionElement", "Finish");
        }

        #endregion Constructor(s)

        #region Public Properties

        [Browsable(false)]
        public System.Collections.Generic.IList<string> NamedActionList
        {
            get
            {
                // Supplies the editor's choices for NamedAction through ItemsSourceProperty.
                return Utilities.GetEnumResourceList(typeof(NamedAction));
            }
        }

        [ItemsSourceProperty("NamedActionList")]
        [SortIndex(2)]
        public string NamedAction
        {
            get
            {
                string namedAction = string.Empty;
                if (this._modelElement != null)
                {
                    namedAction = this._modelElement.GetNamedAction();
                    // The enum is named through Infrastructure because inside this class
                    // NamedAction alone refers to the property. Stored names other than these four
                    // are returned unchanged.
                    if (namedAction == Infrastructure.NamedAction.FirstPage.ToString())
                    {
                        namedAction = Enums.NamedAction_FirstPage;
                    }
                    else if (namedAction == Infrastructure.NamedAction.LastPage.ToString())
                    {
                        namedAction = Enums.NamedAction_LastPage;
                    }
                    else if (namedAction == Infrastructure.NamedAction.NextPage.ToString())
                    {
                        namedAction = Enums.NamedAction_NextPage;
                    }
                    else if (namedAction == Infrastructure.NamedAction.PrevPage.ToString())
                    {
                        namedAction = Enums.NamedAction_PrevPage;
                    }
                }
                return namedAction;
            }

            set
            {
                // Compares with the mapped label, so setting the label already shown does nothing.
                if (this.NamedAction != value)
                {
                    if (this._modelElement != null && DocumentFactory.GetDocument() != null)
                    {
                        // A value matching none of the four labels leaves this empty, so the model
                        // is given an empty string.
                        string namedAction = string.Empty;
                        if (value == Enums.NamedAction_FirstPage)
                        {
                            namedAction = Infrastructure.NamedAction.FirstPage.ToString();
                        }
                        else if (value == Enums.NamedAction_LastPage)
                        {
                            namedAction = Infrastructure.NamedAction.LastPage.ToString();
                        }
                        else if (value == Enums.NamedAction_NextPage)
                        {
                            namedAction = Infrastructure.NamedAction.NextPage.ToString();
                        }
                        else if (value == Enums.NamedAction_PrevPage)
                        {
                            namedAction = Infrastructure.NamedAction.PrevPage.ToString();
                        }
                        // Undo records the labels, not the stored enum names.
                        DefaultChangeFactory.Current.OnChanging(this, "NamedAction", this.NamedAction, value);
                        this._modelElement.SetNamedAction(namedAction);
                        this.RaisePropertyChanged(() => this.NamedAction);
                    }
                }
            }
        }

        #endregion Public Properties

        #region Create

        /// <summary>
        /// Creates a named action element.
        /// </summary>
        /// <returns></returns>
        public static INamedAction Create()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "NamedActionElement", "Create", "Begin");
            // Returns null without an open document; otherwise the document's model creates the
            // element, and the as cast gives null if it is not an INamedAction.
            if (DocumentFactory.GetDocument() == null)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "NamedActionElement", "Create", "Finish");
                return null;
            }
            var modelDocument = (IModelElement)DocumentFactory.GetDocument().ModelDocument;
            var modelElement = modelDocument.GetModel().Create(ElementType.NamedAction, true) as INamedAction;
            ActionLogger.GetInstance.Log("Infrastructure", "NamedActionElement", "Create", "Finish");
            return modelElement;
        }

        #endregion Create
    }
}
