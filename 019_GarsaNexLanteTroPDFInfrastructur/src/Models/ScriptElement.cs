/*
 * Wraps a script model element for read-only display in a property editor: ScriptType and Script
 * read straight from the element and have no setters. The element is either made fresh in the open
 * document by Create or passed in. A passed-in element has its script type set to JavaScript.
 */
using CyviDor.Model;
using LoggerLibrary;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
    public class ScriptElement : PDFElement
    {
        #region Private Member Variables

        /// <summary>
        /// Null when the wrapped element is missing or not an IScript.
        /// </summary>
        protected IScript _modelElement;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// With no document open, _modelElement is null here, and reading ScriptType then
        /// returns an empty string.
        /// </summary>
        public ScriptElement() : base(ScriptElement.Create())
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ScriptElement", "ScriptElement", "Begin");
            this._modelElement = this.ModelElement as IScript;
            ActionLogger.GetInstance.Log("Infrastructure", "ScriptElement", "ScriptElement", "Finish");
        }

        public ScriptElement(IModelElement modelElement) : base(modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ScriptElement", "ScriptElement", "Begin");
            this._modelElement = modelElement as IScript;
            // Every element wrapped through this constructor has its script type overwritten with
            // JavaScript, whatever it held before.
            this._modelElement.SetScritpType("JavaScript");
            ActionLogger.GetInstance.Log("Infrastructure", "ScriptElement", "ScriptElement", "Finish");
        }

        #endregion

        #region Public Properties

        [VisibleByAttribute("IsScriptSelected")]
        public string ScriptType
        {
            // Like Script, this getter returns an empty string when there is no model element.
            get { return this._modelElement != null ? this._modelElement.GetScriptType() : string.Empty; }
        }

        [VisibleByAttribute("IsScriptSelected")]
        public string Script
        {
            get
            {
                string script=string.Empty;
                if (this._modelElement != null)
                {
                    script = this._modelElement.GetScript();
                }
                return script;
            }
        }
        #endregion

        #region Create

        /// <summary>
        /// Creates a script element.
        /// </summary>
        /// <returns></returns>
        public static IScript Create()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ScriptElement", "Create", "Begin");
            // Without an open document there is no model, so null is returned; otherwise the as
            // cast gives null if the created element is not an IScript.
            if (DocumentFactory.GetDocument() == null)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "ScriptElement", "Create", "Finish");
                return null;
            }
            var modelDocument = (IModelElement)DocumentFactory.GetDocument().ModelDocument;
            var modelElement = modelDocument.GetModel().Create(ElementType.Script, true) as IScript;
            ActionLogger.GetInstance.Log("Infrastructure", "ScriptElement", "Create", "Finish");
            return modelElement;
        }

        #endregion
    }
}
