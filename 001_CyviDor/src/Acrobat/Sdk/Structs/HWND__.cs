/*
 * Holds a single int field named unused; its marshalled size is 4 bytes.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct HWND__
    {
        public int unused;
    }
}
