/*
 * Delegate that marks end of data on a crypt stream, returning an int.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASCryptStmFPutEOFProc(ref ASCryptStmRec stm);
}
