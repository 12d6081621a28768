// Stand-in for the CAD host's proxy framework: the proxy of a native element placed as an instance.
namespace Autodesk.Revit.Proxy.DB;

internal abstract unsafe class InstanceProxy : ElementProxy
{
	protected InstanceProxy(void* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}
}
