/*
 * Describes toolbar placement with 16-bit flags, 32-bit stack, offset and order values, and an
 * AVRect embedded inline by value.
 */
using System;
using System.Runtime.InteropServices;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVToolBarPositionRec
    {
        public uint size;
        public ushort inDoc;
        public Int16 dockPosition;
        /// <summary>
        /// Marshalled as a pointer to a separately allocated ANSI copy, so native code sees a char
        /// pointer here, not inline characters.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string floatingWindowName;
        public Int32 stackNum;
        public Int32 offset;
        public Int32 order;
        public AVRect windowFrame;
        public Int16 layout;
        public ushort hidden;
        public ushort windowHidden;
    }
}
