/*
 * Delegate with no arguments that returns the file system's name as ushort.
 */
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate ushort ASFileSysGetFileSysNameProc();
}
