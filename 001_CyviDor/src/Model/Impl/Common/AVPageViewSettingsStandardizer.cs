/*
 * Snapshots an Acrobat page view's layout mode, zoom scale, zoom type, current page number and
 * that page's rotation once, at construction. BeginOperation and EndOperation bracket an SDK page
 * view operation: the first switches a non-standard view to the constant layout and zoom, and the
 * second puts the original page, rotation, layout and zoom back. SetPageRotate navigates the view
 * to a page and sets its rotation, caching the last page and rotation it set.
 * SingleAVPageViewSettingsStandardizer keeps at most one page standardized at a time and restores
 * the previous page before it standardizes another.
 */
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;

namespace CyviDor.Model.Impl.Common{
    public abstract class AVPageViewSettingsStandardizer{
		public static readonly int STANDARD_ZOOM_SCALE = 65536;
		public static readonly eAVZoomType STANDARD_ZOOM_TYPE = eAVZoomType.AVZoomNoVary;
		public static readonly ePDLayoutMode STANDARD_LAYOUT_MODE = ePDLayoutMode.PDLayoutSinglePage;
		public static readonly ePDRotate STANDARD_ROTATE = ePDRotate.pdRotate0;
        	
		/// <summary>
		/// True when layout, zoom scale and zoom type already equal the constants; rotation is not
		/// part of it. When true, BeginOperation and EndOperation leave layout and zoom alone.
		/// </summary>
		public readonly bool originalViewZoomLayoutSettingsStandard;
        public readonly int originalPageNum;
		public readonly int originalZoomScale;
		public readonly eAVZoomType originalZoomType;
		public readonly ePDLayoutMode originalLayoutMode;
		public readonly ePDRotate originalPageRotate;

		/// <summary>
		/// Last page and rotation applied through SetPageRotate, so a repeated identical request
		/// makes no SDK calls.
		/// </summary>
		protected int currentPageNum;
		protected ePDRotate currentPageRotate;

        protected System.IntPtr avPageView;
		
		protected AVPageViewSettingsStandardizer(System.IntPtr avPageView){
			this.avPageView=avPageView;

			originalLayoutMode=(ePDLayoutMode)AVLayer.AVPageViewGetLayoutMode(avPageView);
			originalZoomScale=AVLayer.AVPageViewGetZoom(avPageView);
			originalZoomType=AVLayer.AVPageViewGetZoomType(avPageView);
			System.IntPtr originalPage=AVLayer.AVPageViewGetPage(avPageView);
			originalPageRotate=(ePDRotate)PDLayer.PDPageGetRotate(originalPage);
			originalPageNum=AVLayer.AVPageViewGetPageNum(avPageView);

			originalViewZoomLayoutSettingsStandard= originalLayoutMode==STANDARD_LAYOUT_MODE &&
			                                        originalZoomScale==STANDARD_ZOOM_SCALE  &&
			                                        originalZoomType==STANDARD_ZOOM_TYPE;

			currentPageNum=originalPageNum;
			currentPageRotate=originalPageRotate;
		}

		//returns original rotation for newPageNum
		protected ePDRotate SetPageRotate(int pageNum,ePDRotate newRotate){
			// When the cache already matches, no SDK call is made and newRotate itself is
			// returned.
			if (currentPageNum==pageNum && currentPageRotate==newRotate)
				return newRotate;
			// Navigating first makes AVPageViewGetPage return pageNum's page; the displayed page
			// changes as a side effect.
			AVLayer.AVPageViewSetPageNum(avPageView,pageNum);		
			System.IntPtr page=AVLayer.AVPageViewGetPage(avPageView);
			ePDRotate originalRotate=(ePDRotate)PDLayer.PDPageGetRotate(page);
			if (originalRotate!=newRotate)
				PDLayer.PDPageSetRotate(page,(short)newRotate);
			currentPageNum=pageNum;
			currentPageRotate=newRotate;
			return originalRotate;
		}

		/// <summary>
		/// Must be paired with EndOperation on the same view.
		/// </summary>
		protected void BeginOperation(){
			AVLayer.AVPageViewBeginOperation(avPageView);
			if (!originalViewZoomLayoutSettingsStandard){
				AVLayer.AVPageViewSetLayoutMode(avPageView,(short)STANDARD_LAYOUT_MODE);
				AVLayer.AVPageViewZoomTo(avPageView,STANDARD_ZOOM_TYPE,STANDARD_ZOOM_SCALE);
			}
		}

		protected void EndOperation(){
			// Returns the view to the page shown at construction, with its rotation, before layout
			// and zoom are restored and the operation ends.
			SetPageRotate(originalPageNum,originalPageRotate);
			if (!originalViewZoomLayoutSettingsStandard){
				AVLayer.AVPageViewSetLayoutMode(avPageView,(short)originalLayoutMode);
				AVLayer.AVPageViewZoomTo(avPageView,originalZoomType,originalZoomScale);
			}
			AVLayer.AVPageViewEndOperation(avPageView);
		}
	}
	
	public class SingleAVPageViewSettingsStandardizer: AVPageViewSettingsStandardizer{
		/// <summary>
		/// -1 means no page is currently standardized.
		/// </summary>
		private int currentStandardizedPageNum = -1;
        private ePDRotate currentStandardizedPageOriginalRotate;

        public SingleAVPageViewSettingsStandardizer(System.IntPtr avPageView) : base(avPageView){}

        public int GetCurrentStandardizedPageNum(){ return currentStandardizedPageNum; }

        //returns true if there is no need to restore settings
        public bool StandardizePageViewSettings(int pageNum){
			if (currentStandardizedPageNum==pageNum)
				return originalViewZoomLayoutSettingsStandard && currentStandardizedPageOriginalRotate==STANDARD_ROTATE;
			// No-op at -1. Otherwise it ends the earlier operation first: standardizing 3 and then
			// 5 restores page 3's rotation, calls EndOperation, then BeginOperation, then rotates
			// page 5.
			RestorePageViewSettings();
	        BeginOperation();
	        // Kept so RestorePageViewSettings can put this page's rotation back.
	        currentStandardizedPageOriginalRotate=SetPageRotate(pageNum,STANDARD_ROTATE);
	        currentStandardizedPageNum=pageNum;
	        // True only when the view was already standard and the page was already at pdRotate0,
	        // meaning nothing was changed.
	        return originalViewZoomLayoutSettingsStandard && currentStandardizedPageOriginalRotate==STANDARD_ROTATE;
        }

		public ePDRotate GetCurrentStandardizedPageOriginalRotate(){
			if (currentStandardizedPageNum==-1)
				throw new ModelException("No pageView is currently standardized");
			return currentStandardizedPageOriginalRotate;
		}

		public void RestorePageViewSettings(){
			if (currentStandardizedPageNum==-1)
				return;
			// Rotation is restored and the marker cleared before EndOperation, which also returns
			// the view to the original page.
			SetPageRotate(currentStandardizedPageNum,currentStandardizedPageOriginalRotate);
			currentStandardizedPageNum=-1;
			EndOperation();
		}
	}
}
