// Stand-in for the CAD host's proxy framework: thrown when a converter is given a null it refuses.
using System;

namespace Autodesk.Revit.Proxy.Exceptions;

internal class ArgumentNullExceptionProxy : ArgumentNullException
{
	internal ArgumentNullExceptionProxy(FunctionIdProxy functionId, string argName, string message) : base(argName, message)
	{
		FunctionId = functionId;
	}

	internal FunctionIdProxy FunctionId { get; }
}
