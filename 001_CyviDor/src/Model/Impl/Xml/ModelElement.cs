using System;
using System.Collections.Generic;
using System.Xml;
using LoggerLibrary;
using CyviDor.Model.Impl.Common;


namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// An abstract xml implementation of IModelElement
    /// </summary>
    public abstract class ModelElement : XmlElement, IInternalModelElement
    {
        /// <summary>
        /// Every model element stores its sequential ID in this attribute.
        /// </summary>
        public static readonly string ElementIDAttributeName = "id";

        protected object obj = null;
        protected Dictionary<string, string> verificationStatus = null;

        /// <summary>
        /// The model is cast to XmlDocument and becomes the owner document, so every IInternalModel
        /// passed in must be an XmlDocument.
        /// </summary>
        protected ModelElement(String localName, IInternalModel model)
            : base("", localName, "", (XmlDocument)model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "ModelElement", "Begin");

            // While the model is loading, Init is skipped so the attributes come from the parsed
            // XML. Init is a virtual call made from the base constructor, so derived Init
            // overrides run before the derived constructor bodies.
            if (!model.IsLoading())
            {
                Init(model);
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "ModelElement", "Finish");
        }

        public abstract ElementType GetElementType();

        public virtual String GetModelElementTypeName()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetModelElementTypeName", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetModelElementTypeName", "Finish");
            return this.LocalName;
        }

        protected virtual void Init(IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "Init", "Begin");

            // A new element starts with the NONE_STR placeholder, and GetID parses that
            // placeholder until SetID replaces it.
            this.SetAttribute(ElementIDAttributeName, ModelUtil.NONE_STR);

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "Init", "Finish");
        }

        /// <summary>
        /// Gets the element's sequential ID
        /// </summary>
        /// <returns>ID of the element</returns>
        public int GetID()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetID", "Begin");

            // Throws if the attribute holds anything that is not an integer.
            int id = System.Xml.XmlConvert.ToInt32(this.Attributes[ElementIDAttributeName].Value);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetID", "Finish");
            return id;
        }

        /// <summary>
        /// Sets the element's ID.
        /// </summary>
        /// <param name="newID">An int value for the ID</param>
        public virtual void SetID(int newID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetID", "Begin");

            this.Attributes[ElementIDAttributeName].Value = newID.ToString();

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetID", "Finish");
        }

        /// <summary>
        /// Gets the model object that this element belongs to.
        /// </summary>
        /// <returns>IModel type object</returns>
        public IModel GetModel()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetModel", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetModel", "Finish");
            // The owner document is the model, as set in the constructor.
            return (IModel) OwnerDocument;
        }

        /// <summary>
        /// Gets the element's parent
        /// </summary>
        /// <returns>IEnumerableModelType element for the parent</returns>
        public IEnumerableModelElement GetParent()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetParent", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetParent", "Finish");
            // The cast throws InvalidCastException when the parent is the document itself or a
            // plain XmlElement. For a detached element it returns null.
            return (IEnumerableModelElement) ParentNode;
        }

        /// <summary>
        /// Gets the element's next sibling
        /// </summary>
        /// <returns>IModelElement element for the next sibling</returns>
        public IModelElement GetNextSibling()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetNextSibling", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetNextSibling", "Finish");
            // Casts whatever XML node follows, so a non-model sibling such as text or a comment
            // throws here.
            return (IModelElement) NextSibling;
        }

        /// <summary>
        /// Gets the element's previous sibling
        /// </summary>
        /// <returns>IModelElement element for the previous sibling</returns>
        public IModelElement GetPreviousSibling()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetPreviousSibling", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetPreviousSibling", "Finish");
            return (IModelElement) PreviousSibling;
        }

        /// <summary>
        /// Creates a ModelElementInfo type object for this element
        /// </summary>
        /// <returns>The ModelElementInfo type object</returns>
        public ModelElementInfo CreateModelElementInfo()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "CreateModelElementInfo", "Begin");

            ModelElementInfo info = new ModelElementInfo(this);
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "CreateModelElementInfo", "Finish");
            return info;
        }

        /// <summary>
        /// Returns the object associated with this
        /// </summary>
        /// <returns>the associated object</returns>
        public object GetObject()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetObject", "Begin");

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetObject", "Finish");
            return obj;
        }

        /// <summary>
        /// sets the object associated with this
        /// </summary>
        /// <param name="obj">the associated object</param>
        /// <returns>void</returns>
        public void SetObject(object obj)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetObject", "Begin");

            this.obj = obj;

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetObject", "Finish");
        }

        /// <summary>
        /// Gets verification status
        /// </summary>
        /// <returns>verification status</returns>
        public string GetVerificationStatus(string validatorId)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetVerificationStatus", "Begin");

            string status = null;
            // Returns null when no status was ever set or when nothing is stored for this
            // validator.
            if (verificationStatus != null && verificationStatus.ContainsKey(validatorId)) status = verificationStatus[validatorId];

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetVerificationStatus", "Finish");
            return status;
        }

        /// <summary>
        /// Sets verification status
        /// </summary>
        /// <param name="verificationStatus">the new verification status</param>
        public void SetVerificationStatus(string validatorId, string verificationStatus)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetVerificationStatus", "Begin");

            // A null or whitespace validator ID clears the statuses of all validators at once.
            if (String.IsNullOrWhiteSpace(validatorId))
            {
                this.verificationStatus = null;
            }
            else
            {
                if (this.verificationStatus == null) this.verificationStatus = new Dictionary<string, string>();
                // A null or whitespace status removes the entry for this validator only, and the
                // dictionary itself stays.
                if (!String.IsNullOrWhiteSpace(verificationStatus)) this.verificationStatus[validatorId] = verificationStatus; else this.verificationStatus.Remove(validatorId);
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetVerificationStatus", "Finish");
        }
    }
}
