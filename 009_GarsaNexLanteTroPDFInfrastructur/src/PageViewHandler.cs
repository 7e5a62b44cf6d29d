/*
 * Static helpers that drive the Acrobat page view of a model's document: navigation, visible page
 * queries, layout mode, zoom and page rotation. Each call resolves the AVDoc from the model cast
 * to IInternalModel and fetches its page view again, so nothing is cached between calls.
 * HandlePageViewChanged turns a bit mask of view changes into one event per set flag on the shared
 * event aggregator.
 */
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Reflection;
using LoggerLibrary;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.PubSubEvents;
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class PageViewHandler
    {
        /// <summary>
        /// The flag values match the integer constants below, so a change mask can be tested
        /// against either.
        /// </summary>
        [System.Flags]
        public enum PageViewUpdate { SCROLL = 1, PAGENUM = 2, PAGESIZE = 4, ZOOM = 8 };
        public const int PAGEVIEW_UPDATE_SCROLL = 1;
        public const int PAGEVIEW_UPDATE_PAGENUM = 2;
        public const int PAGEVIEW_UPDATE_PAGESIZE = 4;
        public const int PAGEVIEW_UPDATE_ZOOM = 8;

        public static void GoTo(IModel m, int pageNum, bool scrollToTopOfPage = false)
        {
            // Throws InvalidCastException unless m implements IInternalModel; the same holds for
            // the other methods that take a model.
            IntPtr avPageView = AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc());
            AVLayer.AVPageViewGoTo(avPageView, pageNum);
            if (scrollToTopOfPage)
            {
                AVLayer.AVPageViewScrollTo(avPageView, 0, 0);
            }
        }

        public static void GoBack(IModel m)
        {
            AVLayer.AVPageViewGoBack(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()));
        }

        public static void GoForward(IModel m)
        {
            AVLayer.AVPageViewGoForward(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()));
        }

        public static int GetFirstVisiblePageNum(IModel m)
        {
            return AVLayer.AVPageViewGetFirstVisiblePageNum(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()));
        }

        public static int GetLastVisiblePageNum(IModel m)
        {
            return AVLayer.AVPageViewGetLastVisiblePageNum(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()));
        }
        public static bool PageNumIsVisible(IModel m, int pageNum)
        {
            // The SDK returns an integer flag, and only exactly 1 counts as visible.
            return AVLayer.AVPageViewPageNumIsVisible(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()), pageNum) == 1;
        }
        public static ePDLayoutMode GetLayoutMode(IModel m)
        {
            return (ePDLayoutMode)AVLayer.AVPageViewGetLayoutMode(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()));
        }

        public static void SetLayoutMode(IModel m, ePDLayoutMode mode)
        {
            AVLayer.AVPageViewSetLayoutMode(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()), (short)mode);
        }

        public static int GetPageNum(IModel m)
        {
            return AVLayer.AVPageViewGetPageNum(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()));
        }

        public static double GetZoom(IModel m)
        {
            // The SDK reports zoom as a fixed-point value; converting it gives a plain scale, such
            // as 1.0 for 100 percent.
            return ASLayer.ASFixedToFloat(AVLayer.AVPageViewGetZoom(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc())));
        }

        public static eAVZoomType GetZoomType(IModel m)
        {
            return AVLayer.AVPageViewGetZoomType(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc()));
        }

        public static void ZoomTo(IModel m, double scale, eAVZoomType zoomType = eAVZoomType.ZOOM_TO)
        {

            IntPtr avPageView = AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc());
            // Converts the scale to fixed point for the SDK, with zoomType defaulting to ZOOM_TO.
            int fixedScale = ASLayer.ASFloatToFixed(scale);
            AVLayer.AVPageViewZoomTo(avPageView, zoomType, fixedScale);
        }

        public static void SetRotate(IModel m, ePDRotate rotateAngle)
        {
            // Rotates only the page the view currently shows, not the whole document.
            PDLayer.PDPageSetRotate(AVLayer.AVPageViewGetPage(AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc())), (short)rotateAngle);
        }

        public static ePDRotate GetRotate(IModel m, int? pageNumber=null)
        {
            IntPtr avPageView = AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc());
            // When a page number is given, the view is moved to that page first, so reading a
            // rotation also changes the displayed page.
            if(pageNumber != null)
            {
                AVLayer.AVPageViewSetPageNum(avPageView, (int)pageNumber);
            }
            
            return (ePDRotate)PDLayer.PDPageGetRotate(AVLayer.AVPageViewGetPage(avPageView));
        }

        public static void HandlePageViewChanged(int changeFlags)
        {
            // Without an event aggregator the change is dropped silently.
            if (DocumentFactory.TheEventAggregator != null)
            {
                // Example: changeFlags 10 (8 | 2) publishes PAGENUM and then ZOOM, in ascending
                // value order. Bits outside 1, 2, 4 and 8 are ignored.
                foreach (var val in Enum.GetValues(typeof(PageViewUpdate)))
                {
                    PageViewUpdate tmpEnum;
                    if ((changeFlags & (int)val) == (int)val && Enum.TryParse<PageViewUpdate>(val.ToString(), out tmpEnum))
                    {
                        DocumentFactory.TheEventAggregator.GetEvent<AcrobatViewChangeCompositePresentationEvent>().Publish(tmpEnum);                        
                    }
                }
            }
        }
    }
}
