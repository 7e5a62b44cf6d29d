/*
 * Ten annotation operations as 16-bit values 0 to 9 by declaration position; reordering them
 * changes what native code receives.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eAVAnnotOp : short
	{
		kAVAnnotAcceptFocus,
		kAVAnnotLostFocus,
		kAVAnnotDefaultAction,
		kAVAnnotShowMenu,
		kAVAnnotSuspendFocus,
		kAVAnnotResumeFocus,
		kAVAnnotDoPageHasOpened,
		kAVAnnotDoPageHasClosed,
		kAVAnnotDoPageIsInView,
		kAVAnnotDoPageIsNotInView
	}
}
