using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Autodesk.Revit;

/// <summary>
/// The weak handle of PropertyTableEntryProxy: a link to a native PropertyTable that it never owns.
/// </summary>
internal class PropertyTableHandle : IDisposable
{
	/// <summary>
	/// Weak link to the native PropertyTable; it is released here but never owns the table.
	/// </summary>
	private unsafe PropertyTableLinkSlot* m_weakPtr;

	/// <summary>
	/// Links the handle to pNativeObj in a link slot of its own; a null pointer leaves it unlinked.
	/// </summary>
	internal unsafe PropertyTableHandle(PropertyTable* pNativeObj)
	{
		if (pNativeObj != null)
		{
			m_weakPtr = global::Module1.SetPropertyTableOnLink((PropertyTableLinkSlot*)global::Module1.igi(1uL, 8uL), pNativeObj);
		}
	}

	~PropertyTableHandle()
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

	internal unsafe PropertyTable* getValidPtr()
	{
		// The link is validated before it is resolved, and the resolved native instance is
		// validated before it is returned.
		global::Module1.validateManagedInstance(m_weakPtr);
		PropertyTable* result = global::Module1.GetPropertyTableFromLink(m_weakPtr);
		global::Module1.validateNativeInstance(result);
		GC.KeepAlive(this);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe bool isValid()
	{
		bool result = global::Module1.GetPropertyTableFromLink(m_weakPtr) != null;
		GC.KeepAlive(this);
		return result;
	}

	private unsafe void deleteWeakPointer()
	{
		// The field is nulled in finally so a throwing destroy call cannot lead to a second
		// destroy.
		try
		{
			PropertyTableLinkSlot* ptr = m_weakPtr;
			if (ptr != null)
			{
				global::Module1.DestroyPropertyTableLinkHandle(ptr, 1u);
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
