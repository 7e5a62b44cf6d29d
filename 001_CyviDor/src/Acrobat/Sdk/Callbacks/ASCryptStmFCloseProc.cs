/*
 * Delegate that closes a crypt stream passed by reference, returning an int status.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASCryptStmFCloseProc(ref ASCryptStmRec stm);
}
