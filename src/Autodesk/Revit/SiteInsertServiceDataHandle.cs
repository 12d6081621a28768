/*
 * Keeps a weak link to a native SiteInsertServiceData in a SiteInsertLinkSlot that the constructor
 * allocates. isValid and getValidPtr both read the linked object through ibb. Every release path,
 * whether disposing or finalizing, goes through deleteWeakPointer, which destroys the slot and
 * clears the field so that a second release does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.Revit;

internal partial class SiteInsertServiceDataHandle : IDisposable
{
	private unsafe SiteInsertLinkSlot* m_weakPtr;

	/// <summary>
	/// Links the handle to pNativeObj in a link slot of its own; a null pointer leaves it unlinked.
	/// </summary>
	internal unsafe SiteInsertServiceDataHandle(SiteInsertServiceData* pNativeObj)
	{
		if (pNativeObj != null)
		{
			m_weakPtr = global::Module1.SetSiteInsertDataOnLink((SiteInsertLinkSlot*)global::Module1.igi(1uL, 8uL), pNativeObj);
		}
	}

	~SiteInsertServiceDataHandle()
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

	/// <summary>
	/// Runs the two Module1 validation calls around the read and returns whatever ibb yields; the
	/// proxy's getValidObject then checks that result for null.
	/// </summary>
	internal unsafe SiteInsertServiceData* getValidPtr()
	{
		global::Module1.validateManagedInstance(m_weakPtr);
		SiteInsertServiceData* result = (SiteInsertServiceData*)global::Module1.ibb((ProxyLink*)m_weakPtr);
		global::Module1.validateNativeInstance(result);
		GC.KeepAlive(this);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe bool isValid()
	{
		bool result = global::Module1.ibb((ProxyLink*)m_weakPtr) != null;
		GC.KeepAlive(this);
		return result;
	}

	private unsafe void deleteWeakPointer()
	{
		try
		{
			SiteInsertLinkSlot* ptr = m_weakPtr;
			if (ptr != null)
			{
				global::Module1.DestroySiteInsertHandle(ptr, 1u);
			}
		}
		finally
		{
			// Clearing the field in finally leaves it null even if the destroy call throws, so no
			// later call tries to destroy the slot again.
			m_weakPtr = null;
		}
	}

	/// <summary>
	/// Both branches release the same way, so Dispose and the finalizer free the slot identically.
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
