/*
 * Opaque one-byte native C++ type that also declares CriticalBlock, a nested opaque eight-byte
 * value.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct DiscardedObjectsHospice
{
	private byte storage;

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct CriticalBlock
	{
		private long storage;
	}
}
