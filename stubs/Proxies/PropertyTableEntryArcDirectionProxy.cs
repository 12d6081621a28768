// Stand-in for the CAD host's proxy framework: the managed enum that mirrors the native one by value.
namespace Autodesk.Revit.Proxy.DB;

internal enum PropertyTableEntryArcDirectionProxy
{
}
