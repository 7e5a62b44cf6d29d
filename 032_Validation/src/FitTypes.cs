/*
 * Names of the PDF destination fit types, such as XYZ, Fit, FitH and FitR, as written in
 * destination arrays, plus UNSPECIFIED for when no fit type is given.
 */
namespace Validation
{
	/// <summary>
	/// See section 12.3.2 of the PDF specification.
	/// </summary>
	public class FitTypes
	{
		public static readonly string UNSPECIFIED = "";
		public static readonly string XYZ = "XYZ";
		public static readonly string FIT = "Fit";
		public static readonly string FITV = "FitV";
		public static readonly string FITH = "FitH";
		public static readonly string FITR = "FitR";
		public static readonly string FITB = "FitB";
		public static readonly string FITBH = "FitBH";
		public static readonly string FITBV = "FitBV";
	}
}
