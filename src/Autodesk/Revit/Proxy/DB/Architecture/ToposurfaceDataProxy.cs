/*
 * Wraps a native ToposurfaceData either as an owned pointer that this proxy releases with ibt and
 * iaj, or as a weak ToposurfaceDataHandle link. getValidObject tries the owned pointer first, then
 * the handle, and throws when both are null. Dispose() frees the owned object and then the handle.
 * The finalizer frees only the owned object; the handle has a finalizer of its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Architecture;

internal class ToposurfaceDataProxy : IDisposable
{
	protected readonly ToposurfaceDataHandle m_wpRefObject;

	protected unsafe global::ToposurfaceData* m_pOwnedObject;

	/// <summary>
	/// An owned object is kept in m_pOwnedObject and freed by this proxy; one that is not owned is
	/// reached through a weak handle linked to it. The handle exists either way, unlinked when owned.
	/// </summary>
	internal unsafe ToposurfaceDataProxy(global::ToposurfaceData* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		if (owned)
		{
			m_pOwnedObject = pNativeObj;
			// The parameterless handle starts unlinked, so an owned proxy depends on
			// m_pOwnedObject alone, and after release on a handle that links to nothing.
			m_wpRefObject = new ToposurfaceDataHandle();
		}
		else
		{
			m_wpRefObject = new ToposurfaceDataHandle(pNativeObj);
		}
	}

	~ToposurfaceDataProxy()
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
	/// Disposing calls ibt and then iaj on the pointer. From the finalizer, the object goes to
	/// DiscardToposurfaceData when iey() is non-null, gets the same ibt and iaj pair when iex() is
	/// true, and otherwise is left alone.
	/// </summary>
	internal unsafe virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::ToposurfaceData* ptr = m_pOwnedObject;
		if (ptr != null)
		{
			if (disposing)
			{
				global::Module1.ibt(ptr);
				global::Module1.iaj(ptr);
			}
			else if (global::Module1.iey() != null)
			{
				global::Module1.DiscardToposurfaceData(global::Module1.hzu(global::Module1.iey()), m_pOwnedObject);
			}
			else if (global::Module1.iex())
			{
				if (m_pOwnedObject != null)
				{
					global::Module1.ibt(m_pOwnedObject);
					global::Module1.iaj(m_pOwnedObject);
				}
			}
			// Nulling the pointer makes any later call skip all branches, so the object is
			// released at most once by this proxy.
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
			// KeepAlive keeps the proxy reachable until the result is ready, so finalization
			// cannot free the object during the check.
			GC.KeepAlive(this);
			return result;
		}
	}

	protected unsafe global::ToposurfaceData* getValidObject()
	{
		global::ToposurfaceData* ptr = m_pOwnedObject;
		if (ptr == null)
		{
			ptr = m_wpRefObject.getValidPtr();
		}
		// Both sources are empty here: either an owned proxy after release, or a weak handle whose
		// getValidPtr returned null.
		if (ptr == null)
		{
			string text = "Cannot access disposed object of type ToposurfaceData.";
			throw new global::Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Site\\SiteDBAPI\\gensrc\\APIToposurfaceDataProxy.cpp", 153, "Autodesk::Revit::Proxy::DB::Architecture::ToposurfaceDataProxy::getValidObject"), text);
		}
		GC.KeepAlive(this);
		return ptr;
	}

	internal unsafe global::ToposurfaceData* getNativeObjectAsToposurfaceData()
	{
		return getValidObject();
	}

	/// <summary>
	/// The handle's Dispose sits in a finally block, so it runs after the return and also when
	/// DestroyInstance throws.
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
		ReleaseUnmanagedResources(false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
