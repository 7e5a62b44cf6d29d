/*
 * Holds one encoding name on a model element whose type name comes from ElementType.NameEncoding.
 * The getter and setter read and write a private field, and each logs Begin and Finish through the
 * action logger.
 */
namespace CyviDor.Model.Impl.Obj
{
	/// A name encoding element.
	internal class NameEncoding : ModelElement, INameEncoding
	{
		#region NameEncoding

		//attribute names
		public static readonly string NameAttributeName = "name";

		//element type name
		public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.NameEncoding);

		public NameEncoding(Common.IInternalModel model) : base(ModelElementTypeName, model)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "NameEncoding", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "NameEncoding", "Finish");
		}

    /// <summary>
    /// Returns the same enum value that built the type name passed to the base constructor.
    /// </summary>
    public override ElementType GetElementType()
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "GetElementType", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "GetElementType", "Finish");
      return ElementType.NameEncoding;
    }

    public string GetEncodingName()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "GetEncodingName", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "GetEncodingName", "Finish");
			return _name;
		}

		/// <summary>
		/// Sets the encoding name.
		/// </summary>
		public void SetEncodingName(string encodingName)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "SetEncodingName", "Begin");
			_name = encodingName;
			LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NameEncoding", "SetEncodingName", "Finish");
		}

		/// <summary>
		/// Starts as an empty string, not null, so GetEncodingName returns "" until SetEncodingName
		/// is called. SetEncodingName stores its argument as given, null included.
		/// </summary>
		string _name = string.Empty;

		#endregion
	}
}
