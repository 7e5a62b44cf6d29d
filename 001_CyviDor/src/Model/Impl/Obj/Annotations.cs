/*
 * This container element groups annotations in the model. It adds nothing to ModelElementContainer
 * except its registered type name and the ElementType it reports. The class is sealed, and its
 * constructor and GetElementType only log around their work.
 */
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Obj
{
  //
  // class Annotations
  //
  public sealed class Annotations : ModelElementContainer, IAnnotations
  {
    public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Annotations);

    public Annotations(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotations", "Annotations", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotations", "Annotations", "Finish");
    }

    public override ElementType GetElementType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotations", "GetElementType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Annotations", "GetElementType", "Finish");return ElementType.Annotations; }
  }
}
