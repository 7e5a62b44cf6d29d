/*
 * Declares the signatures for name-tree entries being added or removed. The tree, key and value
 * all arrive as OPAQUE_64_BITS copies, and removal carries no value.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
	*  Type of the following acrobat PDNotifications(Callbacks):
	*   - PDNameTreeNameAdded
	*   - PDNameTreeNameRemoved
	*/

    public delegate void PDNameTreeNameAdded(
        OPAQUE_64_BITS NameTree,
        OPAQUE_64_BITS Key,
        OPAQUE_64_BITS Value,
        IntPtr clientData);
    public delegate void PDNameTreeNameRemoved(
    OPAQUE_64_BITS NameTree,
    OPAQUE_64_BITS Key,
    IntPtr clientData);
}
