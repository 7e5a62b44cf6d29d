/*
 * Delegate that starts an asynchronous read described by an I/O request record.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysAsyncReadProc(ref ASIORequestRec req);
}
