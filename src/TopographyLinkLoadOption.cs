/*
 * Opaque forty-byte native C++ type whose only declared field is private.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct TopographyLinkLoadOption
{
	private long storage;
}
