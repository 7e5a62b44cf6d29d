using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
     *  Type of the following Acrobat Notifications:
	*   - PDThreadDidChange      
	*/

    public delegate void PDThreadDidChange(OPAQUE_64_BITS thread, IntPtr clientData);
}
