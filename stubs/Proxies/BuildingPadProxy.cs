// Stand-in for the CAD host's proxy framework: the proxy of a native building pad.
using Autodesk.Revit.Proxy.DB;

namespace Autodesk.Revit.Proxy.DB.Architecture;

internal unsafe class BuildingPadProxy : ElementProxy
{
	internal BuildingPadProxy(global::BuildingPad* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}
}
