namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using Callbacks;
  
  /// <summary>
  /// Coordinates are in device space. A null startRect means no initial rectangle.
  /// </summary>
  public struct AVDragRectParamsRec
  {
    public uint size;         /* AV_SIZEOF( AVDragRectParamsRec ) */
    public IntPtr pageView;      /* AVPageView where drag started */
    public Int32 xStart, yStart; /* starting coords for drag, in device space */
    /// <summary>
    /// AS_NULL for none, otherwise -> dims of initial drag rectangle
    /// if supplied, this rectange is proportionally scaled during the drag
    /// </summary>
    public IntPtr startRect;
    /// <summary>
    /// Pointer to caller-owned memory that receives the resulting rectangle.
    /// </summary>
    public IntPtr resultRect;    /* where to put dims of new rectangle */
    public Int16 dragType;/* AVDragRectType */
    /// <summary>
    /// AS_NULL for default of drag to top, left, right, and bottom boundaries
    /// </summary>
    public IntPtr extrema;		
    /// <summary>
    /// Array holding nCursors entries.
    /// </summary>
    public IntPtr cursorArray;		
    public Int32 nCursors;

    public AVPageViewDrawProc drawProc;
    public IntPtr minRect;
  }
}
