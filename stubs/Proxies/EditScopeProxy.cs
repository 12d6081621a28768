// Stand-in for the CAD host's proxy framework: the proxy of a native edit scope.
namespace Autodesk.Revit.Proxy.DB;

internal abstract unsafe class EditScopeProxy : HostProxy
{
	protected EditScopeProxy(void* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}
}
