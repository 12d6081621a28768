/*
 * Keeps a weak link to a native SiteSubRegion in a ProxyLinkSlot that the constructor allocates
 * and links. isValid reports whether ibb still yields an object, and getValidPtr returns that
 * object after the Module1 validation calls. Disposing and finalizing both end in
 * deleteWeakPointer, which destroys the slot and nulls the field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.Revit;

internal partial class SiteSubRegionHandle : IDisposable
{
	private unsafe ProxyLinkSlot* m_weakPtr;

	/// <summary>
	/// Links the handle to pNativeObj in a link slot of its own; a null pointer leaves it unlinked.
	/// </summary>
	internal unsafe SiteSubRegionHandle(SiteSubRegion* pNativeObj)
	{
		if (pNativeObj != null)
		{
			m_weakPtr = global::Module1.SetSiteSubRegionOnLink((ProxyLinkSlot*)global::Module1.igi(1uL, 8uL), pNativeObj);
		}
	}

	~SiteSubRegionHandle()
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
	/// The proxy's getValidObject relies on a null result here to raise its disposed-object
	/// exception.
	/// </summary>
	internal unsafe SiteSubRegion* getValidPtr()
	{
		global::Module1.validateManagedInstance(m_weakPtr);
		SiteSubRegion* result = (SiteSubRegion*)global::Module1.ibb((ProxyLink*)m_weakPtr);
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
			ProxyLinkSlot* ptr = m_weakPtr;
			if (ptr != null)
			{
				global::Module1.DestroyLinkHandle(ptr, 1u);
			}
		}
		finally
		{
			// The field is nulled even if DestroyLinkHandle throws, so a later Dispose or
			// finalizer sees null and skips the slot.
			m_weakPtr = null;
		}
	}

	/// <summary>
	/// The flag makes no difference: managed disposal and finalization free the slot in the same
	/// way.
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
