/*
 * Munge actions as 16-bit values 0 to 7 by position, so inserting a member renumbers later ones.
 */
namespace CyviDor.Acrobat.Sdk.Enums
{
	public enum eASCabMungeAction : short
	{
		kASMungeRemove,
		kASMungeRemoveUnknown,
		kASMungeRemoveDefaults,
		kASMungeRemoveBadValues,
		kASMungeCopy,
		kASMungeReplace,
		kASMungeCopyMissing,
		kASMungeRemoveNulls,
	}
}
