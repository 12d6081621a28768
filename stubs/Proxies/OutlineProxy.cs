// Stand-in for the CAD host's proxy framework: the proxy of a native outline.
namespace Autodesk.Revit.Proxy.DB;

internal unsafe class OutlineProxy : HostProxy
{
	internal OutlineProxy(global::Outline* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}

	internal global::Outline* getNativeObjectAsOutline()
	{
		return (global::Outline*)GetNativeObject();
	}
}
