/*
 * A 64-byte native buffer; DestroyBuffer reinterprets it as a NativeArray and passes it to
 * Module1.gvb.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std;

[StructLayout(LayoutKind.Sequential, Size = 64)]
[UnsafeValueType]
[NativeCppClass]
internal struct BufferStorage
{
	private long storage;

	[SpecialName]
	public unsafe static void DestroyBuffer(BufferStorage* buffer)
	{
		global::Module1.gvb((NativeArray*)buffer);
	}
}
