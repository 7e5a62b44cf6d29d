/*
 * Delegate called with an I/O request record by reference when a request finishes.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate void ASIODoneProc(ref ASIORequestRec req);
}
