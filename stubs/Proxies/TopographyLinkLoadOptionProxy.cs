// Stand-in for the CAD host's proxy framework: the proxy of a native topography link-load option.
using Autodesk.Revit.Proxy.DB;

namespace Autodesk.Revit.Proxy.DB.Architecture;

internal unsafe class TopographyLinkLoadOptionProxy : HostProxy
{
	internal TopographyLinkLoadOptionProxy(global::TopographyLinkLoadOption* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}

	internal global::TopographyLinkLoadOption* getNativeObjectAsTopographyLinkLoadOption()
	{
		return (global::TopographyLinkLoadOption*)GetNativeObject();
	}

	protected override void FreeNative(void* pNativeObj)
	{
		global::Module1.DestroyTopographyLinkLoadOption((global::TopographyLinkLoadOption*)pNativeObj);
		global::Module1.FreeTopographyLinkLoadOption((global::TopographyLinkLoadOption*)pNativeObj);
	}
}
