// Stand-in for the CAD host's proxy framework: the proxy of a native element type.
namespace Autodesk.Revit.Proxy.DB;

internal abstract unsafe class ElementTypeProxy : ElementProxy
{
	protected ElementTypeProxy(void* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}
}
