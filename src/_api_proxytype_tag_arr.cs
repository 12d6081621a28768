/*
 * Opaque one-byte native C++ type whose single field is private.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct _api_proxytype_tag_arr
{
	private byte storage;
}
