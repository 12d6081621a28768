// Stand-in for the CAD host's proxy framework: a point or vector of three doubles.
namespace Autodesk.Revit.Proxy.DB;

internal class XYZProxy
{
	internal XYZProxy(double x, double y, double z)
	{
		X = x;
		Y = y;
		Z = z;
	}

	internal double X { get; }

	internal double Y { get; }

	internal double Z { get; }
}
