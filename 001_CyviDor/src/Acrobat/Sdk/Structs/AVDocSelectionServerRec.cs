/*
 * A size field, then 32 delegate slots, each marshaled as one function pointer, then a trailing
 * ushort Type. The slot order fixes every offset, so inserting, removing or reordering a field
 * moves all the fields after it.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
  using System;
  using Callbacks;
  
  public struct AVDocSelectionServerRec
  {
    public uint size;
  /** required **/
    public AVDocSelectionGetTypeProc GetTypeProc;
    public AVDocSelectionGettingSelectionProc GettingSelection;
    public AVDocSelectionAddedToSelectionProc AddedToSelection;
    public AVDocSelectionLosingSelectionProc LosingSelection;
    public AVDocSelectionRemovedFromSelectionProc RemovedFromSelection;
  /** provide a middle route that says CanSelect AND Select
  these are here also to support text-freezing via plugin, see
  plug\plugsdkinst\util\FreezeTextSelection.cpp */
    public AVDocSelectionCanSelectAllProc CanSelectAll;
    public AVDocSelectionSelectAllProc SelectAll;
  /** optional **/
  /* Properties */
    public AVDocSelectionCanPropertiesProc CanProperties;
    public AVDocSelectionPropertiesProc Properties;
  /* Delete */
    public AVDocSelectionCanDeleteProc CanDelete;
    public AVDocSelectionDeleteProc Delete;

  /* Copy */
    public AVDocSelectionCanCopyProc CanCopy;
    public AVDocSelectionCopyProc Copy;
  /* Misc. Routines */
    public AVDocSelectionEnumSelectionProc EnumSelection;
    public AVDocSelectionShowSelectionProc ShowSelection;

    /* Cut */
    public AVDocSelectionCanCutProc CanCut;
    public AVDocSelectionCutProc Cut;

    /* Paste */
    public AVDocSelectionCanPasteProc CanPaste;
    public AVDocSelectionPasteProc Paste;

    public AVDocSelectionKeyDownProc KeyDown;

    public AVDocSelectionHighlightSelectionProc HighlightSelection;

    public AVDocSelectionGetSelectionTypeProc GetSelectionType;

    public AVDocSelectionEnumPageRangesProc EnumPageRanges;
    ////////////////////////////
    //
    // NEW in Acrobat 5: Support for passing quad points into the SDK
    //

    public oldAVDocSelectionGetAVRectProc oldGetAVRect;

    /// <summary>
    /// Both old slots stay ahead of GetAVRect and ShowMenu, and removing either would shift every
    /// later offset, including Type.
    /// </summary>
    public oldAVDocSelectionShowMenuProc oldShowMenu;

    public AVDocSelectionGetAVRectProc GetAVRect;
    public AVDocSelectionShowMenuProc ShowMenu;

    public AVDocSelectionHighlightSelectionExProc HighlightSelectionEx;

    public AVDocSelectionAcquireQuadsProc AcquireQuads;

    public AVDocSelectionCanPasteFromPlatformProc CanPasteFromPlatform;
    public AVDocSelectionPasteFromPlatformProc PasteFromPlatform;
    public AVDocSelectionUnicodeKeyDownProc UnicodeKeyDown;


    /// <summary>
    /// After size (padded to 8) and 32 pointers, Type sits at offset 8 + 256 = 264 in a 64-bit
    /// process and at 4 + 128 = 132 in a 32-bit one. Trailing padding brings the totals to 272 and
    /// 136 bytes.
    /// </summary>
    public ushort Type;
  }
}
