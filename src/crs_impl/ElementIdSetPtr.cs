/*
 * Opaque eight-byte native C++ value whose single field is private.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace crs_impl;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ElementIdSetPtr
{
	private long storage;
}
