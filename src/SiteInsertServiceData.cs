/*
 * Opaque 112-byte native C++ type; HostNew allocates blocks of that size.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 112)]
[NativeCppClass]
internal struct SiteInsertServiceData
{
	private long storage;
}
