/*
 * Declares the signatures for number-tree entries being added or removed. The key is a plain
 * Int32, while the tree and value arrive as OPAQUE_64_BITS copies.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Notifications
{
    /**
	*  Type of the PDNumTreeCallbacksList:
	*   - PDNumTreeNumAdded
	*   - PDNumTreeNumRemoved
	*/
    public delegate void PDNumTreeNumAdded(
        OPAQUE_64_BITS numTree,
        Int32 key,
        OPAQUE_64_BITS value,
        IntPtr clientData);
    public delegate void PDNumTreeNumRemoved(
        OPAQUE_64_BITS numTree,
        Int32 key,
        IntPtr clientData);
}
