/*
 * Delegate that refills a crypt stream's buffer, passed by reference, returning an int.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASCryptStmFilBufProc(ref ASCryptStmRec pistm);
}
