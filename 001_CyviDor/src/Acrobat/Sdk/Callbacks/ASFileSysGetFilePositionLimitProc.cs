/*
 * Delegate that reports the largest file position through a 64-bit reference.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysGetFilePositionLimitProc(ref ulong pos);
}
