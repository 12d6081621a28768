/*
 * Opaque one-byte native C++ type whose single field is private.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std;

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct StdBcbTarget
{
	private byte storage;
}
