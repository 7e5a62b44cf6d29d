namespace Validation
{
	/// <summary>
	/// See section 12.5.2 of the PDF specifiation.
	/// </summary>
	public class AnnotationDictionaryKeys
	{
	}
}
