/*
 * Wraps a single uint flags word as a one-field record.
 */
namespace CyviDor.Acrobat.Sdk.Structs
{
    public struct PDEPSAttrs
    {
        public uint flags;
    }
}
