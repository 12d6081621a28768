/*
 * Wraps a native SiteInsertServiceData either as an owned pointer, released with iae and delete,
 * or as a weak SiteInsertServiceDataHandle link. getValidObject uses the owned pointer when it is
 * set, falls back to the handle, and throws when both are null. Dispose() releases the owned
 * object before disposing the handle. The finalizer releases only the owned object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB;

internal class SiteInsertServiceDataProxy : IDisposable
{
	protected readonly SiteInsertServiceDataHandle m_wpRefObject;

	protected unsafe global::SiteInsertServiceData* m_pOwnedObject;

	/// <summary>
	/// An owned object is kept in m_pOwnedObject and freed by this proxy; one that is not owned is
	/// reached through a weak handle linked to it. The handle exists either way, unlinked when owned.
	/// </summary>
	internal unsafe SiteInsertServiceDataProxy(global::SiteInsertServiceData* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		if (owned)
		{
			m_pOwnedObject = pNativeObj;
			m_wpRefObject = new SiteInsertServiceDataHandle(null);
		}
		else
		{
			m_wpRefObject = new SiteInsertServiceDataHandle(pNativeObj);
		}
	}

	~SiteInsertServiceDataProxy()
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
	/// Disposing calls iae and then delete. From the finalizer, the object goes to
	/// DiscardSiteInsertServiceData when iey() returns non-null, gets the same iae and delete pair
	/// when iex() is true, and otherwise is not released here.
	/// </summary>
	internal unsafe virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::SiteInsertServiceData* ptr = m_pOwnedObject;
		if (ptr != null)
		{
			if (disposing)
			{
				global::Module1.iae(ptr);
				global::Module1.delete(ptr, 112uL);
			}
			else if (global::Module1.iey() != null)
			{
				global::Module1.DiscardSiteInsertServiceData(global::Module1.hzu(global::Module1.iey()), m_pOwnedObject);
			}
			else if (global::Module1.iex())
			{
				if (m_pOwnedObject != null)
				{
					global::Module1.iae(m_pOwnedObject);
					global::Module1.delete(m_pOwnedObject, 112uL);
				}
			}
			// Once the pointer is null, later calls skip every branch, which keeps a repeated
			// Dispose from freeing twice.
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
			// KeepAlive holds the proxy until here, so its finalizer cannot release the object
			// while isValid is running.
			GC.KeepAlive(this);
			return result;
		}
	}

	protected unsafe global::SiteInsertServiceData* getValidObject()
	{
		global::SiteInsertServiceData* ptr = m_pOwnedObject;
		if (ptr == null)
		{
			ptr = m_wpRefObject.getValidPtr();
		}
		// Hit after an owned proxy has been released, because its handle was built unlinked, or
		// when a weak handle's getValidPtr returns null.
		if (ptr == null)
		{
			string text = "Cannot access disposed object of type SiteInsertServiceData.";
			throw new InvalidObjectExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Site\\SiteDBAPI\\gensrc\\APISiteInsertServiceDataProxy.cpp", 386, "Autodesk::Revit::Proxy::DB::SiteInsertServiceDataProxy::getValidObject"), text);
		}
		GC.KeepAlive(this);
		return ptr;
	}

	internal unsafe global::SiteInsertServiceData* getNativeObjectAsSiteInsertServiceData()
	{
		return getValidObject();
	}

	/// <summary>
	/// The handle's Dispose is in a finally block, so it runs even after the return or an exception
	/// from DestroyInstance. The finalizer path leaves the handle alone.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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
