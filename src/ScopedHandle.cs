/*
 * An 8-byte native handle whose destruction only forwards its address to Module1.FreeObjectHandle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ScopedHandle
{
	private long storage;

	[SpecialName]
	public unsafe static void DestroyScopedHandle(ScopedHandle* handle)
	{
		global::Module1.FreeObjectHandle(handle);
	}
}
