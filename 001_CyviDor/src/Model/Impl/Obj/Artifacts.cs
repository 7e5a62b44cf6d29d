/*
 * This container element groups artifacts in the model. It adds nothing to ModelElementContainer
 * except its registered type name and the ElementType it reports. The class is sealed, and its
 * constructor and GetElementType only log around their work.
 */
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using System;

namespace CyviDor.Model.Impl.Obj
{
  //
  // class Artifacts
  //
  public sealed class Artifacts : ModelElementContainer, IArtifacts
  {
    public static readonly String ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Artifacts);

    public Artifacts(IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifacts", "Artifacts", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifacts", "Artifacts", "Finish");
    }

    public override ElementType GetElementType() { LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifacts", "GetElementType", "Begin");LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Artifacts", "GetElementType", "Finish");return ElementType.Artifacts; }
  }
}
