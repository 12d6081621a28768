/*
 * Opaque eight-byte native C++ value whose single field is private.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std70;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct StdIteratorA
{
	private long storage;
}
