/*
 * Extends InstanceProxy for a native TopographyLink and adds no fields, so its own release step is
 * empty and disposal is chained straight to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Architecture;

internal class TopographyLinkProxy : InstanceProxy
{
	internal unsafe TopographyLinkProxy(global::TopographyLink* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned) : base(pNativeObj, owned)
	{
	}

	private void DestroyInstance()
	{
		ReleaseUnmanagedResources(disposing: true);
		GC.SuppressFinalize(this);
	}

	private void FinalizeInstance()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	internal virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	/// <summary>
	/// Order is derived step first, then the base, with the same flag. The finally still runs after
	/// the return and when DestroyInstance throws, so the base is never skipped.
	/// </summary>
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				DestroyInstance();
				return;
			}
			finally
			{
				base.Dispose(true);
			}
		}
		try
		{
			FinalizeInstance();
		}
		finally
		{
			base.Dispose(false);
		}
	}
}
