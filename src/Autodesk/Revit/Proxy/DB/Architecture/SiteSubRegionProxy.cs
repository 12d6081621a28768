using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Architecture;

/// <summary>
/// Wraps a native SiteSubRegion either by owning it or through a weak handle; the owned pointer
/// takes precedence.
/// </summary>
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

	internal unsafe virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::SiteSubRegion* ptr = m_pOwnedObject;
		global::SiteSubRegion* ptr2;
		global::SiteSubRegion* ptr3;
		global::DiscardedObjectsHospice* ptr4;
		if (ptr != null)
		{
			if (disposing)
			{
				ptr2 = ptr;
				global::Module1.DestroySiteSubRegion(ptr2);
				// The size passed to delete must match the native object size of 24 bytes.
				global::Module1.delete(ptr2, 24uL);
			}
			else if (global::Module1.iey() != null)
			{
				ptr4 = global::Module1.hzu(global::Module1.iey());
				global::SiteSubRegion* ptr5 = m_pOwnedObject;
				global::Module1.DiscardSiteSubRegion(ptr4, ptr5);
			}
			else if (global::Module1.iex())
			{
				ptr3 = m_pOwnedObject;
				if (ptr3 != null)
				{
					global::Module1.DestroySiteSubRegion(ptr3);
					global::Module1.delete(ptr3, 24uL);
				}
			}
			// Cleared on every path so a second release does nothing.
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
			GC.KeepAlive(this);
			return result;
		}
	}

	protected unsafe global::SiteSubRegion* getValidObject()
	{
		global::SiteSubRegion* ptr = m_pOwnedObject;
		global::SiteSubRegion* ptr2;
		if (ptr != null)
		{
			ptr2 = ptr;
		}
		else
		{
			ptr2 = m_wpRefObject.getValidPtr();
		}
		// Null from either source means the region was released or no longer exists, so access is
		// refused.
		if (ptr2 == null)
		{
			string text = "Cannot access disposed object of type SiteSubRegion.";
			throw new InvalidObjectExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Site\\SiteDBAPI\\gensrc\\APISiteSubRegionProxy.cpp", 207, "Autodesk::Revit::Proxy::DB::Architecture::SiteSubRegionProxy::getValidObject"), text);
		}
		GC.KeepAlive(this);
		return ptr2;
	}

	internal unsafe global::SiteSubRegion* getNativeObjectAsSiteSubRegion()
	{
		return getValidObject();
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// The weak handle is disposed in finally so it is released even if freeing the owned
			// region throws.
			try
			{
				DestroyInstance();
				return;
			}
			finally
			{
				((IDisposable)(object)m_wpRefObject).Dispose();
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
