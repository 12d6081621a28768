// Stand-in for the CAD host's proxy framework: the id of an external service, a Guid.
using System;

namespace Autodesk.Revit.Proxy.DB.ExternalService;

internal class ExternalServiceIdProxy
{
	internal ExternalServiceIdProxy(Guid guid)
	{
		Guid = guid;
	}

	internal Guid Guid { get; }
}
