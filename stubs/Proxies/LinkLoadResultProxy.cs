// Stand-in for the CAD host's proxy framework: the proxy of a native link-load result.
namespace Autodesk.Revit.Proxy.DB;

internal unsafe class LinkLoadResultProxy : HostProxy
{
	internal LinkLoadResultProxy(global::LinkLoadResult* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}

	internal global::LinkLoadResult* getNativeObjectAsLinkLoadResult()
	{
		return (global::LinkLoadResult*)GetNativeObject();
	}

	protected override void FreeNative(void* pNativeObj)
	{
		global::Module1.DestroyLinkLoadResult((global::LinkLoadResult*)pNativeObj);
		global::Module1.FreeLinkLoadResult((global::LinkLoadResult*)pNativeObj);
	}
}
