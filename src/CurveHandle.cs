/*
 * Holds one 8-byte GCurve pointer and moves it between handles, zeroing the source so only the
 * target keeps it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CurveHandle
{
	private long storage;

	[SpecialName]
	public unsafe static void MoveAssignCurve(CurveHandle* target, CurveHandle* source)
	{
		if (target != null)
		{
			// Example: source p and target q end as target p and source 0; when target equals
			// source, p survives because it is read first.
			GCurve* ptr = (GCurve*)(*(long*)source);
			*(long*)source = 0L;
			*(long*)target = (long)ptr;
		}
	}
}
