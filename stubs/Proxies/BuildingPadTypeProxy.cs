// Stand-in for the CAD host's proxy framework: the proxy of a native building pad type.
namespace Autodesk.Revit.Proxy.DB;

internal unsafe class BuildingPadTypeProxy : ElementTypeProxy
{
	internal BuildingPadTypeProxy(global::BuildingPadType* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}
}
