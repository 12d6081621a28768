// Stand-in for the CAD host's proxy framework: the function id that its exceptions carry.
namespace Autodesk.Revit.Proxy.Exceptions;

internal class FunctionIdProxy
{
	internal FunctionIdProxy(string file, int line, string function)
	{
		File = file;
		Line = line;
		Function = function;
	}

	internal string File { get; }

	internal int Line { get; }

	internal string Function { get; }
}
