using System;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common
{
	/// <summary>
	/// Adds lookups from model elements and annotations to Acrobat objects on top of the page
	/// locking in the base class.
	/// </summary>
	public abstract class BaseModelPageContentLocker : BasePDPageContentLocker
	{
		protected BaseModelPageContentLocker(IInternalModel model) : this(model.GetPDDoc(), model.GetPluginExtension())
		{
		}

		public BaseModelPageContentLocker(nint pdDoc, nint pluginExtension) : base(pdDoc, pluginExtension)
		{
		}

		/// <summary>
		/// This method provides the Acrobat PDEElement corresponding to the specified model element. It internally
		/// acquires and releases the parent PDEForm XObject content as necessary if the element is embedded in PDEForm
		/// XObjects. Only when this locker instance is subsequently released, will the parent PDEForm XObject content
		/// potentially be committed, if and only if the acquired content of the page has been marked as having changed
		/// at the time the locker is released.
		/// <para />
		/// In general, you should use this method only when you need to modify an element, but you also need access
		/// to the Acrobat element in order to translate its X,Y location coordinates to display coordinates.
		/// <para />
		/// This method should be called while the page is acquired for modifications, which you can guarantee by calling
		/// <see cref="BasePDPageContentLocker.EnsurePagePdeContentIsAcquired"></see> prior to calling this method.
		/// </summary>
		/// <param name="modelElement">model element for which to obtain the corresponding Acrobat representation.</param>
		/// <returns>the Acrobat PDEElement corresponding to the specified model element</returns>
		public nint GetAcrobatPdeElement(IPageContentElement modelElement)
		{
			nint parentPdeElement = InternalModelUtil.NULL;
			return GetAcrobatPdeElement(modelElement, ref parentPdeElement);
		}

		/// <summary>
		/// This method provides the Acrobat PDEElement corresponding to the specified model element. It internally
		/// acquires and releases the parent PDEForm XObject content as necessary if the element is embedded in PDEForm
		/// XObjects. Only when this locker instance is subsequently released, will the parent PDEForm XObject content
		/// potentially be committed, if and only if the acquired content of the page has been marked as having changed
		/// at the time the locker is released.
		/// <para/>
		/// In general, you should use this method only when you need to modify an element, but you also need access
		/// to the Acrobat element in order to translate its X,Y location coordinates to display coordinates.
		/// In addition, the direct parent Acrobat element is provided as an output parameter.
		/// <para/>
		/// This method should be called while the page is acquired for modifications, which you can guarantee by calling
		/// <see cref="BasePDPageContentLocker.EnsurePagePdeContentIsAcquired"/> prior to calling this method.
		/// </summary>
		/// <param name="modelElement">model element for which to obtain the corresponding Acrobat representation.</param>
		/// <param name="parentPdeElement">
		/// will on return contain a reference to the Acrobat element that directly contains the specified element, i.e. the
		/// returned PDEFormContent if the element is directly embedded in a Form XObject, or
		/// <see cref="BasePDPageContentLocker.PagePdeContent"/> otherwise (i.e. if the element is on the page directly)
		/// </param>
		/// <returns>the Acrobat PDEElement corresponding to the specified model element</returns>
		public nint GetAcrobatPdeElement(IPageContentElement modelElement, ref nint parentPdeElement)
		{
			IFormXObject outerMostFormXObj = null, nearestFormXObject = null;
			return GetAcrobatPdeElement(modelElement, ref parentPdeElement, ref outerMostFormXObj, ref nearestFormXObject);
		}

		/// <summary>
		/// This method provides the Acrobat PDEElement corresponding to the specified model element. It internally
		/// acquires and releases the parent PDEForm XObject content as necessary if the element is embedded in PDEForm
		/// XObjects. Only when this locker instance is subsequently released, will the parent PDEForm XObject content
		/// potentially be committed, if and only if the acquired content of the page has been marked as having changed
		/// at the time the locker is released.
		/// <para/>
		/// In general, you should use this method only when you need to modify an element, but you also need access
		/// to the Acrobat element in order to translate its X,Y location coordinates to display coordinates.
		/// In addition, the direct parent Acrobat element is provided as an output parameter.
		/// Also, the model <see cref="IFormXObject"/>s that correspond to the outermost and nearest
		/// PDEForm XObject are provided as output parameters (see below).
		/// <para/>
		/// This method should be called while the page is acquired for modifications, which you can guarantee by calling
		/// <see cref="BasePDPageContentLocker.EnsurePagePdeContentIsAcquired"/> prior to calling this method.
		/// </summary>
		/// <param name="modelElement">model element for which to obtain the corresponding Acrobat representation.</param>
		/// <param name="parentPdeElement">
		/// will on return contain a reference to the Acrobat element that directly contains the specified element, i.e. the
		/// returned PDEFormContent if the element is directly embedded in a Form XObject, or
		/// <see cref="BasePDPageContentLocker.PagePdeContent"/> otherwise (i.e. if the element is on the page directly)
		/// </param>
		/// <param name="outerMostFormXObj">
		/// will on return contain a reference to the outermost ancestor model <see cref="IFormXObject"/> if the element is a
		/// descendant of one or more Form XObjects; or will be <b>null</b> if the element is directly embedded on the page
		/// </param>
		/// <param name="nearestFormXObject">
		/// will on return contain a reference to the nearest ancestor model <see cref="IFormXObject"/> if the element is a
		/// descendant of one or more Form XObjects; or will be <b>null</b> if the element is directly embedded on the page
		/// </param>
		/// <returns>the Acrobat PDEElement corresponding to the specified model element</returns>
		public nint GetAcrobatPdeElement(IPageContentElement modelElement, ref nint parentPdeElement,
				ref IFormXObject outerMostFormXObj, ref IFormXObject nearestFormXObject)
		{
			nint pdeElement = InternalModelUtil.NULL;
			// Reading PagePdeContent here acquires the page content if it is not yet held. Any
			// parent form content acquired along the way is stored in
			// AcquiredParentFormXObjPdeContents, so it is released, and possibly committed,
			// together with the page.
			InternalModelUtil.GetAcrobatPdeElement(PagePdeContent, modelElement, ref pdeElement, ref parentPdeElement,
				ref outerMostFormXObj, ref nearestFormXObject, AcquiredParentFormXObjPdeContents);
			return pdeElement;
		}

		/// <summary>
		/// This method provides the Acrobat <see cref="PDAnnot"/> corresponding to the specified model annotation. It
		/// uses the page specified in the locker to retrieve the annotation; you should ensure that the locker is holding
		/// the correct page via {@link #Acquire(int, boolean)} first if it is not guaranteed that the locker currently
		/// holds the same page the annotation resides on.
		/// </summary>
		/// <param name="annotation">annotation for which to obtain the corresponding Acrobat representation</param>
		/// <returns>corresponding Acrobat PDAnnot for the specified model annotation, but returned as a COS object</returns>
		public OPAQUE_64_BITS GetAcrobatAnnotation(IAnnotation annotation)
		{
			IInternalModel internalModel = (IInternalModel) annotation.GetModel();
			ModelElementInfo modelElementInfo = internalModel.GetModelElementInfo(annotation.GetID());
			// Uses the annotation's stored index on whichever page the locker currently holds; if
			// a different page is held, the index selects an annotation on that page.
			return GetAcrobatAnnotation(modelElementInfo.GetIndexWithinAcrobatParent());
		}

		public OPAQUE_64_BITS GetAcrobatAnnotation(int indexWithinAcrobatParent)
		{
			// PdPage is the null handle when no page is acquired, so Acquire must be called first.
			var annot = PDLayer.PDPageGetAnnot(PdPage, indexWithinAcrobatParent);
			return PDLayer.PDAnnotGetCosObj(annot);
		}

		/// <summary>
		/// This method provides an <see cref="InternalModelUtil.AcquiredPdeFormContent"/> instance containing <see cref="CyviDor.Acrobat.Sdk.Functions.PDELayer.PDEFormGetContent(nint)">content</see>
		/// as well as the <see cref="InternalModelUtil.AcquiredPdeFormContent.FormXObject">model form xobject</see> and <see cref="InternalModelUtil.AcquiredPdeFormContent.PdeFormObject">Acrobat representation</see>
		/// of the Form XObject specified by the given model FormXObject
		/// </summary>
		/// <param name="formXObject">FormXObject for which to obtain the Acrobat representation and content</param>
		/// <returns>information about the Acrobat representation and content of the specified Form XObject</returns>
		public InternalModelUtil.AcquiredPdeFormContent GetAcquiredPdeFormContent(IFormXObject formXObject)
		{
			// Results are cached per model form XObject for as long as the page stays acquired, so
			// repeated calls return the same content instead of acquiring it again.
			InternalModelUtil.AcquiredPdeFormContent result = (InternalModelUtil.AcquiredPdeFormContent)AcquiredParentFormXObjPdeContents[formXObject];
			if (result == null)
			{
				// Resolving the form may itself add its parent forms to the cache.
				nint formAsPdeElement = GetAcrobatPdeElement(formXObject);
				nint formContent = PDELayer.PDEFormGetContent(formAsPdeElement);
				result = new InternalModelUtil.AcquiredPdeFormContent(formXObject, formAsPdeElement, formContent);
				// Caching the form here also ties the release of its content to the release of the
				// page in DoRelease.
				AcquiredParentFormXObjPdeContents[formXObject] = result;
			}
			return result;
		}
	}
}
