/*
 * This page element adds no state of its own to PageElement. It only passes its registered type
 * name to the base constructor and reports ElementType.Bead, logging Begin and Finish around both.
 */
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Obj
{
  //
  // class Bead
  //
  public class Bead : PageElement, IBead
  {
    public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Bead);

    public Bead(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bead", "Bead", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bead", "Bead", "Finish");
    }

    public override ElementType GetElementType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bead", "GetElementType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Bead", "GetElementType", "Finish");return ElementType.Bead; }
  }
}
