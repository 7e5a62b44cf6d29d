/*
 * Delegate that queues a multi-block read with block pairs and their count.
 */
using CyviDor.Acrobat.Sdk.Structs;
using System;

namespace CyviDor.Acrobat.Sdk.Callbacks
{
    public delegate int ASFileSysMReadRequestProc(IntPtr f, IntPtr aFile, ref int blockPairs, int nBlockPairs);
}
