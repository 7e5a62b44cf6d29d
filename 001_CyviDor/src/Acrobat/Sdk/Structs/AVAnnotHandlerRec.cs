/*
 * A size and flags word come first, then 45 delegate slots that marshal as function pointers in
 * declared order. The older click, cursor, bounding-box and drawing slots sit ahead of their newer
 * counterparts, so every later offset depends on each earlier field. In a 64-bit process the
 * record is 8 + 45 × 8 = 368 bytes, and 8 + 45 × 4 = 188 in a 32-bit one.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  using Callbacks;
  
  public struct AVAnnotHandlerRec
  {
    /// <summary>
    /// Together with flags this header takes 8 bytes, so the first delegate lands on an 8-byte
    /// boundary with no padding.
    /// </summary>
    public uint size;          
    public uint flags;          
    public oldAVAnnotHandlerDoClickProc oldDoClick;    
    public oldAVAnnotHandlerAdjustCursorProc oldAdjustCursor;
    public oldAVAnnotHandlerPtInAnnotViewBBoxProc oldPtInAnnotViewBBox;
    public oldAVAnnotHandlerGetAnnotViewBBoxProc oldGetAnnotViewBBox;
    public AVAnnotHandlerNotifyAnnotRemovedFromSelectionProc NotifyAnnotRemovedFromSelection;
    public AVAnnotHandlerNotifyAnnotAddedToSelectionProc NotifyAnnotAddedToSelection;  
    public AVAnnotHandlerDrawProc Draw;                
    public AVAnnotHandlerNewProc New;    
    public AVAnnotHandlerGetTypeProc GetTypeProc;    
    public AVAnnotHandlerNotifyDestroyProc NotifyDestroy;        
    public AVAnnotHandlerDoPropertiesProc DoProperties; 
    public AVAnnotHandlerDoKeyDownProc DoKeyDown;  
    public AVAnnotHandlerGetLayerProc GetLayer; 
    public AVAnnotHandlerCursorEnterProc CursorEnter;    
    public AVAnnotHandlerCursorExitProc CursorExit;    
    public AVAnnotHandlerCopyProc Copy;  
    /// <summary>
    /// Reuses the oldDoClick delegate type, so one signature serves both old click slots.
    /// </summary>
    public oldAVAnnotHandlerDoClickProc oldDoRightClick;   
    public AVAnnotHandlerGetInfoProc GetInfo;        
    public AVAnnotHandlerDeleteInfoProc DeleteInfo;    
    public AVAnnotHandlerCanPerformOpProc CanPerformOp;    
    public AVAnnotHandlerPerformOpProc PerformOp;    
    public AVAnnotHandlerDoKeyDownExProc DoKeyDownEx;    
    public oldAVAnnotHandlerDrawExProc oldDrawEx;	
    public AVAnnotHandlerGetFlagsProc GetFlags;	 
    /// <summary>
    /// DoClick and DoRightClick share one delegate type, as do DoClickEx and DoRightClickEx further
    /// down.
    /// </summary>
    public AVAnnotHandlerDoClickProc DoClick;
    public AVAnnotHandlerAdjustCursorProc AdjustCursor;
    public AVAnnotHandlerPtInAnnotViewBBoxProc PtInAnnotViewBBox;
    public AVAnnotHandlerGetAnnotViewBBoxProc GetAnnotViewBBox;
    public AVAnnotHandlerDoClickProc DoRightClick;
    public AVAnnotHandlerDrawExProc DrawEx;
    public AVAnnotHandlerGetAppearanceProc GetAppearance;
    /// <summary>
    /// Begin, finish and cancel share one delegate type, so a single method signature fits all
    /// three slots.
    /// </summary>
    public AVAnnotHandlerAppearanceDrawingProc BeginAppearanceDrawing;
    public AVAnnotHandlerAppearanceDrawingProc FinishAppearanceDrawing;
    public AVAnnotHandlerAppearanceDrawingProc CancelAppearanceDrawing;
    public AVAnnotHandlerDoPropertiesExProc DoPropertiesEx;
    public AVAnnotHandlerGetLayerExProc GetLayerEx;
    public AVAnnotHandlerDoClickExProc DoClickEx;
    public AVAnnotHandlerDoClickExProc DoRightClickEx;
    public AVAnnotHandlerAdjustCursorExProc AdjustCursorEx;
    public AVAnnotHandlerGetAccessibilityStringProc GetAccessibilityString;

    public AVAnnotHandlerGetAnnotInTabOrderProc GetAnnotInTabOrder;
    public AVAnnotHandlerGetAuxIconCountProc GetAuxIconCount;      
    public AVAnnotHandlerGetAuxIconsProc GetAuxIcons;      
    public AVAnnotHandlerGetAppearanceExProc GetAppearanceEx;

    public AVAnnotHandlerPostDrawProc PostDraw;    	/* DVA field, don't use it. Use draw with AVAnnotFlagPostDraw set in flags field */
  }
}
