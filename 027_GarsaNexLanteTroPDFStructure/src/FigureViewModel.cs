namespace GarsaNex.LanteTro.PDF.Structure
{
  using CyviDor.Model;
  using Infrastructure;
  using Infrastructure.Interfaces;
  using MonitoredUndo;
  using PDF.Infrastructure;
  using PDF.Infrastructure.Interfaces;
  using PDF.SataLiteResources;
  using PropertyTools;
  using System.Collections.Generic;

  /// <summary>
  /// ViewerModel for the Figure Element
  /// </summary>
  public class FigureViewModel : StructureElementViewModel, IFigureViewModel
  {
    #region Constructor
    /// <summary>
    /// Default Constructor which delegates to the Base Class Constructor
    /// </summary>
    /// <param name="modelElement"></param>
    /// <param name="parent"></param>
    public FigureViewModel(IStructureElement modelElement, IStructureViewModel parent) : base(modelElement, parent)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FigureViewModel", "FigureViewModel", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FigureViewModel", "FigureViewModel", "Finish");
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Creates a Caption StucturElement, based on the text children
    /// </summary>
    public void CreateCaption()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FigureViewModel", "CreateCaption", "Begin");
      if (Children != null)
      {
        // Drops any earlier multi-selection so the text children picked up below are the only
        // items taken into the caption.
        this.MultipleSelectionService.Clear();

        // create a list of text runs - we want to hold on while creating the caption
        List<IDragSource> dragAndDropList = new List<IDragSource>();

        // Only TextRun and Text children are gathered; other children stay under the figure.
        foreach (IStructureViewModel child in this.Children)
        {
          if (child is TextRunViewModel || child is TextViewModel)
          {
            dragAndDropList.Add(child as IDragSource);
          }
        }

        // A figure with no parent gets no caption, as the caption must sit beside it in the
        // parent.
        if (Parent != null)
        {
          // One undo batch holds creation, placement and the drop, so a single undo removes the
          // whole caption.
          using (UndoBatch batch = new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.CreateCaption, false))
          {
            // create a caption as a child of the figure's parent and as the next item after the figure
            var cap = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Caption), Parent.StructureElement), this.Parent);

            // The caption is placed right after the figure before the text is moved in, so it ends
            // up as the next sibling.
            this.DropModeSwitch(cap, DropPosition.After);

            // With no text children the caption is still created, only empty.
            if (dragAndDropList.Count > 0)
            {
              ((StructureElementAbstractViewModel)cap).Drop(dragAndDropList, DropPosition.Inside, false);
            }
          }
        }
      }
      LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FigureViewModel", "CreateCaption", "Finish");
    }
    #endregion
  }
}
