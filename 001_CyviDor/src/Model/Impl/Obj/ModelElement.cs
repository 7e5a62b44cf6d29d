/*
 * Base class for nodes of the document model: it holds a type name, the owning model, a parent, a
 * numeric id, an arbitrary attached object and per-validator verification status strings. Sibling
 * lookups go through the parent, asking it for this element's index and then for the child at one
 * position either side. The constructor calls the virtual Init only when a model is given and that
 * model is not loading. Members log Begin and Finish entries through ActionLogger around their
 * work.
 */
using System.Collections.Generic;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Obj{
	public abstract class ModelElement : IInternalModelElement{
		public static readonly string ElementIDAttributeName="id";

		protected string localName;
        
		protected IInternalModel model;
		
		protected IEnumerableModelElement parent;
		
        /// <summary>
        /// -1 until SetID assigns a value.
        /// </summary>
        protected int id = -1;
		
		/// <summary>
		/// Opaque payload, stored and returned as is by SetObject and GetObject.
		/// </summary>
		protected object obj;
		
		/// <summary>
		/// Maps validator id to status text; stays null until the first SetVerificationStatus call
		/// with a non-blank id.
		/// </summary>
		protected Dictionary<string, string> verificationStatus;

		protected ModelElement(string localName,IInternalModel model) {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "ModelElement", "Begin");
			this.localName = localName;
            this.model = model;
			// Init runs during base construction, so an override executes before the derived
			// constructor's body has run. With a null or loading model it is skipped entirely
			// here.
			if (model!=null && !model.IsLoading())
				Init(model);
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "ModelElement", "Finish");
		}

		/// <summary>
		/// Returns the local name passed to the constructor; derived classes may override.
		/// </summary>
		public virtual string GetModelElementTypeName(){
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetModelElementTypeName", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetModelElementTypeName", "Finish");
			return localName;
		}

		protected virtual void Init(IInternalModel model){
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "Init", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "Init", "Finish");
		}

		public int GetID() {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetID", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetID", "Finish");
			return id;
		}

		public virtual void SetID(int newID) {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetID", "Begin");
			id = newID;
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetID", "Finish");
		}

		public IModel GetModel() {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetModel", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetModel", "Finish");
			return model;
		}

		public abstract ElementType GetElementType();

		public void SetParent(IEnumerableModelElement parent){
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetParent", "Begin");
			this.parent = parent;
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetParent", "Finish");
		}
		
		public IEnumerableModelElement GetParent(){
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetParent", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetParent", "Finish");
			return parent;
		}

		public IModelElement GetNextSibling(){
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetNextSibling", "Begin");
			IEnumerableModelElement thisParent=GetParent();
			if (thisParent!=null){
				// What comes back for the first or last child, at index -1 or one past the end, is
				// decided by the parent's GetChildElementAt.
				int index=thisParent.GetChildElementIndex(this);
				IModelElement sibling=thisParent.GetChildElementAt(index+1);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetNextSibling", "Finish");
				return sibling;
			}
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetNextSibling", "Finish");
			// An element with no parent has no siblings.
			return null;
		}
		public IModelElement GetPreviousSibling(){
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetPreviousSibling", "Begin");
			IEnumerableModelElement thisParent=GetParent();
			if (thisParent!=null){
				int index=thisParent.GetChildElementIndex(this);
				IModelElement sibling=thisParent.GetChildElementAt(index-1);
				ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetPreviousSibling", "Finish");
				return sibling;
			}
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetPreviousSibling", "Finish");
			return null;
		}
		
		public ModelElementInfo CreateModelElementInfo(){
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "CreateModelElementInfo", "Begin");
			ModelElementInfo res=new ModelElementInfo(this);
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "CreateModelElementInfo", "Finish");
			return res;
		}

		public object GetObject() {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetObject", "Begin");
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetObject", "Finish");
			return obj;
		}

        public void SetObject(object obj) {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetObject", "Begin");
			this.obj = obj;
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetObject", "Finish");
		}

 		public string GetVerificationStatus(string validatorId) {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetVerificationStatus", "Begin");
			string res = null;
			// Null when no status map exists yet or the validator has no entry.
			if (verificationStatus != null)
				if (verificationStatus.ContainsKey(validatorId))
					res = verificationStatus[validatorId];
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "GetVerificationStatus", "Finish");
			return res;
		}

		public void SetVerificationStatus(string validatorId, string verificationStatus) {
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetVerificationStatus", "Begin");
			// A blank validator id drops the whole map, clearing the status of every validator at
			// once.
			if (string.IsNullOrWhiteSpace(validatorId))
				this.verificationStatus = null;
			else {
				if (this.verificationStatus == null)
					this.verificationStatus = new Dictionary<string, string>();
				// A blank status removes only this validator's entry: Set("v1","ok") then
				// Set("v1","") makes Get("v1") return null.
				if (!string.IsNullOrWhiteSpace(verificationStatus))
					this.verificationStatus[validatorId] = verificationStatus;
				else
					this.verificationStatus.Remove(validatorId);
			}
			ActionLogger.GetInstance.Log("CyviDor", "ModelElement", "SetVerificationStatus", "Finish");
		}
	}
}
