/*
 * Stores what the model tracks about one element. The element's ID and type are copied once at
 * construction. It also keeps the element's parent in the Acrobat structure, its position within
 * that parent, its parent in the model and a flat index. The ID and type are readonly and do not
 * follow later changes to the element. The parent, index and flat-index values start at -1 and
 * keep that value until a setter runs or, for flatIndex, code writes it directly.
 */
using LoggerLibrary;

namespace CyviDor.Model.Impl.Common
{
	public class ModelElementInfo
	{
		private readonly int elementID;
		private readonly ElementType elementType;
		/// <summary>
		/// Public and writable, so the element reference can be swapped without updating the cached
		/// ID and type.
		/// </summary>
		public IModelElement modelElement;
		
		/// <summary>
		/// Stays -1 until SetAcrobatParentID runs, and the getter returns it unchanged, so callers
		/// see -1 for an element whose Acrobat parent was never set.
		/// </summary>
		private int acrobatParentID = -1;
		private int indexWithinAcrobatParent = -1;
		
		private int modelParentID = -1;
		/// <summary>
		/// Unlike the other positions, this is a public field, so it changes without a setter and
		/// without logging.
		/// </summary>
		public int flatIndex = -1;
		
		
		/// <summary>
		/// A null element causes a NullReferenceException because GetID is called on it
		/// immediately.
		/// </summary>
		public  ModelElementInfo(IModelElement modelELement)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "ModelElementInfo", "Begin");
		    
		    modelElement = modelELement;
		    elementID = modelELement.GetID();
		    elementType = modelELement.GetElementType();

		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "ModelElementInfo", "Finish");
		}
		
		 
		public  int GetElementID()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetElementID", "Begin");
			
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetElementID", "Finish");
			
			return elementID;
		}
		
		 
		public  ElementType GetElementType()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetElementType", "Begin");
			
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetElementType", "Finish");
			
			return elementType;
		}
		
		 
		public  int GetIndexWithinAcrobatParent()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetIndexWithinAcrobatParent", "Begin");
			
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetIndexWithinAcrobatParent", "Finish");
			
			return indexWithinAcrobatParent;
		}
		
		 
		public  int GetModelParentID()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetModelParentID", "Begin");
			
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetModelParentID", "Finish");
			
			return modelParentID;
		}
		
		 
		public  int GetAcrobatParentID()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetAcrobatParentID", "Begin");
			
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "GetAcrobatParentID", "Finish");
			
			return acrobatParentID;
		}
		
		 
		public  void SetIndexWithinAcrobatParent(int newIndexWithinAcrobatParent)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "SetIndexWithinAcrobatParent", "Begin");
			
			indexWithinAcrobatParent = newIndexWithinAcrobatParent;
			
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "SetIndexWithinAcrobatParent", "Finish");
		}
		
		 
		public  void SetModelParentID(int newModelParentID)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "SetModelParentID", "Begin");
			
			modelParentID = newModelParentID;
			
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "SetModelParentID", "Finish");
		}
		
		 
		public  void SetAcrobatParentID(int newAcrobatParentID)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "SetAcrobatParentID", "Begin");
			
			acrobatParentID = newAcrobatParentID;
			
			ActionLogger.GetInstance.Log("CyviDor", "ModelElementInfo", "SetAcrobatParentID", "Finish");
		}
		
		
		
		
		
		
	}
}
