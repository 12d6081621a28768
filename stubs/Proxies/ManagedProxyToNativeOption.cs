// Stand-in for the CAD host's proxy framework: how a converter treats a null managed value.
namespace Autodesk.Revit.Proxy.DB;

internal enum ManagedProxyToNativeOption
{
	DisallowNull,
	AllowNull
}
