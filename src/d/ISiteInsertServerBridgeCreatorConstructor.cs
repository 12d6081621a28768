/*
 * Opaque one-byte native C++ type in namespace d, with only a private field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace d;

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct ISiteInsertServerBridgeCreatorConstructor
{
	private byte storage;
}
