// Stand-in for the CAD host's proxy framework: the base of its proxies over one native object.
// A proxy that owns its object frees it on Dispose, or when it is finalized, with the host's
// teardown for that type (FreeNative); one that does not own it only lets go of the pointer.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB;

internal abstract unsafe class HostProxy : IDisposable
{
	private void* m_pNativeObject;

	private readonly bool m_owned;

	protected HostProxy(void* pNativeObj, bool owned)
	{
		m_pNativeObject = pNativeObj;
		m_owned = owned;
	}

	~HostProxy()
	{
		Dispose(false);
	}

	public bool IsValidObject => m_pNativeObject != null;

	protected void* GetNativeObject([CallerMemberName] string function = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
	{
		if (m_pNativeObject == null)
		{
			throw new InvalidObjectExceptionProxy(new FunctionIdProxy(Path.GetFileName(file), line, function), "Cannot access disposed object of type " + GetType().Name + ".");
		}
		return m_pNativeObject;
	}

	protected virtual void FreeNative(void* pNativeObj)
	{
		global::Module1.hzx(pNativeObj);
	}

	protected virtual void Dispose(bool disposing)
	{
		void* pNativeObj = m_pNativeObject;
		m_pNativeObject = null;
		if (m_owned && pNativeObj != null)
		{
			FreeNative(pNativeObj);
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
