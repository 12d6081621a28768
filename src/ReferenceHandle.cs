/*
 * Copies a native reference into an 8-byte handle through AssignReferenceHandle; a null target is
 * skipped.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ReferenceHandle
{
	private long storage;

	[SpecialName]
	public unsafe static void ResetAndAssign(ReferenceHandle* target, ReferenceHandle* source)
	{
		if (target != null)
		{
			*(long*)target = 0L;
			global::Module1.AssignReferenceHandle(target, source);
		}
	}
}
