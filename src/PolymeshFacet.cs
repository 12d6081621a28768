/*
 * Opaque twelve-byte native C++ value whose only declared field is private.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct PolymeshFacet
{
	private int storage;
}
