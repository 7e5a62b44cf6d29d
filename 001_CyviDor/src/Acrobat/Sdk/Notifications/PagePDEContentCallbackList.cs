using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
	*  Type of the following Acrobat Notifications(Callbacks):
	*   - PagePDEContentDidChange
	*   - PagePDEContentNotCached
	*/

    public delegate void PagePDEContentDidChange(
    IntPtr pdPage,
    IntPtr pagesPDEContent);
    public delegate void PagePDEContentNotCached(
IntPtr pdPage,
IntPtr pagesPDEContent);
}
