/*
 * Delegate that flushes a crypt stream buffer given one character, returning an int.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASCryptStmFlsBufProc(int ch, ref ASCryptStmRec stm);
}
