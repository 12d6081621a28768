// Stand-in for the CAD host's proxy framework: an element id, held by value.
namespace Autodesk.Revit.Proxy.DB;

internal class ElementIdProxy
{
	internal ElementIdProxy(global::ElementId value)
	{
		Value = value;
	}

	internal global::ElementId Value { get; }
}
