/*
 * Exercises the lifetime rules of site proxies against the host's per-object event log. Owned
 * proxies run their type's teardown on the first Dispose only, then refuse access. Weak proxies
 * never tear down and turn invalid once the host destroys their object. Abandoned owned proxies
 * are freed through the hospice, or directly only when the host allows it. The assembly attribute
 * turns off parallel runs, since these tests switch shared host settings and rely on collection
 * timing.
 */
using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;
using Autodesk.Revit.Proxy.Exceptions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiteModule.Tests;

public unsafe class SiteProxyTests
{
	/// <summary>
	/// Shared check for an owned proxy: it is valid first, and two Dispose calls record the
	/// teardown only once. After that it is invalid, and access throws with a message built from
	/// the type name.
	/// </summary>
	private static void AssertOwnedLifecycle(IDisposable proxy, Func<bool> isValid, Action access, void* p, string type, params string[] teardown)
	{
		Assert.True(isValid());
		access();
		proxy.Dispose();
		Assert.Equal(teardown, Module1.HostEvents(p));
		proxy.Dispose();
		Assert.Equal(teardown, Module1.HostEvents(p));
		Assert.False(isValid());
		InvalidObjectExceptionProxy refused = Assert.Throws<InvalidObjectExceptionProxy>(access);
		Assert.Equal("Cannot access disposed object of type " + type + ".", refused.Message);
	}

	[Fact]
	public void OwnedSubRegionFromItsSlotIsFreedOnceByDispose()
	{
		SiteSubRegion* region = Module1.HostNew<SiteSubRegion>();
		SiteSubRegion* slot = region;
		SiteSubRegionProxy proxy = null;
		// Wrapping from an owned slot takes the pointer and nulls the slot, so only the proxy
		// frees the region.
		Module1.WrapSiteSubRegionPtr((OwnedSiteSubRegionRef*)&slot, ref proxy);
		Assert.True(slot == null);
		AssertOwnedLifecycle(proxy, () => proxy.IsValidObject, () => proxy.getNativeObjectAsSiteSubRegion(), region, "SiteSubRegion", "DestroySiteSubRegion", "delete 24");
	}

	[Fact]
	public void OwnedToposurfaceDataPropertyTableAndSiteInsertDataEachGetTheirTeardown()
	{
		ToposurfaceData* data = Module1.HostNew<ToposurfaceData>();
		// Passing true makes the proxy the owner, so its Dispose drives the teardown checked
		// below.
		ToposurfaceDataProxy topo = (ToposurfaceDataProxy)Module1.ToposurfaceDataProxy_ToposurfaceData_Creator(data, true);
		AssertOwnedLifecycle(topo, () => topo.IsValidObject, () => topo.getNativeObjectAsToposurfaceData(), data, "ToposurfaceData", "ibt", "iaj");

		PropertyTable* table = Module1.HostNew<PropertyTable>();
		PropertyTableEntryProxy entry = new PropertyTableEntryProxy(table, true);
		AssertOwnedLifecycle(entry, () => entry.IsValidObject, () => entry.getNativeObjectAsPropertyTable(), table, "PropertyTable", "DestroyPropertyTable", "FreePropertyTable");

		SiteInsertServiceData* insert = Module1.HostNew<SiteInsertServiceData>();
		SiteInsertServiceDataProxy insertProxy = new SiteInsertServiceDataProxy(insert, true);
		AssertOwnedLifecycle(insertProxy, () => insertProxy.IsValidObject, () => insertProxy.getNativeObjectAsSiteInsertServiceData(), insert, "SiteInsertServiceData", "iae", "delete 112");
	}

	[Fact]
	public void WeakProxyTurnsInvalidOnlyWhenTheHostDestroysItsObject()
	{
		SiteSubRegion* gone = Module1.HostNew<SiteSubRegion>();
		SiteSubRegion* kept = Module1.HostNew<SiteSubRegion>();
		using SiteSubRegionProxy goneProxy = new SiteSubRegionProxy(gone, false);
		using SiteSubRegionProxy keptProxy = new SiteSubRegionProxy(kept, false);
		Assert.True(goneProxy.getNativeObjectAsSiteSubRegion() == gone);

		// Destroying one object through the host must invalidate only its own proxy.
		Module1.DestroySiteSubRegion(gone);

		Assert.False(goneProxy.IsValidObject);
		Assert.Throws<InvalidObjectExceptionProxy>(() => goneProxy.getNativeObjectAsSiteSubRegion());
		Assert.True(keptProxy.IsValidObject);
		Assert.True(keptProxy.getNativeObjectAsSiteSubRegion() == kept);
		// The kept object has seen no teardown at this point.
		goneProxy.Dispose();
		Assert.Empty(Module1.HostEvents(kept));
	}

	[Fact]
	public void WeakWrapsOfTablesAndSiteInsertDataFollowTheirObjects()
	{
		PropertyTable* table = Module1.HostNew<PropertyTable>();
		SiteInsertServiceData* insert = Module1.HostNew<SiteInsertServiceData>();
		PropertyTableEntryProxy entry = null;
		SiteInsertServiceDataProxy insertProxy = null;
		// Both wraps are weak, so after their Dispose calls the table's log holds only the host's
		// own destroy and free.
		Module1.WrapPropertyTable(table, ref entry);
		Module1.WrapOptionalSiteInsertServiceData(insert, ref insertProxy);
		Assert.True(entry.getNativeObjectAsPropertyTable() == table);
		Assert.True(insertProxy.IsValidObject);

		Module1.DestroyPropertyTable(table);
		Module1.FreePropertyTable(table);
		Module1.iae(insert);

		Assert.False(entry.IsValidObject);
		Assert.False(insertProxy.IsValidObject);
		entry.Dispose();
		insertProxy.Dispose();
		Assert.Equal(new[] { "DestroyPropertyTable", "FreePropertyTable" }, Module1.HostEvents(table));
	}

	/// <summary>
	/// NoInlining keeps the proxy local to this frame, so it is unreachable once the method
	/// returns.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static IntPtr AbandonOwnedSubRegion()
	{
		SiteSubRegion* region = Module1.HostNew<SiteSubRegion>();
		// The owning proxy is dropped at once, and only the raw pointer is returned for checking
		// the log.
		new SiteSubRegionProxy(region, true);
		return (IntPtr)region;
	}

	private static void CollectAbandoned()
	{
		GC.Collect();
		// Waiting ensures the finalizers of collected proxies have run before the asserts.
		GC.WaitForPendingFinalizers();
	}

	[Fact]
	public void CollectedOwnerGoesToTheHospiceWhichFreesItOnce()
	{
		Module1.HostSetHospice(true);
		try
		{
			IntPtr region = AbandonOwnedSubRegion();
			CollectAbandoned();
			// With the hospice on, finalization hands the region over without tearing it down, so
			// it stays live with an empty log.
			Assert.Empty(Module1.HostEvents((void*)region));
			Assert.True(Module1.HostIsLive((void*)region));

			Assert.True(Module1.HostEmptyHospice() >= 1);
			Assert.Equal(new[] { "DestroySiteSubRegion", "delete 24" }, Module1.HostEvents((void*)region));
			// Emptying the hospice again must not tear the region down a second time.
			Module1.HostEmptyHospice();
			Assert.Equal(2, Module1.HostEvents((void*)region).Length);
		}
		finally
		{
			// The switch is shared host state and is reset in finally, so a failed assert cannot
			// carry it into other tests.
			Module1.HostSetHospice(false);
		}
	}

	[Fact]
	public void WithoutHospiceACollectedOwnerIsFreedOnlyWhenTheHostAllowsIt()
	{
		IntPtr kept = AbandonOwnedSubRegion();
		CollectAbandoned();
		// With neither switch on, a collected owner stays live.
		Assert.True(Module1.HostIsLive((void*)kept));

		Module1.HostSetMayFreeWithoutHospice(true);
		try
		{
			IntPtr freed = AbandonOwnedSubRegion();
			CollectAbandoned();
			Assert.Equal(new[] { "DestroySiteSubRegion", "delete 24" }, Module1.HostEvents((void*)freed));
		}
		finally
		{
			Module1.HostSetMayFreeWithoutHospice(false);
		}
	}

	[Fact]
	public void TopographyProxiesFromTheirCreatorsDisposeThroughTheirBase()
	{
		SiteSurface* surface = Module1.HostNew<SiteSurface>();
		TopographyLink* link = Module1.HostNew<TopographyLink>();
		TopographyLinkType* linkType = Module1.HostNew<TopographyLinkType>();
		TopographyEditScope* scope = Module1.HostNew<TopographyEditScope>();
		// The link type is wrapped without ownership, so its Dispose leaves it live, while the
		// owned surface and scope each record hzx.
		HostProxy[] proxies =
		{
			(HostProxy)Module1.TopographySurfaceProxy_SiteSurface_Creator(surface, true),
			(HostProxy)Module1.TopographyLinkProxy_TopographyLink_Creator(link, true),
			(HostProxy)Module1.TopographyLinkTypeProxy_TopographyLinkType_Creator(linkType, false),
			(HostProxy)Module1.TopographyEditScopeProxy_TopographyEditScope_Creator(scope, true),
		};
		foreach (HostProxy proxy in proxies)
		{
			Assert.True(proxy.IsValidObject);
			proxy.Dispose();
			Assert.False(proxy.IsValidObject);
		}
		Assert.Equal(new[] { "hzx" }, Module1.HostEvents(surface));
		Assert.Equal(new[] { "hzx" }, Module1.HostEvents(scope));
		Assert.True(Module1.HostIsLive(linkType));
	}
}
