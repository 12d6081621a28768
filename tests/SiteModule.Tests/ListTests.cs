/*
 * Round-trips managed lists through the native list converters and back through the Wrap methods.
 * Each test fills a native list slot, either from a managed list or directly through the host. It
 * reads the block with NativeElements to check element order and layout, then wraps the slot back
 * into proxies to compare values. The null rules of ManagedProxyToNativeParameter, empty input,
 * and the ownership taken by owner-list wraps are checked too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Architecture;
using Xunit;

namespace SiteModule.Tests;

public unsafe class ListTests
{
	/// <summary>
	/// Shared parameter that forbids null; its name is what the thrown exception reports as
	/// ParamName in the null-list test.
	/// </summary>
	private static readonly ManagedProxyToNativeParameter Refuse = new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.DisallowNull, "points");

	/// <summary>
	/// The slot's first word points to the element block, and the count is the byte distance from
	/// that block to the pointer iba returns, divided by sizeof(T). For example, three XYZ points
	/// read as double span 72 bytes, which gives nine elements.
	/// </summary>
	private static T[] NativeElements<T>(void* list) where T : unmanaged
	{
		T* block = *(T**)list;
		return new Span<T>(block, (int)(((byte*)Module1.iba(block) - (byte*)block) / sizeof(T))).ToArray();
	}

	[Fact]
	public void XYZsAndFacetsReachTheNativeSideInOrderAndComeBack()
	{
		IList<XYZProxy> points = new List<XYZProxy> { new XYZProxy(1, 2, 3), new XYZProxy(-4, 5.5, 6), new XYZProxy(7, 8, -9) };
		XYZListPtr nativePoints = default;
		// The slot is cleared first, and the conversion lands in nativePoints, as the read below
		// shows.
		Module1.ConvertXYZListToNative(ref points, Module1.ClearXYZListPtr(&nativePoints), Refuse);
		IList<XYZProxy> pointsBack = null;
		Module1.WrapXYZList(&nativePoints, ref pointsBack);
		// Points lie flat as X, Y, Z doubles in list order, so three points give nine values.
		Assert.Equal(new double[] { 1, 2, 3, -4, 5.5, 6, 7, 8, -9 }, NativeElements<double>(&nativePoints));
		Assert.Equal(points.Select(p => (p.X, p.Y, p.Z)), pointsBack.Select(p => (p.X, p.Y, p.Z)));

		IList<PolymeshFacetProxy> facets = new List<PolymeshFacetProxy> { new PolymeshFacetProxy(0, 1, 2), new PolymeshFacetProxy(2, 1, 3) };
		AnyIndexedSlot nativeFacets = default;
		Module1.ConvertPolymeshFacetListToNative(ref facets, Module1.ClearPolymeshFacetListPtr(&nativeFacets), Refuse);
		IList<PolymeshFacetProxy> facetsBack = null;
		Module1.WrapPolymeshFacetList(&nativeFacets, ref facetsBack);
		// Each facet contributes its three vertex indices as ints, in list order.
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, NativeElements<int>(&nativeFacets));
		Assert.Equal(facets.Select(f => (f.V1, f.V2, f.V3)), facetsBack.Select(f => (f.V1, f.V2, f.V3)));
	}

	[Fact]
	public void ListsOfIntListsReachTheNativeSide()
	{
		IList<IList<int>> lists = new List<IList<int>> { new List<int> { 4, 5 }, new List<int>(), new List<int> { 6 } };
		IntListListPtr native = default;
		Module1.ConvertIntListListToNative(ref lists, Module1.ClearIntListListPtr(&native), Refuse);
		// The outer block holds one pointer per inner list, so inner + i is the slot of the i-th
		// inner list, which is read again with NativeElements.
		IntPtr* inner = *(IntPtr**)&native;
		Assert.Equal(3, NativeElements<IntPtr>(&native).Length);
		Assert.Equal(new[] { 4, 5 }, NativeElements<int>(inner));
		// The empty middle list leaves a zero pointer instead of an empty block.
		Assert.True(inner[1] == IntPtr.Zero);
		Assert.Equal(new[] { 6 }, NativeElements<int>(inner + 2));
	}

	[Fact]
	public void ListsOfSiteObjectsCarryTheirPointersInOrder()
	{
		IList<ToposurfaceDataProxy> data = new List<ToposurfaceDataProxy>();
		IList<CurveLoopProxy> loops = new List<CurveLoopProxy>();
		IList<PropertyTableEntryProxy> tables = new List<PropertyTableEntryProxy>();
		List<IntPtr> dataPointers = new List<IntPtr>(), loopPointers = new List<IntPtr>(), tablePointers = new List<IntPtr>();
		for (int i = 0; i < 3; i++)
		{
			ToposurfaceData* d = Module1.HostNew<ToposurfaceData>();
			CurveLoop* l = Module1.HostNew<CurveLoop>();
			PropertyTable* t = Module1.HostNew<PropertyTable>();
			// These proxies are made with false, and the converters must pass the same native
			// pointers through in order.
			data.Add((ToposurfaceDataProxy)Module1.ToposurfaceDataProxy_ToposurfaceData_Creator(d, false));
			loops.Add(new CurveLoopProxy(l, false));
			tables.Add(new PropertyTableEntryProxy(t, false));
			dataPointers.Add((IntPtr)d);
			loopPointers.Add((IntPtr)l);
			tablePointers.Add((IntPtr)t);
		}
		ToposurfaceDataListPtr nativeData = default;
		CurveLoopListPtr nativeLoops = default;
		PropertyTableEntryListPtr nativeTables = default;
		Module1.ConvertToposurfaceDataListToNative(ref data, Module1.ClearToposurfaceDataListPtr(&nativeData), Refuse);
		// These two slots get no Clear call and rely on starting zeroed from default.
		Module1.ConvertCurveLoopListToNative(ref loops, &nativeLoops, Refuse);
		Module1.ConvertPropertyTableEntryListToNative(ref tables, &nativeTables, Refuse);
		Assert.Equal(dataPointers, NativeElements<IntPtr>(&nativeData));
		Assert.Equal(loopPointers, NativeElements<IntPtr>(&nativeLoops));
		Assert.Equal(tablePointers, NativeElements<IntPtr>(&nativeTables));
	}

	[Fact]
	public void HostListsOfIdsAndStringsAndSetsOfIdsComeBackEqual()
	{
		ElementId[] ids = new ElementId[3];
		fixed (ElementId* first = ids)
		{
			// Each ElementId is written through its first 8 bytes as a long, giving -5, 95 and
			// 195.
			for (int i = 0; i < ids.Length; i++)
			{
				*(long*)(first + i) = 100 * i - 5;
			}
		}
		ElementIdListPtr nativeIds;
		StringArrayPtr nativeStrings;
		crs_impl.ElementIdSetPtr nativeSet;
		Module1.HostFillList(&nativeIds, ids);
		// The empty string in the middle must come back as an empty entry, not be dropped.
		Module1.HostFillStringList(&nativeStrings, new[] { "Böschung", "", "pad 2" });
		Module1.HostFillElementIdSet(&nativeSet, ids);

		IList<ElementIdProxy> idsBack = null;
		IList<string> stringsBack = null;
		ISet<ElementIdProxy> setBack = null;
		Module1.WrapElementIdList(&nativeIds, ref idsBack);
		Module1.WrapStringList(&nativeStrings, ref stringsBack);
		Module1.WrapElementIdSet(&nativeSet, ref setBack);
		Assert.Equal(ids, idsBack.Select(p => p.Value));
		Assert.Equal(new[] { "Böschung", "", "pad 2" }, stringsBack);
		// A set keeps no order, so both sides are sorted by their raw long value before comparing.
		Assert.Equal(ids.OrderBy(id => *(long*)&id), setBack.Select(p => p.Value).OrderBy(id => *(long*)&id));

		// Refilling the same set slot with no ids must wrap to an empty set that replaces the
		// earlier setBack.
		Module1.HostFillElementIdSet(&nativeSet, Array.Empty<ElementId>());
		Module1.WrapElementIdSet(&nativeSet, ref setBack);
		Assert.Empty(setBack);
	}

	[Fact]
	public void EmptyListsGiveEmptyNativeListsAndNullListsFollowTheNullRules()
	{
		IList<XYZProxy> empty = new List<XYZProxy>();
		XYZListPtr native;
		*(long*)&native = 1;
		// The slot was seeded with 1, so an empty list must overwrite it with zero, and wrapping
		// that zero gives an empty list rather than null.
		Module1.ConvertXYZListToNative(ref empty, &native, Refuse);
		Assert.Equal(0, *(long*)&native);
		IList<XYZProxy> back = null;
		Module1.WrapXYZList(&native, ref back);
		Assert.Empty(back);

		IList<IList<int>> none = null;
		// The slot lives in memory from igi and is seeded with 1, so each call's effect on it
		// shows.
		IntListListPtr* nativeNone = (IntListListPtr*)Module1.igi(1, 8);
		*(long*)nativeNone = 1;
		// With no parameter at all, a null list leaves the slot untouched.
		Module1.ConvertIntListListToNative(ref none, nativeNone, null);
		Assert.Equal(1, *(long*)nativeNone);
		// AllowNull writes zero for a null list.
		Module1.ConvertIntListListToNative(ref none, nativeNone, new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.AllowNull, "lists"));
		Assert.Equal(0, *(long*)nativeNone);
		// DisallowNull throws, and ParamName comes from the parameter's name, not from the list
		// variable.
		Assert.Equal("points", Assert.Throws<Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy>(() => Module1.ConvertIntListListToNative(ref none, nativeNone, Refuse)).ParamName);
	}

	[Fact]
	public void OwnerListWrapsHandEachElementToAProxyThatFreesItOnce()
	{
		IntPtr[] data = { (IntPtr)Module1.HostNew<ToposurfaceData>(), (IntPtr)Module1.HostNew<ToposurfaceData>() };
		IntPtr[] loops = { (IntPtr)Module1.HostNew<CurveLoop>(), (IntPtr)Module1.HostNew<CurveLoop>() };
		IntPtr[] tables = { (IntPtr)Module1.HostNew<PropertyTable>(), (IntPtr)Module1.HostNew<PropertyTable>() };
		ToposurfaceDataListRef nativeData;
		CurveLoopListRef nativeLoops;
		PropertyTableEntryListRef nativeTables;
		Module1.HostFillList(&nativeData, data);
		Module1.HostFillList(&nativeLoops, loops);
		Module1.HostFillList(&nativeTables, tables);

		IList<ToposurfaceDataProxy> dataProxies = null;
		IList<CurveLoopProxy> loopProxies = null;
		IList<PropertyTableEntryProxy> tableProxies = null;
		Module1.WrapToposurfaceDataList(&nativeData, ref dataProxies);
		Module1.WrapCurveLoopList(&nativeLoops, ref loopProxies);
		Module1.WrapPropertyTableEntryList(&nativeTables, ref tableProxies);
		// An owner-list wrap takes each element, so every native slot reads zero afterwards.
		Assert.All(NativeElements<IntPtr>(&nativeData).Concat(NativeElements<IntPtr>(&nativeLoops)).Concat(NativeElements<IntPtr>(&nativeTables)), slot => Assert.Equal(IntPtr.Zero, slot));
		Assert.True(loopProxies[1].getNativeObjectAsCurveLoop() == (CurveLoop*)loops[1]);

		// Each proxy is disposed twice, yet the logs below must show one teardown pair per object.
		foreach (IDisposable proxy in dataProxies.Concat<IDisposable>(loopProxies).Concat(tableProxies))
		{
			proxy.Dispose();
			proxy.Dispose();
		}
		Assert.All(data, p => Assert.Equal(new[] { "ibt", "iaj" }, Module1.HostEvents((void*)p)));
		Assert.All(loops, p => Assert.Equal(new[] { "iax", "hzd" }, Module1.HostEvents((void*)p)));
		Assert.All(tables, p => Assert.Equal(new[] { "DestroyPropertyTable", "FreePropertyTable" }, Module1.HostEvents((void*)p)));
	}
}
