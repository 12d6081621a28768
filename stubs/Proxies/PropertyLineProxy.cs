// Stand-in for the CAD host's proxy framework: the proxy of a native property line.
using Autodesk.Revit.Proxy.DB;

namespace Autodesk.Revit.Proxy.DB.Architecture;

internal unsafe class PropertyLineProxy : ElementProxy
{
	internal PropertyLineProxy(global::Property* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}
}
