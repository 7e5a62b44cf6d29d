/*
 * Delegate that starts an asynchronous write described by an I/O request record.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysAsyncWriteProc(ref ASIORequestRec req);
}
