/*
 * Edits the model of the document held by DocumentFactory. One helper creates an entry and appends
 * it to the document's role map, and the other detaches a structure element from its parent
 * container.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
	using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
	using CyviDor.Model;

	public static class ModelUtil
	{
		#region Public Methods

		/// <summary>
		/// Creat an empty Entry
		/// </summary>
		public static IEntry CreatEntry()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ModelUtil", "CreatEntry", "Begin");
			// Returns null when no document is loaded, so callers must check the result.
			if (DocumentFactory.GetDocument() == null)
			{
				LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ModelUtil", "CreatEntry", "Finish");
				return null;
			}

			IDoc _InternalModel = DocumentFactory.GetDocument().ModelDocument;
			// The entry is created in the model and then appended to the role map. The as cast
			// gives null if Create returns another type.
			IEntry entry = _InternalModel.GetModel().Create(ElementType.Entry, true) as IEntry;
			_InternalModel.GetRoleMap().AppendChildElement(entry);
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ModelUtil", "CreatEntry", "Finish");
			return entry;
		}
		
		public static bool RemoveStructure(IStructureElement iStructureElement)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ModelUtil", "RemoveStructure", "Begin");
			bool retVal = false;

			if (iStructureElement != null && iStructureElement.ModelElement != null)
			{
				IModelElement theInternalModelElement = iStructureElement.ModelElement;

				if (theInternalModelElement != null && theInternalModelElement.GetParent() != null && theInternalModelElement.GetParent() is IModelElementContainer)
				{
					// Success means RemoveChildElement returned non-null. An element with no
					// parent, or whose parent is not a container, gives false.
					retVal = (theInternalModelElement.GetParent() as IModelElementContainer).RemoveChildElement(theInternalModelElement) != null;
				}
			}
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "ModelUtil", "RemoveStructure", "Finish");
			return retVal;
		}
		#endregion Public Methods
	}
}
