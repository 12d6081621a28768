/*
 * Keeps a weak link to a native ToposurfaceData. The linking constructor allocates a link with igi
 * and attaches the object through ibf with ibe's result; the parameterless constructor and a null
 * pointer both leave the link null. isValid and getValidPtr read the object through ibb, and every
 * release goes through deleteWeakPointer, which destroys the link once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.Revit;

internal partial class ToposurfaceDataHandle : IDisposable
{
	private unsafe ProxyLinkHandle* m_weakPtr;

	/// <summary>
	/// The unlinked form, used by an owned ToposurfaceDataProxy that holds its object directly.
	/// </summary>
	internal unsafe ToposurfaceDataHandle()
	{
		m_weakPtr = null;
	}

	/// <summary>
	/// Links the handle to pNativeObj in a link slot of its own; a null pointer leaves it unlinked.
	/// </summary>
	internal unsafe ToposurfaceDataHandle(ToposurfaceData* pNativeObj)
	{
		if (pNativeObj != null)
		{
			m_weakPtr = (ProxyLinkHandle*)global::Module1.igi(1uL, 8uL);
			global::Module1.ibf((ProxyLink*)m_weakPtr, global::Module1.ibe((ReferenceableClass*)pNativeObj));
		}
	}

	~ToposurfaceDataHandle()
	{
		Dispose(false);
	}

	private void DestroyInstance()
	{
		deleteWeakPointer();
	}

	private void FinalizeInstance()
	{
		deleteWeakPointer();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe bool isValid()
	{
		bool result = global::Module1.ibb((ProxyLink*)m_weakPtr) != null;
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Returns ibb's result after the Module1 validation calls; the proxy's getValidObject treats
	/// null as a disposed object.
	/// </summary>
	internal unsafe ToposurfaceData* getValidPtr()
	{
		global::Module1.validateManagedInstance(m_weakPtr);
		ToposurfaceData* result = (ToposurfaceData*)global::Module1.ibb((ProxyLink*)m_weakPtr);
		global::Module1.validateNativeInstance(result);
		GC.KeepAlive(this);
		return result;
	}

	private unsafe void deleteWeakPointer()
	{
		try
		{
			ProxyLinkHandle* ptr = m_weakPtr;
			if (ptr != null)
			{
				global::Module1.DestroyProxyLinkHandle(ptr, 1u);
			}
		}
		finally
		{
			// Clearing in finally keeps the field null even when DestroyProxyLinkHandle throws, so
			// repeated release calls do nothing.
			m_weakPtr = null;
		}
	}

	/// <summary>
	/// Both branches release identically, so managed disposal and finalization leave the same
	/// state.
	/// </summary>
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
