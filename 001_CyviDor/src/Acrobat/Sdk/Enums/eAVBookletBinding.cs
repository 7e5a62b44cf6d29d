namespace CyviDor.Acrobat.Sdk.Enums
{
	/// <summary>
	/// Binding choices as 16-bit values 0 to 3 in declaration order.
	/// </summary>
	public enum eAVBookletBinding : short
	{
		kAVBookletBinding_Left,
		kAVBookletBinding_Right,
		kAVBookletBinding_LeftTall,
		kAVBookletBinding_RightTall,
    }
}
