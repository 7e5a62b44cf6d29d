namespace CyviDor.Acrobat.Sdk.Enums
{
	/// <summary>
	/// Duplex modes as 16-bit values 0, 1 and 2 in declaration order.
	/// </summary>
	public enum eAVBookletDuplexMode : short
	{
		kAVBooklet_BothSides,
		kAVBooklet_FrontSideOnly,
		kAVBooklet_BackSideOnly
	}
}
