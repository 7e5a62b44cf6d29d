/*
 * Static helpers that drive the Acrobat page view of a document: navigation, visible-page queries,
 * layout mode, zoom and page rotation. They also forward page-view change flags to the
 * application's event aggregator. Every helper takes the document model, casts it to
 * IInternalModel to get its AVDoc, looks up that document's page view and makes one or two AVLayer
 * or PDLayer calls on it. No state is kept between calls, so each call works on whichever page
 * view the document has at that moment. Entry and exit of each method are logged through the
 * shared action logger.
 */
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class PageViewHandler
    {
        /// <summary>
        /// Bit values matching the PageViewUpdate flags below; a change mask can combine them, such
        /// as 0x3 for a scroll that also changed the page number.
        /// </summary>
        public const int PAGEVIEW_UPDATE_SCROLL = 0x00000001; /**< Scroll position changed */
        public const int PAGEVIEW_UPDATE_PAGENUM = 0x00000002; /**< PageNum changed. */
        public const int PAGEVIEW_UPDATE_PAGESIZE = 0x00000004; /**< Pagesize changed. */
        public const int PAGEVIEW_UPDATE_ZOOM = 0x00000008; /**< Zoom changed. */        

        /// <summary>
        /// Each member is one bit, so HandlePageViewChanged can test them one at a time against a
        /// combined mask.
        /// </summary>
        [Flags]
        public enum PageViewUpdate
        {
            SCROLL = 0x00000001,
            PAGENUM = 0x00000002,
            PAGESIZE = 0x00000004,
            ZOOM = 0x00000008,
            
        }        
        /// <summary>
        /// The model must implement IInternalModel, or the cast throws InvalidCastException; this
        /// holds for every helper here. With scrollToTopOfPage set, the view is scrolled to 0,0
        /// after the jump.
        /// </summary>
        public static void GoTo(IModel m, int pageNum, bool scrollToTopOfPage = false)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GoTo", "Begin");
            IntPtr pageView = AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc());
            AVLayer.AVPageViewGoTo(pageView, pageNum);
            if (scrollToTopOfPage)
            {
                AVLayer.AVPageViewScrollTo(pageView, 0, 0);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GoTo", "Finish");
        }
        /// <summary>
        /// GoBack and GoForward step through the page view's own navigation history.
        /// </summary>
        public static void GoBack(IModel m)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GoBack", "Begin");
            AVLayer.AVPageViewGoBack( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() ) );
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GoBack", "Finish");
        }
        public static void GoForward(IModel m)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GoForward", "Begin");
            AVLayer.AVPageViewGoForward( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() ) );
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GoForward", "Finish");
        }
        /// <summary>
        /// Page numbers are passed and returned as the AV layer gives them, with no offset applied.
        /// </summary>
        public static int GetFirstVisiblePageNum(IModel m)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetFirstVisiblePageNum", "Begin");
            int numOfFirstPage = AVLayer.AVPageViewGetFirstVisiblePageNum( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() ) );
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetFirstVisiblePageNum", "Finish");
            return numOfFirstPage;
        }
        public static int GetLastVisiblePageNum(IModel m)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetLastVisiblePageNum", "Begin");
            int numOfLastPage = AVLayer.AVPageViewGetLastVisiblePageNum( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() ) );
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetLastVisiblePageNum", "Finish");
            return numOfLastPage;
        }
        public static bool PageNumIsVisible(IModel m, int pageNum)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "PageNumIsVisible", "Begin");
            // The AV call returns an integer, and only the value 1 counts as visible.
            bool isVisible = (AVLayer.AVPageViewPageNumIsVisible( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() ), pageNum ) ==1);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "PageNumIsVisible", "Finish");
            return isVisible;
        }
        public static ePDLayoutMode GetLayoutMode(IModel m)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetLayoutMode", "Begin");
            // The short mode from the page view is cast straight to ePDLayoutMode, and
            // SetLayoutMode casts back the same way, so the enum values must match the AV layer's
            // codes.
            short mode = AVLayer.AVPageViewGetLayoutMode( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() ));
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetLayoutMode", "Finish");
            return (ePDLayoutMode) mode;
        }        
        public static void SetLayoutMode(IModel m, ePDLayoutMode mode)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "SetLayoutMode", "Begin");
            AVLayer.AVPageViewSetLayoutMode( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() ), (short)mode );
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "SetLayoutMode", "Finish");
        }        
        public static int GetPageNum(IModel m)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetPageNum", "Begin");
            int pageNum = AVLayer.AVPageViewGetPageNum( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() )); 
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetPageNum", "Finish");
            return pageNum;
        }
        public static double GetZoom(IModel m)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetZoom", "Begin");
            // The page view reports zoom as a fixed-point number, and ASFixedToFloat turns it into
            // a double.
            double zoom = ASLayer.ASFixedToFloat( AVLayer.AVPageViewGetZoom( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() )));
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetZoom", "Finish");
            return zoom;
        }
        public static eAVZoomType GetZoomType(IModel m)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetZoomType", "Begin");
            eAVZoomType zoomType = AVLayer.AVPageViewGetZoomType( AVLayer.AVDocGetPageView(((IInternalModel)m).GetAVDoc() ));
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetZoomType", "Finish");
            return zoomType;
        }
        /// <summary>
        /// The scale is converted to fixed point before the call; AVZoomNoVary is passed with it
        /// unless another zoom type is given.
        /// </summary>
        public static void ZoomTo(IModel m, double scale, eAVZoomType zoomType = eAVZoomType.AVZoomNoVary)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "ZoomTo", "Begin");
            IntPtr pageView = AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() );
            int zoomInt = ASLayer.ASFloatToFixed(scale);
            AVLayer.AVPageViewZoomTo(pageView, zoomType, zoomInt);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "ZoomTo", "Finish");
        }
        public static void SetRotate(IModel m, ePDRotate rotateAngle)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "SetRotate", "Begin");
            // Rotates only the page the page view is currently showing, not every page.
            PDLayer.PDPageSetRotate( AVLayer.AVPageViewGetPage( AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() ) ), (short)rotateAngle );
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "SetRotate", "Finish");
        }
        public static ePDRotate GetRotate(IModel m, int? pageNumber = null)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetRotate", "Begin");
            IntPtr pageView = AVLayer.AVDocGetPageView( ((IInternalModel)m).GetAVDoc() );
            // Passing a page number moves the page view to that page before reading, so the view
            // is left on that page afterwards.
            if (pageNumber != null)
            {
                AVLayer.AVPageViewSetPageNum(pageView, pageNumber.Value);
            }
            // Without a page number, the rotation of the page currently in the view is returned.
            short rotateAngle = PDLayer.PDPageGetRotate( AVLayer.AVPageViewGetPage( pageView ) );
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "GetRotate", "Finish");
            return (ePDRotate)rotateAngle;
        }

        /// <summary>
        /// This method publishes the change flag to the AcrobatViewChange event
        /// </summary>
        /// <param name="changeFlags"></param>
        public static void HandlePageViewChanged(int changeFlags)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "HandlePageViewChanged", "Begin");
            // Nothing is published when no event aggregator exists.
            if (DocumentFactory.TheEventAggregator != null)
            {
                // Walks every PageViewUpdate value and publishes one event for each bit set in
                // changeFlags. For changeFlags 0x0A, PAGENUM (0x2) and ZOOM (0x8) pass the mask
                // test, and two events are published in ascending value order. Bits outside the
                // enum are ignored.
                foreach (var flag in Enum.GetValues(typeof(PageViewUpdate)))
                {
                    if ((changeFlags & (int)flag) == (int)flag)
                    {
                        PageViewUpdate view;
                        // Parsing the member's own name yields the typed flag to publish.
                        if(Enum.TryParse<PageViewHandler.PageViewUpdate>(flag.ToString(), out view))
                        {
                            DocumentFactory.TheEventAggregator.GetEvent<AcrobatViewChangeCompositePresentationEvent>().Publish(view);
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageViewHandler", "HandlePageViewChanged", "Finish");
        }
    }
}
