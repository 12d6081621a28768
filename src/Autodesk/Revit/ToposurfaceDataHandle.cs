using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.Revit;

internal partial class ToposurfaceDataHandle : IDisposable
{
	/// <summary>
	/// Weak link to native ToposurfaceData; it starts as null and is released here but never owns
	/// the data.
	/// </summary>
	private unsafe ProxyLinkHandle* m_weakPtr;

	internal unsafe ToposurfaceDataHandle()
	{
		m_weakPtr = null;
	}

	private void DestroyInstance()
	{
		deleteWeakPointer();
	}

	private void FinalizeInstance()
	{
		deleteWeakPointer();
	}

	private unsafe void deleteWeakPointer()
	{
		// The field is nulled in finally so the link cannot be destroyed twice, even if
		// destruction throws.
		try
		{
			ProxyLinkHandle* ptr = m_weakPtr;
			if (ptr != null)
			{
				void* value = global::Module1.DestroyProxyLinkHandle(ptr, 1u);
			}
		}
		finally
		{
			m_weakPtr = null;
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			deleteWeakPointer();
			return;
		}
		deleteWeakPointer();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
