/*
 * Reserves 116 bytes of native layout; the size comes from the attribute, not the one long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 116)]
[NativeCppClass]
[UnsafeValueType]
internal struct OpaqueRecord116
{
	private long storage;
}
