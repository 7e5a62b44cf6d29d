/*
 * Delegate that pushes one character back onto a crypt stream, returning an int.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASCryptStmUnGetcProc(int ch, ref ASCryptStmRec stm);
}
