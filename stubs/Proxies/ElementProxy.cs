// Stand-in for the CAD host's proxy framework: the proxy of a native element.
namespace Autodesk.Revit.Proxy.DB;

internal abstract unsafe class ElementProxy : HostProxy
{
	protected ElementProxy(void* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}
}
