/*
 * Wraps a native PropertyTable, either owned, and then destroyed and freed by this proxy, or
 * reached weakly through a PropertyTableHandle. getValidObject picks the owned pointer first, then
 * the handle, and throws when both come back null. Dispose() frees the owned table and then
 * disposes the handle. The finalizer frees only the owned table.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB;

internal class PropertyTableEntryProxy : IDisposable
{
	protected readonly PropertyTableHandle m_wpRefObject;

	protected unsafe global::PropertyTable* m_pOwnedObject;

	/// <summary>
	/// An owned object is kept in m_pOwnedObject and freed by this proxy; one that is not owned is
	/// reached through a weak handle linked to it. The handle exists either way, unlinked when owned.
	/// </summary>
	internal unsafe PropertyTableEntryProxy(global::PropertyTable* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		if (owned)
		{
			m_pOwnedObject = pNativeObj;
			m_wpRefObject = new PropertyTableHandle(null);
		}
		else
		{
			m_wpRefObject = new PropertyTableHandle(pNativeObj);
		}
	}

	~PropertyTableEntryProxy()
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
	/// Disposing calls DestroyPropertyTable and then FreePropertyTable. From the finalizer, the
	/// table goes to DiscardPropertyTable when iey() is non-null, gets the same pair of calls when
	/// iex() is true, and otherwise stays as it is.
	/// </summary>
	internal unsafe virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::PropertyTable* ptr = m_pOwnedObject;
		if (ptr != null)
		{
			if (disposing)
			{
				global::Module1.DestroyPropertyTable(ptr);
				global::Module1.FreePropertyTable(ptr);
			}
			else if (global::Module1.iey() != null)
			{
				global::Module1.DiscardPropertyTable(global::Module1.hzu(global::Module1.iey()), m_pOwnedObject);
			}
			else if (global::Module1.iex())
			{
				if (m_pOwnedObject != null)
				{
					global::Module1.DestroyPropertyTable(m_pOwnedObject);
					global::Module1.FreePropertyTable(m_pOwnedObject);
				}
			}
			// Clearing the pointer on every branch means a second call finds null and frees
			// nothing more.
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
			// KeepAlive stops the proxy from becoming collectable before the handle check returns,
			// so the finalizer cannot run during it.
			GC.KeepAlive(this);
			return result;
		}
	}

	protected unsafe global::PropertyTable* getValidObject()
	{
		global::PropertyTable* ptr = m_pOwnedObject;
		if (ptr == null)
		{
			ptr = m_wpRefObject.getValidPtr();
		}
		// Both an owned proxy after release and a weak proxy whose handle returns null end up
		// here.
		if (ptr == null)
		{
			string text = "Cannot access disposed object of type PropertyTable.";
			throw new InvalidObjectExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Site\\SiteDBAPI\\gensrc\\APIPropertyTableProxy.cpp", 258, "Autodesk::Revit::Proxy::DB::PropertyTableEntryProxy::getValidObject"), text);
		}
		GC.KeepAlive(this);
		return ptr;
	}

	internal unsafe global::PropertyTable* getNativeObjectAsPropertyTable()
	{
		return getValidObject();
	}

	/// <summary>
	/// The finally still disposes the handle after the return and when DestroyInstance throws. The
	/// finalizer path reaches only the owned table.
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
