/*
 * Reserves 118 bytes of native layout; the attribute, not the single long field, sets its size.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 118)]
[NativeCppClass]
[UnsafeValueType]
internal struct OpaqueRecord118
{
	private long storage;
}
