/*
 * An 8-byte native type id; DestroyTypeId only hands its address to Module1.hys.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ForgeTypeId
{
	private long storage;

	[SpecialName]
	public unsafe static void DestroyTypeId(ForgeTypeId* typeId)
	{
		global::Module1.hys(typeId);
	}
}
