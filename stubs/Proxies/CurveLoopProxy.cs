// Stand-in for the CAD host's proxy framework: the proxy of a native curve loop; an owned loop is freed with iax and hzd.
namespace Autodesk.Revit.Proxy.DB;

internal unsafe class CurveLoopProxy : HostProxy
{
	internal CurveLoopProxy(global::CurveLoop* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}

	internal global::CurveLoop* getNativeObjectAsCurveLoop()
	{
		return (global::CurveLoop*)GetNativeObject();
	}

	protected override void FreeNative(void* pNativeObj)
	{
		global::Module1.iax((global::CurveLoop*)pNativeObj);
		global::Module1.hzd((global::CurveLoop*)pNativeObj);
	}
}
