/*
 * Wraps a native SiteSubRegion in one of two ways: as an owned pointer that this proxy frees, or
 * as a weak SiteSubRegionHandle link to an object owned elsewhere. All access goes through
 * getValidObject, which tries the owned pointer first, falls back to the handle, and throws when
 * neither gives an object. Dispose() releases the owned object and then disposes the handle. The
 * finalizer releases only the owned object and leaves the handle to its own finalizer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Architecture;

internal class SiteSubRegionProxy : IDisposable
{
	protected readonly SiteSubRegionHandle m_wpRefObject;

	protected unsafe global::SiteSubRegion* m_pOwnedObject;

	/// <summary>
	/// An owned object is kept in m_pOwnedObject and freed by this proxy; one that is not owned is
	/// reached through a weak handle linked to it. The handle exists either way, unlinked when owned.
	/// </summary>
	internal unsafe SiteSubRegionProxy(global::SiteSubRegion* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		if (owned)
		{
			m_pOwnedObject = pNativeObj;
			m_wpRefObject = new SiteSubRegionHandle(null);
		}
		else
		{
			m_wpRefObject = new SiteSubRegionHandle(pNativeObj);
		}
	}

	~SiteSubRegionProxy()
	{
		Dispose(false);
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

	/// <summary>
	/// With disposing true, the object is destroyed and deleted at once. From the finalizer it goes
	/// to DiscardSiteSubRegion when iey() is non-null, is destroyed directly when iex() is true,
	/// and otherwise is not touched.
	/// </summary>
	internal unsafe virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::SiteSubRegion* ptr = m_pOwnedObject;
		if (ptr != null)
		{
			if (disposing)
			{
				global::Module1.DestroySiteSubRegion(ptr);
				global::Module1.delete(ptr, 24uL);
			}
			else if (global::Module1.iey() != null)
			{
				global::Module1.DiscardSiteSubRegion(global::Module1.hzu(global::Module1.iey()), m_pOwnedObject);
			}
			else if (global::Module1.iex())
			{
				if (m_pOwnedObject != null)
				{
					global::Module1.DestroySiteSubRegion(m_pOwnedObject);
					global::Module1.delete(m_pOwnedObject, 24uL);
				}
			}
			// The pointer is cleared on every branch, so a repeated call, such as a second
			// Dispose, finds null and does nothing.
			m_pOwnedObject = null;
		}
	}

	public unsafe bool IsValidObject
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result;
			if (m_pOwnedObject != null)
			{
				result = true;
			}
			else
			{
				result = m_wpRefObject.isValid();
			}
			// KeepAlive holds the proxy until the check is done, so its finalizer cannot release
			// the native object while the call is running.
			GC.KeepAlive(this);
			return result;
		}
	}

	protected unsafe global::SiteSubRegion* getValidObject()
	{
		global::SiteSubRegion* ptr = m_pOwnedObject;
		if (ptr == null)
		{
			ptr = m_wpRefObject.getValidPtr();
		}
		// Reached by an owned proxy after disposal, because its handle was built unlinked, or by a
		// weak proxy whose handle returns null.
		if (ptr == null)
		{
			string text = "Cannot access disposed object of type SiteSubRegion.";
			throw new InvalidObjectExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Site\\SiteDBAPI\\gensrc\\APISiteSubRegionProxy.cpp", 207, "Autodesk::Revit::Proxy::DB::Architecture::SiteSubRegionProxy::getValidObject"), text);
		}
		GC.KeepAlive(this);
		return ptr;
	}

	internal unsafe global::SiteSubRegion* getNativeObjectAsSiteSubRegion()
	{
		return getValidObject();
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// Even though the try block returns, the finally still disposes the handle, and it
			// does so even if releasing the owned object throws.
			try
			{
				DestroyInstance();
				return;
			}
			finally
			{
				m_wpRefObject.Dispose();
			}
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
