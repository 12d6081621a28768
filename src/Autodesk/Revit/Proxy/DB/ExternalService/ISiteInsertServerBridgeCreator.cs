using System;

namespace Autodesk.Revit.Proxy.DB.ExternalService;

/// <summary>
/// Makes the bridge through which the host's site-insert service hands its native data to this
/// module, and registers it with the host. The bridge is made once, however often create is
/// called.
/// </summary>
internal static class ISiteInsertServerBridgeCreator
{
	private static readonly object s_lock = new object();

	private static bool s_created;

	internal static void create()
	{
		lock (s_lock)
		{
			if (s_created)
			{
				return;
			}
			s_created = true;
		}
		global::Module1.RegisterSiteInsertServerBridge(Bridge);
	}

	private static unsafe SiteInsertServiceDataProxy Bridge(IntPtr nativeObj)
	{
		SiteInsertServiceDataProxy managedObj = null;
		global::Module1.WrapSiteInsertServiceData((global::SiteInsertServiceData*)nativeObj, ref managedObj);
		return managedObj;
	}
}
