/*
 * A 32-bit option set where 0 is both kAVDocOpenWithNoFlags and the default value.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum AVDocOpenFlags : uint
	{
		kAVDocOpenWithNoFlags = 0,
		kAVDocOpenInNewWindow = 1,
	}
}
