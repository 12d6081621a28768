/*
 * Wraps an 8-byte native handle reference; CopyConstructBox copies one box into another through
 * AssignObjectHandleRef, and DestroyBox passes the box to FreeObjectHandleRef with no null check.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace APIUnmanagedBoxes;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct UnmanagedBox
{
	private long storage;

	[SpecialName]
	public unsafe static void CopyConstructBox(UnmanagedBox* target, UnmanagedBox* source)
	{
		if (target != null)
		{
			global::Module1.AssignObjectHandleRef((ObjectHandleRef*)(void*)target, (ObjectHandleRef*)source);
		}
	}

	[SpecialName]
	public unsafe static void DestroyBox(UnmanagedBox* box)
	{
		global::Module1.FreeObjectHandleRef((ObjectHandleRef*)(void*)box);
	}
}
