/*
 * A native definition id, fixed at 16 bytes by its layout; DestroyDefinitionId only forwards its
 * address to Module1.hyu.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct FailureDefinitionId
{
	private int storage;

	[SpecialName]
	public unsafe static void DestroyDefinitionId(FailureDefinitionId* definitionId)
	{
		global::Module1.hyu(definitionId);
	}
}
