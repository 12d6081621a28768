// Stand-in for the CAD host's proxy framework: a facet of a polymesh, by its three vertex indices.
namespace Autodesk.Revit.Proxy.DB;

internal class PolymeshFacetProxy
{
	internal PolymeshFacetProxy(int v1, int v2, int v3)
	{
		V1 = v1;
		V2 = v2;
		V3 = v3;
	}

	internal int V1 { get; }

	internal int V2 { get; }

	internal int V3 { get; }
}
