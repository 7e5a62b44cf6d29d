/*
 * Holds two opaque pointers and two 16-bit fields, laid out sequentially in declaration order for
 * marshalling.
 */
using System;

namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct AVOpenSaveDialogOutParamsRec
    {
        public IntPtr chosenFileSys;
        public IntPtr chosenPathName;
        public Int16 chosenFilterIndex;
        public Int16 launchFile;
    }
}
