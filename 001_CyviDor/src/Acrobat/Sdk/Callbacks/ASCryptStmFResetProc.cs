/*
 * Delegate that resets a crypt stream passed by reference, returning an int.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASCryptStmFResetProc(ref ASCryptStmRec stm);
}
