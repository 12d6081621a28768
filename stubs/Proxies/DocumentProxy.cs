// Stand-in for the CAD host's proxy framework: the proxy of a native document.
namespace Autodesk.Revit.Proxy.DB;

internal unsafe class DocumentProxy : HostProxy
{
	internal DocumentProxy(global::ADocument* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}

	internal global::ADocument* getNativeObjectAsDocument()
	{
		return (global::ADocument*)GetNativeObject();
	}
}
