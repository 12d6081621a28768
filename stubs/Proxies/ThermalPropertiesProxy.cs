// Stand-in for the CAD host's proxy framework: the proxy of a native analytical properties cell.
namespace Autodesk.Revit.Proxy.DB;

internal unsafe class ThermalPropertiesProxy : HostProxy
{
	internal ThermalPropertiesProxy(global::AnalyticalPropertiesCell* pNativeObj, bool owned) : base(pNativeObj, owned)
	{
	}
}
