/*
 * Opaque one-byte native C++ type whose single field is private.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace crs;

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct NativeVectorE
{
	private byte storage;
}
