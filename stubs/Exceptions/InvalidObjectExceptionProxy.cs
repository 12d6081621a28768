// Stand-in for the CAD host's proxy framework: thrown when a proxy's native object is gone.
using System;

namespace Autodesk.Revit.Proxy.Exceptions;

internal class InvalidObjectExceptionProxy : InvalidOperationException
{
	internal InvalidObjectExceptionProxy(FunctionIdProxy functionId, string message) : base(message)
	{
		FunctionId = functionId;
	}

	internal FunctionIdProxy FunctionId { get; }
}
