namespace CyviDor.Model.Impl.Obj
{
	/// A container of zero or more role map elements.
	/// <para>
	/// The set of <b>RoleMapping</b> objects represents the mapping between a local structure type and one of the Standard Types. This will
	/// be empty in the case that the local structure types map one-to-one to the Standard Types.
	/// </para>
	public sealed class RoleMap : ModelElementContainer, IRoleMap
	{
		#region IRoleMap

		//element type name
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.RoleMap);

		/// <summary>
		/// Container of role mappings; empty when local structure types map one-to-one.
		/// </summary>
		public RoleMap(Common.IInternalModel model) : base(ModelElementTypeName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "RoleMap", "RoleMap", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "RoleMap", "RoleMap", "Finish");
    }

    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "RoleMap", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "RoleMap", "GetElementType", "Finish");
      return ElementType.RoleMap;
    }

    #endregion

  }
}
