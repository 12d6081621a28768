/*
 * Opaque one-byte native C++ type that scopes XYZ, an opaque 24-byte value.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct XYZUtils
{
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct XYZ
	{
		private double storage;
	}
}
